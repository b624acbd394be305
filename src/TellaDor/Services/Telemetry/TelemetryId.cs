namespace TellaDor.Services.Telemetry
{
    public enum TelemetryId
    {
        SteerPosition,
        Velocity,
        RPM,
        AverageVelocity,
        EngineRunning,
        InitialAnimation,
        KeyState
    }
}

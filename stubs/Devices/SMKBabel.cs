// Stand-in for the Babel board's force-feedback library: keeps what it was sent
public static class SMKBabel
{
    public static int Active;
    public static int Locked;
    public static int VehicleStarted;
    public static float[] Wheel = new float[3];
    public static float[] Road = new float[2];
    public static float[] Dynamic = new float[5];

    public static void FFB_setActive(int active) => Active = active;

    public static void FFB_setLock(int locked) => Locked = locked;

    public static void FFB_setVehicleStarted(int started) => VehicleStarted = started;

    public static void FFB_updateWheelParameters(float leftPressure, float rightPressure, float wheelType) => Wheel = new[] { leftPressure, rightPressure, wheelType };

    public static void FFB_updateRoadParameters(float friction, float rugosity) => Road = new[] { friction, rugosity };

    public static void FFB_updateDynamicParameters(float speed, float leftLateralForce, float leftShock, float rightLateralForce, float rightShock) => Dynamic = new[] { speed, leftLateralForce, leftShock, rightLateralForce, rightShock };
}

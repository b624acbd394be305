using TellaDor.Services;
using UnityEngine;

/// <summary>
/// Service contract for physical outputs: force-feedback feeling and self-aligning torque, motion
/// platform position, acceleration and rotation, rumble effects for terrain, stall, ignition and
/// the brake pedal, gearbox and steering locks, Babel signal writes with module parameter changes
/// and config reloads, and wheel and road feedback values.
/// </summary>
public interface IOutputService : IService
{
    void StartFeelingOutput();
    void SetDefaultFeeling();
    void UpdateSelfAligningTorque(float intensity);
    void PlatformToInitialPosition();
    void SetPlatformAcceleration(Vector3 acceleration);
    void SetPlatformRotation(Vector3 normalizedRotation);
    void RumbleOnSmoothTerrain(float intensity);
    void RumbleOnRoughTerrain(float intensity);
    void RumbleOnStallSituation();
    void RumbleOnIgnitionSituation(float intensity);
    void RumbleBrakePedal(float intensity);
    void StopRumbling();
    void LockGearbox(bool isLocked);
    void LockSteering(bool isLocked);
    void WriteValue(BabelSignal signal, float value);
    bool ChangeBabelModuleParameter(int paramIndex, int paramValue);
    bool ReloadBabelConfig(string babelConfigName);
    void SetWheelVibration(float intensity);
    void UpdateFBBDynamic(float speed, float leftLateralForce, float leftShock, float rightLateralForce, float rightShock);
    void UpdateFBBWheel(float leftPressure, float rightPressure, float wheelType);
    void UpdateRoad(float friction, float rugosity);
}

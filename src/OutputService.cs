/*
 * Combines the motion platform and the force-feedback device behind IOutputService.
 * GlobalInitialization starts both. Each reports through a callback that sets its ready flag,
 * raises OnServiceFailed on failure, and raises OnServiceReady once both flags are true. Motion
 * and terrain rumble go to the platform. Wheel, road, steering lock, gearbox and brake-pedal
 * effects go to force feedback. Raw Babel writes go to BabelInput.
 */
using System;
using TellaDor.Services;
using UnityEngine;
using Zenject;

public class OutputService : MonoBehaviour, IOutputService
{
    public string ServiceName
    {
        get { return "OutputService"; }
    }

    public bool IsServiceReady
    {
        // Both devices must have reported success; one failure keeps the service not ready.
        get { return platformReady && forceFeedbackReady; }
    }

    [Inject]
    private IPlatformService platform;
    [Inject]
    private IForceFeedbackService ffb;

    private bool platformReady;
    private bool forceFeedbackReady;

    private bool _babelExists;

    public void GlobalInitialization()
    {
        // _babelExists is read after both starts are requested. WriteValue calls made before this
        // line are dropped.
        StartPlatform(OnPlatform);
        StartForceFeedback(OnBabel);

        _babelExists = BabelInput.Exists();
    }

    public void Dispose()
    {
        // Centers the platform, then stops platform rumble and zeroes the brake-pedal vibration.
        PlatformToInitialPosition();
        StopRumbling();
    }

    private void OnPlatform(bool status)
    {
        platformReady = status;

        if (!status && ObjectUtil.IsNotNull(OnServiceFailed))
        {
            // A failed start still falls through to the ready check below, which is skipped
            // because this flag is now false.
            OnServiceFailed(this, 41, 1, "Platform Failed");
        }

        // Whichever callback arrives second raises OnServiceReady. If the platform reports true
        // first, nothing fires until force feedback also reports true. A callback that reported
        // true again would raise it again.
        if (platformReady && forceFeedbackReady && ObjectUtil.IsNotNull (OnServiceReady)) {
			OnServiceReady (this);
		}
    }

    private void OnBabel(bool status)
    {
        forceFeedbackReady = status;

        if (!status && ObjectUtil.IsNotNull(OnServiceFailed))
        {
            OnServiceFailed(this, 41, 3, "Babel Failed");
        }

        if (platformReady && forceFeedbackReady && ObjectUtil.IsNotNull (OnServiceReady)) {
			OnServiceReady (this);
		}
    }

    public event ServiceReady OnServiceReady;
    public event ServiceInitializationFailed OnServiceFailed;

    private void StartForceFeedback(Action<bool> startedAction)
    {
        ffb.StartForceFeedback(startedAction);
    }

    public void StartFeelingOutput()
    {
        // Activates force feedback, releases the steering lock, then marks the vehicle as started.
        ffb.SetFBBActive(true);
        ffb.SetFBBLock(false);
        ffb.SetVehicleStarted(true);
    }

    public void SetDefaultFeeling()
    {
        // Mid-range wheel pressures and type, friction 0.5 with no rugosity, and all dynamic
        // forces and shocks at zero.
        UpdateFBBWheel(0.5f, 0.5f, 0.5f);
        UpdateRoad(0.5f, 0.0f);
        UpdateFBBDynamic(0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
    }

    public void UpdateSelfAligningTorque(float intensity)
    {
        // The intensity is sent as the speed argument of the dynamic update, with both lateral
        // forces and shocks zeroed.
        ffb.UpdateFBBDynamic(intensity, 0.0f, 0.0f, 0.0f, 0.0f);
    }

    public void LockGearbox(bool isLocked)
    {
        ffb.SetGearboxLocked(isLocked);
    }

    public void LockSteering(bool isLocked)
    {
        ffb.SetFBBLock(isLocked);
    }

    public void RumbleBrakePedal(float intensity)
    {
        ffb.SetBrakeVibration(intensity);
    }

    public void UpdateFBBWheel(float leftPressure, float rightPressure, float wheelType)
    {
        ffb.UpdateFBBWheel(leftPressure, rightPressure, wheelType);
    }

    public void UpdateRoad(float friction, float rugosity)
    {
        ffb.UpdateRoad(friction, rugosity);
    }


    public void SetWheelVibration(float intensity)
    {
        ffb.SetWheelVibration(intensity);
    }

    public void UpdateFBBDynamic(float speed, float leftLateralForce, float leftShock, float rightLateralForce, float rightShock)
    {
        ffb.UpdateFBBDynamic(speed, leftLateralForce, leftShock, rightLateralForce, rightShock);
    }

    private void StartPlatform(Action<bool> startedAction)
    {
        platform.StartPlatform(startedAction);
    }

    public void PlatformToInitialPosition()
    {
        platform.ToInitialPosition();
    }

    public void SetPlatformAcceleration(Vector3 acceleration)
    {
        platform.UpdateAcceleration(acceleration);
    }

    public void SetPlatformRotation(Vector3 normalizedRotation)
    {
        float roll = normalizedRotation.x;
        float pitch = normalizedRotation.z;
        // The vector's z component goes as the first argument of UpdatePitch and x as the second;
        // y is not used.
        platform.UpdatePitch(pitch, roll);
    }

    public void RumbleOnSmoothTerrain(float intensity)
    {
        PlayRumble(RumbleType.SmoothTerrain, intensity);
    }

    public void RumbleOnRoughTerrain(float intensity)
    {
        PlayRumble(RumbleType.RoughTerrain, intensity);
    }

    public void RumbleOnStallSituation()
    {
        platform.PlayRumble(RumbleType.StallEffect, 1.0f);
        PlayRumble(RumbleType.StallEffect, 1.0f);
    }

    public void RumbleOnIgnitionSituation(float intensity)
    {
        PlayRumble(RumbleType.IgnitionEffect, intensity);
    }

    public void StopRumbling()
    {
        platform.StopRumble();
        // Besides stopping platform rumble, this zeroes the brake-pedal vibration on the
        // force-feedback device.
        RumbleBrakePedal(0.0f);
    }

    private void PlayRumble(RumbleType type, float intensity)
    {
        // A non-positive intensity stops all rumbling rather than playing a zero effect. For
        // example, RumbleOnRoughTerrain(0) also silences the brake pedal.
        if (intensity <= 0.0f)
        {
            StopRumbling();
            return;
        }

        platform.PlayRumble(type, intensity);
    }

    public void WriteValue(BabelSignal signal, float value)
    {
        // The flag is captured once in GlobalInitialization, so a device that appears later is not
        // written to.
        if (_babelExists)
        {
            BabelInput.SetButtonValue(signal, value);
        }
    }

    public bool ChangeBabelModuleParameter(int paramIndex, int paramValue)
    {
        // Unlike WriteValue, these two calls do not check _babelExists and return the BabelInput
        // result as is.
        return BabelInput.SetModuleParameter(paramIndex, paramValue);
    }

    public bool ReloadBabelConfig(string babelConfigName)
    {
        return BabelInput.ReloadBabelConfig(babelConfigName);
    }
}

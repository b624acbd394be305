/*
 * Forwards force-feedback requests to the native Babel layer. Wheel state, road and dynamics go
 * through the SMKBabel FFB_ calls, with bools turned into 1 or 0 integers. Each vibration and the
 * gear lock are written as a float value on a named BabelSignal through BabelInput.SetButtonValue.
 */
using System;

public class ForceFeedbackService : IForceFeedbackService
{
    public void StartForceFeedback(Action<bool> startedAction)
    {
        // InitBabel runs synchronously and its result goes straight to the callback, so readiness
        // is known before this method returns.
        startedAction(BabelInput.InitBabel());
    }

    public void SetFBBActive(bool active)
    {
        // The native call takes an integer flag, so true becomes 1 and false becomes 0;
        // FFB_setLock and FFB_setVehicleStarted follow the same pattern.
        SMKBabel.FFB_setActive(active ? 1 : 0);
    }
    public void SetFBBLock(bool locked)
    {
        SMKBabel.FFB_setLock(locked ? 1 : 0);
    }
    public void SetVehicleStarted(bool started)
    {
        SMKBabel.FFB_setVehicleStarted(started ? 1 : 0);
    }
    public void UpdateFBBWheel(float leftPressure, float rightPressure, float wheelType)
    {
        SMKBabel.FFB_updateWheelParameters(leftPressure, rightPressure, wheelType);
    }
    public void UpdateRoad(float friction, float rugosity)
    {
        SMKBabel.FFB_updateRoadParameters(friction, rugosity);
    }
    public void UpdateFBBDynamic(float speed, float leftLateralForce, float leftShock, float rightLateralForce, float rightShock)
    {
        SMKBabel.FFB_updateDynamicParameters(speed, leftLateralForce, leftShock, rightLateralForce, rightShock);
    }
    public void SetWheelVibration(float intensity)
    {
        BabelInput.SetButtonValue(BabelSignal.WheelVibration, intensity);
    }

    public void SetGearVibration(float intensity)
    {
        BabelInput.SetButtonValue(BabelSignal.GearVibration, intensity);
    }

    public void SetBrakeVibration(float intensity)
    {
        BabelInput.SetButtonValue(BabelSignal.BrakeVibration, intensity);
    }

    public void SetClucthVibration(float intensity)
    {
        BabelInput.SetButtonValue(BabelSignal.ClutchVibration, intensity);
    }

    public void SetRPMVibration(float intensity)
    {
        BabelInput.SetButtonValue(BabelSignal.RPMVibration, intensity);
    }
    public void SetGearboxLocked(bool isLocked)
    {
        // Convert.ToSingle maps true to 1.0f and false to 0.0f, so the lock is written like any
        // other button value.
        BabelInput.SetButtonValue(BabelSignal.GearLock, Convert.ToSingle(isLocked));
    }
}

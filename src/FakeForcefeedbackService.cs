/*
 * Stands in for the force-feedback hardware. StartForceFeedback reports success and every other
 * member does nothing, so code that drives wheel, pedal and gearbox effects can run with no device
 * attached.
 */
using System;

public class FakeForcefeedbackService : IForceFeedbackService
{
    public void StartForceFeedback(Action<bool> startedAction)
    {
        // The callback runs synchronously, before StartForceFeedback returns, so a caller waiting
        // on it sees readiness immediately.
        startedAction(true);
    }

    public void SetFBBActive(bool active)
    {

    }
    public void SetFBBLock(bool locked)
    {

    }
    public void SetVehicleStarted(bool started)
    {

    }
    public void UpdateFBBWheel(float leftPressure, float rightPressure, float wheelType)
    {

    }
    public void UpdateRoad(float friction, float rugosity)
    {

    }
    public void UpdateFBBDynamic(float speed, float leftLateralForce, float leftShock, float rightLateralForce, float rightShock)
    {
                  
    }
    public void SetWheelVibration(float intensity)
    {
    }

    public void SetGearVibration(float intensity)
    {
        
    }

    public void SetBrakeVibration(float intensity)
    {
    }

    public void SetClucthVibration(float intensity)
    {

    }

    public void SetRPMVibration(float intensity)
    {

    }
    public void SetGearboxLocked(bool isLocked)
    {
        
    }


}

/*
 * Satisfies IOutputService with no motion platform or force-feedback device behind it.
 * GlobalInitialization reports the service ready at once. Every output call is ignored. The two
 * Babel configuration calls report that nothing was applied.
 */
using TellaDor.Services;
using UnityEngine;

public class FakeOutputService : IOutputService
{
    public string ServiceName
    {
        get { return "FakeOutputService"; }
    }

    public bool IsServiceReady
    {
        get { return true; }
    }

    public void GlobalInitialization()
    {
        // OnServiceReady is raised synchronously inside GlobalInitialization, so handlers must be
        // subscribed before that call or they miss the notification.
        if (ObjectUtil.IsNotNull (OnServiceReady)) {
			OnServiceReady (this);
		}
    }

    public event ServiceReady OnServiceReady;
    /// <summary>
    /// The accessors discard handlers, so subscribing to OnServiceFailed compiles and succeeds but
    /// no handler is ever invoked.
    /// </summary>
    public event ServiceInitializationFailed OnServiceFailed
    {
        add { }
        remove { }
    }

    public void StartFeelingOutput()
    {
        
    }

    public void SetDefaultFeeling()
    {
       
    }



    public void UpdateSelfAligningTorque(float intensity)
    {
        
    }

    public void PlatformToInitialPosition()
    {
        
    }

    public void SetPlatformAcceleration(Vector3 acceleration)
    {

    }

    public void SetPlatformRotation(Vector3 normalizedRotation)
    {

    }

    public void RumbleOnSmoothTerrain(float intensity)
    {
       
    }

    public void RumbleOnRoughTerrain(float intensity)
    {
      
    }

    public void RumbleOnStallSituation()
    {
        
    }

    public void RumbleOnIgnitionSituation(float intensity)
    {
        
    }

    public void RumbleBrakePedal(float intensity)
    {
       
    }

    public void StopRumbling()
    {
       
    }

    public void LockGearbox(bool isLocked)
    {
        
    }

    public void LockSteering(bool isLocked)
    {

    }

    public void WriteValue(BabelSignal signal, float value)
    {
        
    }

    /// <summary>
    /// These two are explicit interface implementations, reachable only through an IOutputService
    /// reference, and both return false.
    /// </summary>
    bool IOutputService.ChangeBabelModuleParameter(int paramIndex, int paramValue)
    {
        return false;
    }

    bool IOutputService.ReloadBabelConfig(string babelConfigName)
    {
        return false;
    }

    public void Dispose()
    {
        
    }

    public void SetWheelVibration(float intensity)
    {
    }

    public void UpdateFBBDynamic(float speed, float leftLateralForce, float leftShock, float rightLateralForce, float rightShock)
    {

    }
    
    public void UpdateFBBWheel(float leftPressure, float rightPressure, float wheelType)
    {
    }

    public void UpdateRoad(float friction, float rugosity)
    {
    }
}

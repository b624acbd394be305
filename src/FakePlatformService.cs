/*
 * Stands in for the motion platform. StartPlatform reports success at once, motion and rumble
 * calls do nothing, and the state queries return false and a zero vector.
 */
using System;
using UnityEngine;

public class FakePlatformService : IPlatformService
{
    public void StartPlatform(Action<bool> startedAction)
    {
        startedAction(true);
    }

    public void StopPlatform()
    {
        
    }

    public bool IsPlatfomInitialized()
    {
        return false;
    }

    public void ToInitialPosition()
    {
        
    }

    public void UpdatePitch(float roll, float pitch)
    {
        
    }

    public void UpdateAcceleration(float x, float y, float z)
    {
        
    }

    public void UpdateAcceleration(Vector3 acceleration)
    {
        
    }

    public Vector3 GetCurrentAcceleration()
    {
        // Returns the zero vector, not the 0.5 neutral values that the real platform stores.
        return Vector3.zero;
    }

    public void PlayRumble(RumbleType type, float intensity)
    {
        
    }

    public void StopRumble()
    {
        
    }
}

/*
 * Drives the 3DOF motion platform through SMK3DOFHandler. It keeps the last pitch and acceleration
 * in platform units, so every update sends all five channels, combining the latest of each.
 * StartPlatform runs an activation coroutine that reports success or failure through the callback.
 * GetCurrentAcceleration converts the stored acceleration back to vehicle space.
 */
using TellaDor.Services;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public partial class PlatformService : IPlatformService
{
    [Inject]
    private ICoroutineService coroutineService;

    private bool isActive;
    private Vector2 _pitch;
    private Vector3 _acceleration;

    public PlatformService()
    {
        // Neutral 0.5 values mean the first pitch-only or acceleration-only update sends the other
        // channels centered.
        _pitch = new Vector2(0.5f, 0.5f);
        _acceleration = new Vector3(0.5f, 0.5f, 0.5f);
    }

    public void StartPlatform(Action<bool> startedAction)
    {
        coroutineService.StartCoroutine(this, InitPlatform(startedAction));
    }

    private IEnumerator<float> InitPlatform(Action<bool> startedAction)
    {
        // A non-positive result from Start3DOF reports failure immediately, without any activation
        // attempts.
        if (SMK3DOFHandler.Start3DOF() <= 0)
        {
            startedAction(false);
            yield break;
        }

        bool activated = false;
        // Tries up to 10 times. Each attempt sends the command, waits two coroutine steps, and
        // checks status 0. The loop stops at the first non-zero status; if all 10 attempts fail,
        // false is reported.
        for (int i = 0; i < 10; i++)
        {
            SMK3DOFHandler.SendCommand3DOF(1, 0);
            yield return 0.0f;
            yield return 0.0f;

            if (SMK3DOFHandler.GetStatus3DOF(0) != 0.0f)
            {
                activated = true;
                break;
            }
        }

        isActive = activated;
        startedAction(activated);
    }
    
    public bool IsPlatfomInitialized()
    {
        return isActive;
    }

    public void StopPlatform()
    {
        SMK3DOFHandler.Close3DOF();
    }

    public void ToInitialPosition()
    {
        // Centers all five channels but leaves _pitch and _acceleration unchanged, so the next
        // update resends the stored values.
        SMK3DOFHandler.UpdateMotion3DOF(0.5f, 0.5f, 0.5f, 0.5f, 0.5f);
    }

    public void UpdatePitch(float roll, float pitch)
    {
        // Roll becomes x and pitch becomes y; UpdateMotion sends them as the first two channels.
        UpdatePitch(new Vector2(roll, pitch));
    }

    private void UpdatePitch(Vector2 pitch)
    {
        _pitch = OutputTo3DofConverter.To3DofPitch(pitch);
        UpdateMotion();
    }
    
    public void UpdateAcceleration(float x, float y, float z)
    {
        UpdateAcceleration(new Vector3(x, y, z));
    }
    
    public void UpdateAcceleration(Vector3 acceleration)
    {
        _acceleration = OutputTo3DofConverter.To3DofAcceleration(acceleration);
        UpdateMotion();
    }

    private void UpdateMotion()
    {
        SMK3DOFHandler.UpdateMotion3DOF(_pitch.x, _pitch.y, _acceleration.x, _acceleration.y, _acceleration.z);
    }
    
    public Vector3 GetCurrentAcceleration()
    {
        // Gives the last commanded acceleration, not a value read back from the hardware.
        return OutputTo3DofConverter.ToVehicleAcceleration(_acceleration);
    }

    public void PlayRumble(RumbleType type, float intensity)
    {
        SMK3DOFHandler.PlayRumble3DOF(type.Value, intensity);
    }

    public void StopRumble()
    {
        SMK3DOFHandler.StopRumble3DOF();
    }
}

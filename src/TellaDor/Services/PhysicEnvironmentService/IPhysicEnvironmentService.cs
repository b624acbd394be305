/*
 * Wind direction values and a contract exposing the current direction, with an event raised when
 * it is set.
 */
using System;

namespace TellaDor.Services.PhysicEnvironmentService
{
    public enum WindDirection
    {
        FRONT,
        BACK,
        RIGHT,
        LEFT
    }

    public interface IPhysicEnvironmentService
    {
        WindDirection CurrentWindDirection { get; }
        event Action<WindDirection> OnChangeWindDirection;
    }
}

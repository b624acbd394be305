/*
 * Contract for setting environment modifiers and wind, and for observing those changes through
 * events, with the current state in EnvironmentConfig.
 */
using System;
using TellaDor.Services.EnvironmentService.EnvironmentParams;

namespace TellaDor.Services.EnvironmentService
{
    public interface IEnvironmentService
    {
        EnvironmentConfig EnvironmentConfig { get; }
        event Action<TModifier, bool> OnEnvModifier;
        event Action<TIntensity, TDirection> OnWindConfiguration;
        void SetModifier(TModifier modifier, bool isEnabled);
        void SetWind(TIntensity intensity, TDirection direction);
    }
}

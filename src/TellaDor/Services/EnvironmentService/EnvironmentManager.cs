/*
 * Keeps the environment state and announces each change. SetModifier updates the list of active
 * modifiers and SetWind the stored intensity; each then raises its event when anyone is
 * subscribed, after the state is already updated, so handlers reading EnvironmentConfig see the
 * new values.
 */
using System;
using TellaDor.Services.EnvironmentService.EnvironmentParams;

namespace TellaDor.Services.EnvironmentService
{
    public class EnvironmentManager : IEnvironmentService
    {
        public EnvironmentConfig EnvironmentConfig { get; } = new EnvironmentConfig();

        public event Action<TModifier, bool> OnEnvModifier;
        public event Action<TIntensity, TDirection> OnWindConfiguration;

        public void SetModifier(TModifier modifier, bool isEnabled)
        {
            // Removing first keeps the list free of duplicates: enabling FOG twice leaves one FOG,
            // and disabling an absent modifier changes nothing.
            EnvironmentConfig.CurrentModifierEvents.Remove(modifier);
            if (isEnabled)
            {
                EnvironmentConfig.CurrentModifierEvents.Add(modifier);
            }

            if (ObjectUtil.IsNotNull(OnEnvModifier))
            {
                OnEnvModifier(modifier, isEnabled);
            }
        }

        public void SetWind(TIntensity intensity, TDirection direction)
        {
            // Only the intensity is stored; the direction reaches subscribers only through the
            // event.
            EnvironmentConfig.CurrentIntensityWind = intensity;

            if (ObjectUtil.IsNotNull(OnWindConfiguration))
            {
                OnWindConfiguration(intensity, direction);
            }
        }
    }
}

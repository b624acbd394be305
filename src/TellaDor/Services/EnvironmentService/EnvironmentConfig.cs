/*
 * Current environment state kept by EnvironmentManager: active modifiers, and a wind intensity
 * that starts at NONE.
 */
using System.Collections.Generic;
using TellaDor.Services.EnvironmentService.EnvironmentParams;

namespace TellaDor.Services.EnvironmentService
{
    public class EnvironmentConfig
    {
        public List<TModifier> CurrentModifierEvents = new List<TModifier>();
        public TIntensity CurrentIntensityWind;
    }
}

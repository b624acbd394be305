/*
 * Mirrors the wind direction that the environment service reports. The constructor subscribes to
 * its wind configuration event, and each report updates CurrentWindDirection and raises
 * OnChangeWindDirection, even when the direction is unchanged.
 */
using System;
using TellaDor.Services.EnvironmentService;
using TellaDor.Services.EnvironmentService.EnvironmentParams;

namespace TellaDor.Services.PhysicEnvironmentService
{
    public class PhysicEnvironment : IPhysicEnvironmentService
    {
        public PhysicEnvironment(IEnvironmentService environmentService) => environmentService.OnWindConfiguration += OnWindConfiguration;

        public WindDirection CurrentWindDirection { get; private set; }

        public event Action<WindDirection> OnChangeWindDirection;

        private void OnWindConfiguration(TIntensity intensity, TDirection direction)
        {
            // Casts by numeric value, so TDirection member 0 becomes FRONT, 1 becomes BACK and so
            // on; the intensity is not used.
            CurrentWindDirection = (WindDirection)direction;

            if (ObjectUtil.IsNotNull(OnChangeWindDirection))
            {
                OnChangeWindDirection(CurrentWindDirection);
            }
        }
    }
}

/*
 * Instructor panel that shows wind intensity and direction as selected toggles. When the product
 * enables the wind panel, initialization subscribes to direction changes from the physics
 * environment and to wind configuration from the environment service, then shows the current
 * values. When the panel is not enabled, ShowComponent hides both sections. Each incoming value
 * switches on the matching toggle, and OnDisable removes both subscriptions.
 */
using TellaDor.Configuration;
using TellaDor.Services;
using TellaDor.Services.EnvironmentService;
using TellaDor.Services.EnvironmentService.EnvironmentParams;
using TellaDor.Services.PhysicEnvironmentService;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace TellaDor.HUD
{
    public class HCOM_PI_Wind : InstructorHComponent
    {
        private HDES_PI_Wind _windDescriptor;

        [Inject]
        private IEnvironmentService environmentService;
        [Inject]
        private IPhysicEnvironmentService physicEnvironment;
        [Inject]
        private IConfiguration _configuration;

        public override void ShowComponent(object screenData)
        {
            base.ShowComponent(screenData);
            if(!Available)
            {
                RemoveWindDirectionCategory();
            }
        }

        /// <summary>
        /// The descriptor is stored before the Available check so that ShowComponent can still hide
        /// the sections when the panel is unavailable.
        /// </summary>
        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            base.InitializeComponent(screen, descriptor);

            _windDescriptor = (HDES_PI_Wind)descriptor;
            if (!Available) return;
            physicEnvironment.OnChangeWindDirection += SetCurrentWindDirection;
            environmentService.OnWindConfiguration += OnWindConfiguration;
            SetCurrentWindIntensity(environmentService.EnvironmentConfig.CurrentIntensityWind);
            SetCurrentWindDirection(physicEnvironment.CurrentWindDirection);
        }

        private void RemoveWindDirectionCategory()
        {
            if (_windDescriptor.WindDirectionRectTransform != null)
            {
                _windDescriptor.WindDirectionRectTransform.gameObject.SetActive(false);
            }
            if (_windDescriptor.WindIntensityRectTransform != null)
            {
                _windDescriptor.WindIntensityRectTransform.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Only the intensity is applied here; direction arrives separately through the physics
        /// environment event.
        /// </summary>
        private void OnWindConfiguration(TIntensity intensity, TDirection direction)
        {
            SetCurrentWindIntensity(intensity);
        }

        /// <summary>
        /// Turns on the toggle for the given direction; any value outside the four cases leaves
        /// every toggle unchanged.
        /// </summary>
        private void SetCurrentWindDirection(WindDirection direction)
        {
            switch (direction)
            {
                case WindDirection.FRONT:
                    (this._windDescriptor.FrontDirectionSelectable as Toggle).isOn = true;
                    break;

                case WindDirection.BACK:
                    (this._windDescriptor.BackDirectionSelectable as Toggle).isOn = true;
                    break;

                case WindDirection.RIGHT:
                    (this._windDescriptor.RightDirectionSelectable as Toggle).isOn = true;
                    break;

                case WindDirection.LEFT:
                    (this._windDescriptor.LeftDirectionSelectable as Toggle).isOn = true;
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// Same pattern as direction: one toggle per intensity level, and unknown values change
        /// nothing.
        /// </summary>
        private void SetCurrentWindIntensity(TIntensity intensity)
        {
            switch (intensity)
            {
                case TIntensity.NONE:
                    (this._windDescriptor.NoneLevelSelectable as Toggle).isOn = true;
                    break;

                case TIntensity.LOW:
                    (this._windDescriptor.LowLevelSelectable as Toggle).isOn = true;
                    break;

                case TIntensity.MODERATE:
                    (this._windDescriptor.ModerateLevelSelectable as Toggle).isOn = true;
                    break;

                case TIntensity.HIGH:
                    (this._windDescriptor.HighLevelSelectable as Toggle).isOn = true;
                    break;

                default:
                    break;
            }
        }

        protected override void CheckCategoryAvailability()
        {
            Available = _configuration.ProductModel.ProductHasWindPanel;
        }

        private void FilterItems()
        {
        }

        /// <summary>
        /// Unsubscribes without checking availability; removing a handler that was never added has
        /// no effect on a C# event.
        /// </summary>
        private void OnDisable()
        {
            physicEnvironment.OnChangeWindDirection -= SetCurrentWindDirection;
            environmentService.OnWindConfiguration -= OnWindConfiguration;
        }
    }
}

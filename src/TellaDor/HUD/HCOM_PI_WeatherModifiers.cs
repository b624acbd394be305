/*
 * Instructor panel that mirrors environment modifiers (fog, aquaplaning, degraded asphalt, icy
 * adherence, oil), the dust cloud event and vehicle chains as toggle states. Initialization first
 * decides availability from the product model and the selected scenario. Only when the panel is
 * available does it load the current modifier list, subscribe to modifier, dust-cloud and
 * network-error events, and query chain support. ShowComponent then hides the sections the
 * scenario or vehicle lacks and hooks the vehicle's chains controller; OnDisable removes the
 * subscriptions again.
 */
using System.Collections.Generic;
using System.Linq;
using TellaDor.Configuration;
using TellaDor.Services;
using TellaDor.Services.EnvironmentService;
using TellaDor.Services.EnvironmentService.EnvironmentParams;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using VehicleDynamics;

namespace TellaDor.HUD
{
    public class HCOM_PI_WeatherModifiers : InstructorHComponent
    {
        private HDES_PI_WeatherModifiers weatherModifiersDescriptor;

        [Inject]
        private IEnvironmentService environmentService;
        [Inject]
        private IEnvironmentComponents environmentComponents;
        [Inject]
        private IVehicleService vehicleService;
        [Inject]
        private IConfiguration configuration;
        [Inject]
        private IContextService contextService;
        [Inject]
        private INetworkMessageService networkMessageService;

        private bool _chainsAvailable;
        /// <summary>
        /// Starts from the product model, and CheckAvailabilityByScenery can only narrow it to
        /// false.
        /// </summary>
        private bool _lateralAdherenceAvailable;
        private Chains _chainsController;
        private bool _hasCrossingEntities;
        private bool _hasTerrainModifiers;

        /// <summary>
        /// The product flag must be read before CheckAvailabilityByScenery, which combines it with
        /// the scenario's flag. Available must be settled before subscribing, because OnDisable
        /// unsubscribes only when Available is true.
        /// </summary>
        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            base.InitializeComponent(screen, descriptor);
            _lateralAdherenceAvailable = configuration.ProductModel.ProductHasLateralAdherence;
            CheckAvailabilityByScenery();
            if (!Available) return;

            weatherModifiersDescriptor = (HDES_PI_WeatherModifiers)descriptor;
            SetModifiers(environmentService.EnvironmentConfig.CurrentModifierEvents);

            environmentService.OnEnvModifier += OnEnvModifier;
            environmentComponents.DustCloudEnvironment.OnEnvEvent += OnEnvironmentEvent;
            networkMessageService.onNetError += RestoreCurrentState;

            _chainsAvailable = vehicleService.RemoteStaticInfo.HasChainsAvailable();
        }

        /// <summary>
        /// Section visibility uses flags set in InitializeComponent, so that method must run first.
        /// The chains controller is looked up here, on the remote vehicle's graphic object, not at
        /// initialization.
        /// </summary>
        public override void ShowComponent(object screenData)
        {
            base.ShowComponent(screenData);
            if (!Available) return;
            weatherModifiersDescriptor.TerrainModifiersBodyCategory.SetActive(_hasTerrainModifiers);
            weatherModifiersDescriptor.TerrainModifiersTitleCategory.SetActive(_hasTerrainModifiers);
            if (!_chainsAvailable)
            {
                weatherModifiersDescriptor.ChainsSelectable.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                // Searches the remote vehicle's graphic hierarchy. If it holds no Chains
                // component, the chains toggle stays visible but nothing updates it.
                _chainsController = vehicleService.RemoteMotorVehicle.GraphicVehicle.GetComponentInChildren<Chains>();
                if (ObjectUtil.IsNotNull(_chainsController))
                {
                    _chainsController.OnChains += OnChains;
                }
            }

            weatherModifiersDescriptor.LatAdherenceSelectable.transform.parent.gameObject.SetActive(
                _lateralAdherenceAvailable);
            weatherModifiersDescriptor.TrafficTwisterSelectable.transform.parent.gameObject.SetActive(_hasCrossingEntities);
        }

        private void OnChains(bool enabled)
        {
            ToggleVisualActivation(weatherModifiersDescriptor.ChainsSelectable, enabled);
        }

        private void OnEnvironmentEvent(IEnvironmentEvent environmentEvent, bool isEnabled)
        {
            if (environmentEvent is DustCloudEnvironment)
            {
                ToggleVisualActivation(weatherModifiersDescriptor.DustCloudButton, isEnabled);
            }
        }

        private void RestoreCurrentState(NetError netError)
        {
            // Only environment network errors trigger a full resync from the environment config;
            // other error kinds are ignored here.
            if (netError.Equals(NetError.ENVIRONMENT))
            {
                SetModifiers(environmentService.EnvironmentConfig.CurrentModifierEvents);
            }
        }

        /// <summary>
        /// Pushes one modifier change into its toggle, writing isOn only when the state differs, so
        /// a repeated state leaves the toggle alone. Modifier values not listed in the switch are
        /// ignored.
        /// </summary>
        private void OnEnvModifier(TModifier value, bool isenabled)
        {
            switch (value)
            {
                case TModifier.FOG:
                    if (weatherModifiersDescriptor.FogButton.isOn != isenabled)
                        weatherModifiersDescriptor.FogButton.isOn = isenabled;
                    break;

                case TModifier.AQUAPLANING:
                    if (weatherModifiersDescriptor.AquaplaningButton.isOn != isenabled)
                    {
                        // For aquaplaning and oil, switching off first calls ActivateToggleForTime
                        // on the button's HCOM_PI_Value and then clears the toggle.
                        if (!isenabled)
                        {
                            weatherModifiersDescriptor.AquaplaningButton.GetComponent<HCOM_PI_Value>()
                                .ActivateToggleForTime();
                        }
                        weatherModifiersDescriptor.AquaplaningButton.isOn = isenabled;
                    }
                    break;

                case TModifier.DEGRADEDASPHALT:
                   if (weatherModifiersDescriptor.DegradedAsphaltButton.isOn != isenabled)
                       weatherModifiersDescriptor.DegradedAsphaltButton.isOn = isenabled;
                   break;

                case TModifier.ICYADHERENCE:
                   if (weatherModifiersDescriptor.LatAdherenceSelectable.isOn != isenabled)
                       weatherModifiersDescriptor.LatAdherenceSelectable.isOn = isenabled;
                   break;

                case TModifier.OIL:
                    if (weatherModifiersDescriptor.OilButton.isOn != isenabled)
                    {
                        if (!isenabled)
                        {
                            weatherModifiersDescriptor.OilButton.GetComponent<HCOM_PI_Value>().ActivateToggleForTime();
                        }
                        weatherModifiersDescriptor.OilButton.isOn = isenabled;
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets all five toggles from the list, turning off any modifier absent from it, so this is
        /// a full resync rather than an incremental update.
        /// </summary>
        private void SetModifiers(List<TModifier> list)
        {
            weatherModifiersDescriptor.FogButton.isOn = list.Contains(TModifier.FOG);
            weatherModifiersDescriptor.AquaplaningButton.isOn = list.Contains(TModifier.AQUAPLANING);
            weatherModifiersDescriptor.DegradedAsphaltButton.isOn = list.Contains(TModifier.DEGRADEDASPHALT);
            weatherModifiersDescriptor.LatAdherenceSelectable.isOn = list.Contains(TModifier.ICYADHERENCE);
            weatherModifiersDescriptor.OilButton.isOn = list.Contains(TModifier.OIL);
        }

        /// <summary>
        /// Subscriptions were made only when the panel was available, so they are removed only
        /// under the same condition.
        /// </summary>
        private void OnDisable()
        {
            if (!Available) return;
            environmentService.OnEnvModifier -= OnEnvModifier;

            environmentComponents.DustCloudEnvironment.OnEnvEvent -= OnEnvironmentEvent;
            networkMessageService.onNetError -= RestoreCurrentState;
            if (ObjectUtil.IsNotNull(_chainsController))
            {
                _chainsController.OnChains -= OnChains;
            }
        }

        private void CheckAvailabilityByScenery()
        {
            string scene = string.Empty;
            // If the exercise parameters have no SCENARIO entry, none of the scenario flags change
            // and Available keeps its earlier value.
            if (contextService.OriginalExerciseParameteres.TryGetValue("SCENARIO", out scene))
            {
                // First throws if no value in the parameter database matches the scenario, so the
                // selected scenario must be listed there.
                ExerciseParamValue selectedScene = configuration.OriginalSimParametersDB.GetParamByID("SCENARIO").Values.First(x => x.Value.Equals(scene));
                if(_lateralAdherenceAvailable)
                {
                    _lateralAdherenceAvailable = selectedScene.HasLateralAdherence.Equals("1");
                }
                // Scenario flags are strings compared with "1"; any other text, such as "0" or
                // "true", counts as false.
                Available = selectedScene.HasWeatherModifiers.Equals("1");

                _hasCrossingEntities = selectedScene.HasCrossingEntities.Equals("1");
                _hasTerrainModifiers = selectedScene.HasTerrainModifiers.Equals("1");
            }
        }

        protected override void CheckCategoryAvailability()
        {
            // Product-level gate, which the scenario check in InitializeComponent can override.
            Available = configuration.ProductModel.ProductEnvironmentModifiers;
        }
    }
}

/*
 * Builds the instructor and replay screens entirely in code. Each screen is an inactive object
 * with an HScreen, and each panel is a child holding a component and a descriptor. Each control
 * sits two levels below its parent, under a "<name>Row" object. The builders fill the descriptor
 * fields with the created controls, so each panel component reaches them through the descriptor
 * HScreen passes at initialization. Screens come back inactive until HScreen.Show activates them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TellaDor.HUD
{
    public static class HUDPrefabs
    {
        public static HScreen InstructorScreen()
        {
            GameObject screen = Screen("InstructorScreen");

            // The wheel image serves both as the displayed image and as the target object.
            HDES_PI_SteeringWheel steeringWheel = Panel<HCOM_PI_SteeringWheel, HDES_PI_SteeringWheel>(screen, "SteeringWheel");
            steeringWheel.Panel = steeringWheel.gameObject;
            steeringWheel.WheelImage = View<Image>(steeringWheel, "WheelImage");
            steeringWheel.Target = steeringWheel.WheelImage.gameObject;
            steeringWheel.DegreesText = View<Text>(steeringWheel, "DegreesText");
            // Fixed maximum handed to the panel through its descriptor.
            steeringWheel.MaxValue = 450.0f;

            HDES_PI_VelocityRPM velocityRPM = Panel<HCOM_PI_VelocityRPM, HDES_PI_VelocityRPM>(screen, "VelocityRPM");
            velocityRPM.CurrentSpeedText = View<Text>(velocityRPM, "CurrentSpeedText");
            velocityRPM.RPMValueText = View<Text>(velocityRPM, "RPMValueText");
            velocityRPM.MaxSpeedText = View<Text>(velocityRPM, "MaxSpeedText");
            velocityRPM.AVGSpeedText = View<Text>(velocityRPM, "AVGSpeedText");

            HDES_PI_WeatherModifiers weather = Panel<HCOM_PI_WeatherModifiers, HDES_PI_WeatherModifiers>(screen, "WeatherModifiers");
            // The two category objects hang directly under the panel with no Row wrapper, unlike
            // the controls.
            weather.TerrainModifiersTitleCategory = Child(weather.transform, "TerrainModifiersTitleCategory");
            weather.TerrainModifiersBodyCategory = Child(weather.transform, "TerrainModifiersBodyCategory");
            weather.FogButton = View<Toggle>(weather, "FogButton");
            // The aquaplaning and oil toggles carry an HCOM_PI_Value set to 3 seconds, so they can
            // lock themselves for that long.
            weather.AquaplaningButton = TimedToggle(weather, "AquaplaningButton");
            weather.DegradedAsphaltButton = View<Toggle>(weather, "DegradedAsphaltButton");
            weather.LatAdherenceSelectable = View<Toggle>(weather, "LatAdherenceSelectable");
            weather.OilButton = TimedToggle(weather, "OilButton");
            // These three fields are typed Selectable; a Toggle fits because Toggle derives from
            // Selectable.
            weather.ChainsSelectable = View<Toggle>(weather, "ChainsSelectable");
            weather.DustCloudButton = View<Toggle>(weather, "DustCloudButton");
            weather.TrafficTwisterSelectable = View<Toggle>(weather, "TrafficTwisterSelectable");

            HDES_PI_Wind wind = Panel<HCOM_PI_Wind, HDES_PI_Wind>(screen, "Wind");
            // The cast holds because Category creates the object with a RectTransform; the four
            // level toggles below share its ToggleGroup.
            wind.WindIntensityRectTransform = (RectTransform)Category(wind, "WindIntensity").transform;
            wind.NoneLevelSelectable = GroupToggle(wind.WindIntensityRectTransform, "NoneLevelSelectable");
            wind.LowLevelSelectable = GroupToggle(wind.WindIntensityRectTransform, "LowLevelSelectable");
            wind.ModerateLevelSelectable = GroupToggle(wind.WindIntensityRectTransform, "ModerateLevelSelectable");
            wind.HighLevelSelectable = GroupToggle(wind.WindIntensityRectTransform, "HighLevelSelectable");
            // A second group, so direction and intensity are chosen independently.
            wind.WindDirectionRectTransform = (RectTransform)Category(wind, "WindDirection").transform;
            wind.FrontDirectionSelectable = GroupToggle(wind.WindDirectionRectTransform, "FrontDirectionSelectable");
            wind.BackDirectionSelectable = GroupToggle(wind.WindDirectionRectTransform, "BackDirectionSelectable");
            wind.RightDirectionSelectable = GroupToggle(wind.WindDirectionRectTransform, "RightDirectionSelectable");
            wind.LeftDirectionSelectable = GroupToggle(wind.WindDirectionRectTransform, "LeftDirectionSelectable");

            HDES_PI_Webcam webcam = Panel<HCOM_PI_Webcam, HDES_PI_Webcam>(screen, "Webcam");
            webcam.webcamImage = View<RawImage>(webcam, "webcamImage");
            webcam.foscamImage = View<RawImage>(webcam, "foscamImage");
            // The video player sits on the Foscam image's own object.
            webcam.PlayVlc = webcam.foscamImage.gameObject.AddComponent<PlayVlc>();
            webcam.buttonOn = View<Image>(webcam, "buttonOn");
            // The on image starts hidden and the info text starts inactive.
            webcam.buttonOn.enabled = false;
            webcam.buttonOff = View<Button>(webcam, "buttonOff");
            webcam.infoText = View<Text>(webcam, "infoText");
            webcam.infoText.gameObject.SetActive(false);

            return screen.GetComponent<HScreen>();
        }

        public static HScreen ReplayScreen()
        {
            GameObject screen = Screen("ReplayScreen");

            HDES_Replay_GeneralPanel generalPanel = Panel<HCOM_Replay_GeneralPanel, HDES_Replay_GeneralPanel>(screen, "GeneralPanel");
            generalPanel.SimulatorText = View<Text>(generalPanel, "SimulatorText");
            generalPanel.IPText = View<Text>(generalPanel, "IPText");
            generalPanel.DateText = View<Text>(generalPanel, "DateText");
            generalPanel.HourText = View<Text>(generalPanel, "HourText");
            generalPanel.StudentNameText = View<Text>(generalPanel, "StudentNameText");
            generalPanel.ExitSession = View<Button>(generalPanel, "ExitSession");

            return screen.GetComponent<HScreen>();
        }

        /// <summary>
        /// Created inactive, so components added under it get no Awake or OnEnable until Show
        /// activates the screen with every descriptor field already filled.
        /// </summary>
        private static GameObject Screen(string name)
        {
            GameObject screen = new GameObject(name);
            screen.SetActive(false);
            screen.AddComponent<HScreen>();
            return screen;
        }

        /// <summary>
        /// Component and descriptor share one object, which is where HScreen looks for the
        /// descriptor through GetComponent.
        /// </summary>
        private static TDescriptor Panel<TComponent, TDescriptor>(GameObject screen, string name)
            where TComponent : AbstractHComponent
            where TDescriptor : MonoBehaviour
        {
            GameObject panel = Child(screen.transform, name);
            panel.AddComponent<TComponent>();
            return panel.AddComponent<TDescriptor>();
        }

        /// <summary>
        /// Creates a named object with any extra component types and attaches it under parent.
        /// </summary>
        private static GameObject Child(Transform parent, string name, params Type[] components)
        {
            GameObject child = new GameObject(name, components);
            child.transform.parent = parent;
            return child;
        }

        /// <summary>
        /// Adds a RectTransform and a ToggleGroup, which GroupToggle later looks up on the same
        /// object.
        /// </summary>
        private static GameObject Category(Component panel, string name)
        {
            GameObject category = Child(panel.transform, name, typeof(RectTransform));
            category.AddComponent<ToggleGroup>();
            return category;
        }

        /// <summary>
        /// For example, View&lt;Text&gt;(panel, "DegreesText") creates
        /// panel/DegreesTextRow/DegreesText carrying a Text.
        /// </summary>
        private static T View<T>(Component parent, string name) where T : Component => Child(Child(parent.transform, name + "Row").transform, name).AddComponent<T>();

        private static Toggle TimedToggle(Component panel, string name)
        {
            Toggle toggle = View<Toggle>(panel, name);
            toggle.gameObject.AddComponent<HCOM_PI_Value>().time = 3.0f;
            return toggle;
        }

        /// <summary>
        /// The category must carry a ToggleGroup, as Category objects do; otherwise GetComponent
        /// returns null and the toggle joins no group.
        /// </summary>
        private static Toggle GroupToggle(Component category, string name)
        {
            Toggle toggle = View<Toggle>(category, name);
            toggle.group = category.GetComponent<ToggleGroup>();
            return toggle;
        }
    }
}

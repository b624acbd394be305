/*
 * References for the weather panel: two terrain modifier category objects and one control per
 * modifier. The first five are typed as Toggle; the last three are typed as Selectable, though
 * HUDPrefabs assigns Toggles to them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TellaDor.HUD
{
    public class HDES_PI_WeatherModifiers : MonoBehaviour, IHComponentDescriptor
    {
        public GameObject TerrainModifiersTitleCategory;
        public GameObject TerrainModifiersBodyCategory;
        public Toggle FogButton;
        public Toggle AquaplaningButton;
        public Toggle DegradedAsphaltButton;
        public Toggle LatAdherenceSelectable;
        public Toggle OilButton;
        public Selectable ChainsSelectable;
        public Selectable DustCloudButton;
        public Selectable TrafficTwisterSelectable;
    }
}

/*
 * References a steering wheel panel uses: panel, wheel image, target, degrees text and a maximum
 * that HUDPrefabs sets to 450.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TellaDor.HUD
{
    public class HDES_PI_SteeringWheel : MonoBehaviour, IHComponentDescriptor
    {
        public GameObject Panel;
        public Image WheelImage;
        public GameObject Target;
        public Text DegreesText;
        public float MaxValue;
    }
}

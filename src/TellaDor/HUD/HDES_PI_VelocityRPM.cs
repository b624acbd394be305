/*
 * Text references for current, maximum and average speed and for RPM.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TellaDor.HUD
{
    public class HDES_PI_VelocityRPM : MonoBehaviour, IHComponentDescriptor
    {
        public Text CurrentSpeedText;
        public Text RPMValueText;
        public Text MaxSpeedText;
        public Text AVGSpeedText;
    }
}

/*
 * References for the camera panel: local webcam and Foscam images, the video player, on and off
 * controls, and an info text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TellaDor.HUD
{
    public class HDES_PI_Webcam : MonoBehaviour, IHComponentDescriptor
    {
        public RawImage webcamImage;
        public RawImage foscamImage;
        public PlayVlc PlayVlc;
        public Image buttonOn;
        public Button buttonOff;
        public Text infoText;
    }
}

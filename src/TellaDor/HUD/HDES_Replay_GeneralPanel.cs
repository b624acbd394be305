/*
 * Text references for the replay session header (simulator, IP, date, hour, student name) and the
 * exit button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TellaDor.HUD
{
    public class HDES_Replay_GeneralPanel : MonoBehaviour, IHComponentDescriptor
    {
        public Text SimulatorText;
        public Text IPText;
        public Text DateText;
        public Text HourText;
        public Text StudentNameText;
        public Button ExitSession;
    }
}

/*
 * References for the wind panel: an intensity container and a direction container, each holding
 * four controls. HUDPrefabs puts each set of four in its own ToggleGroup, so at most one level and
 * one direction are on at a time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TellaDor.HUD
{
    public class HDES_PI_Wind : MonoBehaviour, IHComponentDescriptor
    {
        public RectTransform WindIntensityRectTransform;
        public RectTransform WindDirectionRectTransform;
        public Selectable NoneLevelSelectable;
        public Selectable LowLevelSelectable;
        public Selectable ModerateLevelSelectable;
        public Selectable HighLevelSelectable;
        public Selectable FrontDirectionSelectable;
        public Selectable BackDirectionSelectable;
        public Selectable RightDirectionSelectable;
        public Selectable LeftDirectionSelectable;
    }
}

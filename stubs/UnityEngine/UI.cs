// Stand-in for Unity's UI system (UnityEngine.UI) and UnityEvent: graphics, texts, images, toggles in groups, buttons
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> _listeners = new List<Action>();

        public void AddListener(Action call) => _listeners.Add(call);

        public void RemoveListener(Action call) => _listeners.Remove(call);

        public void RemoveAllListeners() => _listeners.Clear();

        public void Invoke()
        {
            foreach (Action call in _listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material = new Material();
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
    }

    public class RawImage : Graphic
    {
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : Selectable
    {
        private ToggleGroup _group;
        private bool _isOn;

        public ToggleGroup group
        {
            get { return _group; }
            // Setting null throws here, while Unity accepts null to take a toggle out of its
            // group. The toggle also stays listed in any earlier group.
            set
            {
                _group = value;
                value.toggles.Add(this);
            }
        }

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                _isOn = value;
                if (value && _group != null)
                {
                    foreach (Toggle other in _group.toggles)
                    {
                        other._isOn = other == this;
                    }
                }
            }
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

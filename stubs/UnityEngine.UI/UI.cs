// Stand-in for the Unity engine's UI controls (UnityEngine.UI): they hold their values and draw
// nothing. A Toggle calls its onValueChanged listeners when isOn changes, as the engine does.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class InputField : Behaviour
    {
        public string text;
    }

    public class Toggle : Behaviour
    {
        bool _isOn = true;

        public readonly ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public class ToggleEvent
        {
            readonly List<Action<bool>> listeners = new List<Action<bool>>();

            public void AddListener(Action<bool> listener)
            {
                listeners.Add(listener);
            }

            internal void Invoke(bool value)
            {
                foreach (Action<bool> listener in listeners) listener(value);
            }
        }
    }
}

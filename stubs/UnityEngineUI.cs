// Stand-in for the Unity engine's UI (namespace UnityEngine.UI): Image, Text, Slider and Button with
// the members that src/ calls. Nothing is drawn; the host's `show` prints them.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    /// <summary>The value stays between 0 and maxValue, as on the engine's slider.</summary>
    public class Slider : Behaviour
    {
        float current;
        public float maxValue = 1;

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, 0, maxValue); }
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            public void RemoveAllListeners()
            {
                listeners.Clear();
            }

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray()) call();
            }
        }
    }
}

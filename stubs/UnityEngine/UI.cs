// A plain stand-in for Unity's UI package, not the package: the members the scripts use, and a press for the host.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public int fontSize = 14;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;

        public void Press()
        {
            if (interactable)
                onClick?.Invoke();
        }
    }

    public class Slider : Component
    {
        public float value;
        public float normalizedValue => value;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}

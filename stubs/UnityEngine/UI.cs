// A stand-in for the Unity engine's UI components: only their values, nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }

    public class Image : Component
    {
        float fill = 1f;
        public Sprite sprite;
        /// <summary>Kept between 0 and 1.</summary>
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
    }

    public class Text : Component
    {
        public string text;
    }
}

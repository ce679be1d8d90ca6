// Stand-in for Unity's UI and TextMesh Pro: widget values only, nothing drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float minValue, maxValue = 1;
        float current;

        /// <summary>
        /// Clamps as Unity's Slider does, but has no wholeNumbers rounding or onValueChanged event.
        /// </summary>
        public float value
        {
            get => current;
            set => current = Math.Clamp(value, minValue, maxValue);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}

// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events): Text, Image, Button,
// Dropdown and Slider hold what is set on them; a Dropdown fires onValueChanged when its value changes.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<System.Delegate> calls = new List<System.Delegate>();

        internal UnityEventBase Copy()
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.calls = new List<System.Delegate>(calls);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int current;

        // Kept within the options, as Unity's is.
        public int value
        {
            get { return current; }
            set
            {
                value = System.Math.Max(0, System.Math.Min(value, options.Count - 1));
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }

        public void ClearOptions() { options.Clear(); }
        public void AddOptions(List<string> texts) { foreach (var text in texts) options.Add(new OptionData(text)); }
        /// <summary>
        /// Select does nothing in this stub, while Unity's marks the dropdown as the selected
        /// object of the current EventSystem.
        /// </summary>
        public void Select() { }
        /// <summary>
        /// RefreshShownValue does nothing here, while Unity's updates the caption to the selected
        /// option.
        /// </summary>
        public void RefreshShownValue() { }
    }
}

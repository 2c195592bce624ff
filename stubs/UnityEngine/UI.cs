// Stand-in for the game engine's UI: texts, images, buttons, toggles, sliders, dropdowns, and the
// events that carry their listeners.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T arg);

    /// <summary>Listeners: runtime delegates, or calls set on an object in the scene or prefab
    /// (target, method name, arguments), which Instantiate re-points to the copy.</summary>
    public class UnityEventBase {
        internal List<(Object target, string method, object[] args, Delegate d)> calls = new List<(Object, string, object[], Delegate)>();
        public void AddCall(Object target, string method, params object[] args) => calls.Add((target, method, args, null));
        protected void Run(object value, bool passValue) {
            foreach (var c in calls.ToList()) {
                if (c.d != null) { if (passValue) c.d.DynamicInvoke(value); else c.d.DynamicInvoke(); continue; }
                if (c.target == null) continue;
                object[] args = c.args.Length == 0 && passValue ? new[] { value } : c.args;
                var m = c.target.GetType().GetMethods().First(x => x.Name == c.method && x.GetParameters().Length == args.Length);
                m.Invoke(c.target, args);
            }
        }
        internal UnityEventBase CloneFor(Func<object, object> remap) {
            UnityEventBase e = (UnityEventBase)MemberwiseClone();
            e.calls = calls.Select(c => ((Object)remap(c.target), c.method, c.args.Select(remap).ToArray(), c.d)).ToList();
            return e;
        }
    }
    public class UnityEvent : UnityEventBase {
        public void AddListener(UnityAction a) => calls.Add((null, null, null, a));
        public void Invoke() => Run(null, false);
    }
    public class UnityEvent<T> : UnityEventBase {
        public void AddListener(UnityAction<T> a) => calls.Add((null, null, null, a));
        public void Invoke(T value) => Run(value, true);
    }
}

namespace UnityEngine.UI {
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour {
        public Color color = Color.white;
    }
    public class Text : Graphic {
        public string text = "";
    }
    public class Image : Graphic {
        public float fillAmount = 1;
    }

    public struct ColorBlock {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float colorMultiplier;
    }

    public class Selectable : MonoBehaviour {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, disabledColor = Color.white, colorMultiplier = 1 };
    }

    public class Button : Selectable, EventSystems.IPointerClickHandler {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>
        /// Only interactable is checked. Unity's Button also ignores the click while the button is
        /// disabled or inactive.
        /// </summary>
        public void OnPointerClick(EventSystems.PointerEventData eventData) { if (interactable) onClick.Invoke(); }
        protected internal override void OnCloned(Func<object, object> remap) { onClick = (ButtonClickedEvent)onClick.CloneFor(remap); }
    }

    /// <summary>
    /// This stub has no click handling, unlike Unity, where a click flips isOn. Here onValueChanged
    /// fires only when code sets isOn to a new value.
    /// </summary>
    public class Toggle : Selectable {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn;
        public bool isOn { get => _isOn; set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); } }
        protected internal override void OnCloned(Func<object, object> remap) { onValueChanged = (ToggleEvent)onValueChanged.CloneFor(remap); }
    }

    public class Slider : Selectable {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        float _value;
        public float value {
            get => _value;
            set { float v = Mathf.Clamp(value, minValue, maxValue); if (v == _value) return; _value = v; onValueChanged.Invoke(v); }
        }
        protected internal override void OnCloned(Func<object, object> remap) { onValueChanged = (SliderEvent)onValueChanged.CloneFor(remap); }
    }

    public class Dropdown : Selectable {
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        /// <summary>
        /// Options are plain strings, whereas Unity's Dropdown holds OptionData entries with text
        /// and image.
        /// </summary>
        public List<string> options = new List<string>();
        int _value;
        /// <summary>
        /// The value is not clamped to the number of options. Unity keeps it within the list.
        /// </summary>
        public int value { get => _value; set { if (_value == value) return; _value = value; onValueChanged.Invoke(value); } }
    }
}

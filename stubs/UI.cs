// Stand-in for the Unity engine's UI so that the scripts run outside the editor: Text, Dropdown,
// Toggle and RawImage, and UnityEvent for their wiring. A Text prints its text, and it being shown
// or hidden, when that changes.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        private string value = "";
        public string text
        {
            get => value;
            set
            {
                if (this.value == (value ?? "")) return;
                this.value = value ?? "";
                EngineHost.Print(EngineHost.PathOf(gameObject) + ": " + this.value);
            }
        }

        internal override void EnabledChanged() => EngineHost.Print(EngineHost.PathOf(gameObject) + (enabled ? " shown" : " hidden"));
    }

    public class Toggle : Behaviour
    {
        public bool isOn { get; set; }
    }

    public class RawImage : Behaviour
    {
        public Texture texture { get; set; }
    }

    /// <summary>Its caption is a child Text that always shows the chosen option.</summary>
    public class Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text { get; set; }
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        private int selected;
        private Text caption;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; } = new DropdownEvent();

        public int value
        {
            get => selected;
            set
            {
                int clamped = options.Count == 0 ? 0 : System.Math.Clamp(value, 0, options.Count - 1);
                if (clamped == selected) return;
                selected = clamped;
                captionText.text = options[selected].text;
                onValueChanged.Invoke(selected);
            }
        }

        public Text captionText
        {
            get
            {
                if (caption == null)
                {
                    GameObject captionObject = new GameObject("Caption");
                    captionObject.transform.parent = transform;
                    caption = captionObject.AddComponent<Text>();
                }
                if (options.Count > 0) caption.text = options[selected].text;
                return caption;
            }
        }
    }
}

namespace TMPro
{
    /// <summary>Named only in a using of the scripts.</summary>
    public class TextMeshProUGUI { }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Named only in a using of the scripts.</summary>
    public class EventSystem { }
}

namespace UnityEngine.Rendering
{
    /// <summary>Named only in a using of the scripts.</summary>
    public class GraphicsSettings { }
}

namespace UnityEngine.Serialization
{
    /// <summary>Named only in a using of the scripts.</summary>
    public class FormerlySerializedAsAttribute : System.Attribute { }
}

namespace DG.Tweening
{
    using System.Collections;
    using UnityEngine;

    /// <summary>Stand-in for DOTween: a tween moves the value there over the time, frame by frame, in scaled time.</summary>
    public static class ShortcutExtensions
    {
        public static void DOIntensity(this Light target, float endValue, float duration) =>
            EngineHost.StartCoroutine(null, Tween(target, endValue, duration));

        private static IEnumerator Tween(Light target, float endValue, float duration)
        {
            float start = target.intensity;
            for (float elapsed = 0f; elapsed < duration; elapsed += Time.deltaTime)
            {
                target.intensity = Mathf.Lerp(start, endValue, elapsed / duration);
                yield return null;
            }
            target.intensity = endValue;
        }
    }
}

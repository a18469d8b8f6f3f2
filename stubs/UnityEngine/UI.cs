// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events) and TextMesh Pro's TextMeshProUGUI: they hold their values and listeners; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners)
            {
                try { call(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    public class UnityEvent<T>
    {
        private readonly List<Action<T>> listeners = new List<Action<T>>();

        public void AddListener(Action<T> call) => listeners.Add(call);

        public void Invoke(T value)
        {
            foreach (var call in listeners)
            {
                try { call(value); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;

        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;

        public Font font { get; set; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;

        public Image image { get; set; }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class InputField : Selectable
    {
        private string value = string.Empty;

        public Text textComponent { get; set; }

        public Graphic placeholder { get; set; }

        public UnityEvent<string> onValueChanged { get; } = new UnityEvent<string>();

        public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();

        /// <summary>Shown in the text component, and the placeholder only while it is empty.</summary>
        public string text
        {
            get => value;
            set
            {
                // Setting the text raises no onValueChanged here, while Unity's InputField fires
                // it when the text changes through this setter.
                this.value = value;
                textComponent.text = value;
                placeholder.gameObject.SetActive(value.Length == 0);
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text { get; set; } = string.Empty;
    }
}

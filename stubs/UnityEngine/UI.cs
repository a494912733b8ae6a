// Stand-in for Unity's UI package (UnityEngine.UI) and events (UnityEngine.Events), with only what
// the project's code calls. Drawing and layout are the renderer's business and are not rebuilt.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        private List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }

        public void RemoveAllListeners() { _listeners.Clear(); }

        public void Invoke()
        {
            foreach (var l_listener in _listeners.ToArray()) l_listener();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        /// <summary>A click is <c>onClick.Invoke()</c>.</summary>
        public ButtonClickedEvent onClick => m_OnClick;
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public abstract class LayoutGroup : Behaviour
    {
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}

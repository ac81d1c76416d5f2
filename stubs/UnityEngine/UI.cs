/*
 * Stand-in for the game engine's UI, event and input types: Text, Image, Button, GridLayoutGroup,
 * LayoutUtility, UnityEvent, PointerEventData and IDragHandler. There is no layout engine and no
 * input system: the host taps a button with OnPointerClick and drags with OnDrag.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);
        public void RemoveAllListeners() => _listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in _listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        /// <summary>How far the pointer moved since the last event.</summary>
        public Vector2 delta;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public bool raycastTarget = true;
    }

    public class Button : Component
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A tap: runs onClick when the button is active and interactable.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (gameObject.activeInHierarchy && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class GridLayoutGroup : Component
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
        public Constraint constraint;
        public int constraintCount = 2;
    }

    public static class LayoutUtility
    {
        /// <summary>With no layout engine, an item's preferred size is its own.</summary>
        public static float GetPreferredWidth(RectTransform rect) => rect.sizeDelta.x;
        public static float GetPreferredHeight(RectTransform rect) => rect.sizeDelta.y;
    }
}

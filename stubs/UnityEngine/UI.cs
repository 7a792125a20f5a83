// Stand-in for the Unity engine: the UI parts, the pointer events and the scene namespace that the
// scripts name.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>
    /// Imitates Unity's events, UI parts and pointer interfaces. A Button passes each pointer click
    /// to its onClick listeners. SceneManager has no members here, unlike Unity's.
    /// </summary>
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();

        public void OnPointerClick(PointerEventData eventData) { onClick.Invoke(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 pressPosition;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class EventTrigger : MonoBehaviour, IPointerClickHandler
    {
        public virtual void OnPointerClick(PointerEventData eventData) { }

        /// <summary>Sent when the finger lifts.</summary>
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

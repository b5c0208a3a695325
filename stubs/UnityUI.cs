// Stand-in for Unity's UnityEngine.Events, UnityEngine.UI, UnityEngine.EventSystems and TextMesh Pro
// (TMPro): the events, the UI controls' values and the pointer events that the game's scripts use.
// Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    /// <summary>
    /// Keeps event listeners in lists, holds slider and toggle values that fire their events only
    /// when they change, and hands pointer events to each component of a target that implements the
    /// handler.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// The listeners of an event. Those that a scene wires (Unity's persistent calls) are kept apart
    /// and survive RemoveAllListeners.
    /// </summary>
    public abstract class UnityEventBase<TAction> where TAction : Delegate
    {
        private readonly List<TAction> persistentCalls = new List<TAction>();
        private readonly List<TAction> listeners = new List<TAction>();

        public void AddPersistentListener(TAction call) => persistentCalls.Add(call);
        public void AddListener(TAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        protected TAction[] Calls() => persistentCalls.Concat(listeners).ToArray();
    }

    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() { foreach (UnityAction call in Calls()) { call(); } }
    }

    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in Calls()) { call(arg0); } }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        public float minValue;
        public float maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        private float currentValue;

        /// <summary>Clamped to the range; a change fires onValueChanged.</summary>
        public float value
        {
            get => currentValue;
            set
            {
                float clamped = Math.Clamp(value, minValue, maxValue);
                if (clamped == currentValue) { return; }
                currentValue = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }

    public class Toggle : MonoBehaviour
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        private bool on;

        public bool isOn
        {
            get => on;
            set
            {
                if (value == on) { return; }
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system is dropped in this stub; Unity's BaseEventData keeps it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, e) => h.OnPointerEnter((PointerEventData)e);
        public static readonly EventFunction<IBeginDragHandler> beginDragHandler = (h, e) => h.OnBeginDrag((PointerEventData)e);
        public static readonly EventFunction<IDragHandler> dragHandler = (h, e) => h.OnDrag((PointerEventData)e);
        public static readonly EventFunction<IEndDragHandler> endDragHandler = (h, e) => h.OnEndDrag((PointerEventData)e);

        /// <summary>Runs the event on each handler of the target; false when it has none.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            // Every matching component gets the event here, enabled or not, and a throwing handler
            // stops the rest; Unity skips disabled behaviours and logs handler exceptions without
            // stopping.
            T[] handlers = target.components.OfType<T>().ToArray();
            foreach (T handler in handlers) { functor(handler, eventData); }
            return handlers.Length > 0;
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }
}

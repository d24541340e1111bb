// Stand-in for UnityEngine.EventSystems.ExecuteEvents (engine UI): sends a handler message to the components of an object or of its nearest parent that takes it.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        /// <summary>
        /// Data that is not a PointerEventData fails the direct cast here with
        /// InvalidCastException. The engine checks the type first and throws ArgumentException.
        /// </summary>
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler
        {
            get { return (h, d) => h.OnPointerEnter((PointerEventData)d); }
        }

        public static EventFunction<IPointerExitHandler> pointerExitHandler
        {
            get { return (h, d) => h.OnPointerExit((PointerEventData)d); }
        }

        public static EventFunction<IPointerDownHandler> pointerDownHandler
        {
            get { return (h, d) => h.OnPointerDown((PointerEventData)d); }
        }

        public static EventFunction<IPointerUpHandler> pointerUpHandler
        {
            get { return (h, d) => h.OnPointerUp((PointerEventData)d); }
        }

        public static EventFunction<IPointerClickHandler> pointerClickHandler
        {
            get { return (h, d) => h.OnPointerClick((PointerEventData)d); }
        }

        public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag
        {
            get { return (h, d) => h.OnInitializePotentialDrag((PointerEventData)d); }
        }

        public static EventFunction<IBeginDragHandler> beginDragHandler
        {
            get { return (h, d) => h.OnBeginDrag((PointerEventData)d); }
        }

        public static EventFunction<IDragHandler> dragHandler
        {
            get { return (h, d) => h.OnDrag((PointerEventData)d); }
        }

        public static EventFunction<IEndDragHandler> endDragHandler
        {
            get { return (h, d) => h.OnEndDrag((PointerEventData)d); }
        }

        public static EventFunction<IDropHandler> dropHandler
        {
            get { return (h, d) => h.OnDrop((PointerEventData)d); }
        }

        public static EventFunction<ISelectHandler> selectHandler
        {
            get { return (h, d) => h.OnSelect(d); }
        }

        public static EventFunction<IDeselectHandler> deselectHandler
        {
            get { return (h, d) => h.OnDeselect(d); }
        }

        // The components of the object that take T; disabled behaviours take nothing.
        private static List<T> GetHandlers<T>(GameObject go) where T : IEventSystemHandler
        {
            var result = new List<T>();
            if (go == null || !go.activeInHierarchy)
            {
                return result;
            }
            foreach (var c in go.GetComponents<Component>())
            {
                if (c is T)
                {
                    var b = c as Behaviour;
                    if (b != null && !b.isActiveAndEnabled)
                    {
                        continue;
                    }
                    result.Add((T)(object)c);
                }
            }
            return result;
        }

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = GetHandlers<T>(target);
            foreach (var h in handlers)
            {
                // A handler destroyed by an earlier one in the same message is skipped.
                var c = h as Component;
                if (c == null)
                {
                    continue;
                }
                // No try/catch here, so an exception from one handler leaves this method and the
                // remaining handlers get nothing. The engine catches each handler's exception,
                // logs it with Debug.LogException and goes on.
                functor(h, eventData);
            }
            return handlers.Count > 0;
        }

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            var t = root == null ? null : root.transform;
            while (t != null)
            {
                if (Execute(t.gameObject, eventData, callbackFunction))
                {
                    return t.gameObject;
                }
                t = t.parent;
            }
            return null;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
        {
            return GetHandlers<T>(go).Count > 0;
        }

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            var t = root == null ? null : root.transform;
            while (t != null)
            {
                if (CanHandleEvent<T>(t.gameObject))
                {
                    return t.gameObject;
                }
                t = t.parent;
            }
            return null;
        }
    }
}

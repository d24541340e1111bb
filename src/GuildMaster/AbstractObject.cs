/*
 * Base for pointer-driven UI objects. It receives EventSystem pointer callbacks and re-raises them
 * as four UnityEvents that other code can subscribe to. Down, up and exit are raised only when the
 * event's button is Left, while enter fires for any pointer. The handlers are virtual, so a
 * subclass can add behavior and call the base method to keep the events firing.
 */
using CaltaDex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace GuildMaster
{
    public abstract class AbstractObject :UIBaseObjectController,IPointerDownHandler,IPointerEnterHandler,IPointerExitHandler,IPointerUpHandler
    {
        public UnityEvent onDown = new UnityEvent();
        public UnityEvent onEnter = new UnityEvent();
        public UnityEvent onExit = new UnityEvent();
        public UnityEvent onUp = new UnityEvent();

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
                onDown.Invoke();
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            onEnter.Invoke();
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
                onUp.Invoke();
        }
        public virtual void OnPointerExit(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
                onExit.Invoke();
        }
    }
}

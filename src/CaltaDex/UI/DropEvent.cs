using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace CaltaDex.UI
{
    /// <summary>
    /// Place that takes drops. onEnter and onExit are raised when a dragged object (one with a
    /// DragEvent that is dragging) comes over it or leaves it, onDrop when it is dropped on it.
    /// </summary>
    public class DropEvent : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public UnityEvent onDrop = new UnityEvent();
        public UnityEvent onEnter = new UnityEvent();
        public UnityEvent onExit = new UnityEvent();

        private GameObject dropArea = null;

        /// <summary>Object that is the drop place (the slot).</summary>
        public void Setup(GameObject dropArea)
        {
            this.dropArea = dropArea;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (IsDragging(eventData))
            {
                onEnter.Invoke();
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (IsDragging(eventData))
            {
                onExit.Invoke();
            }
        }

        public void OnDrop(PointerEventData eventData)
        {
            if (IsDragging(eventData))
            {
                onDrop.Invoke();
            }
        }

        private static bool IsDragging(PointerEventData eventData)
        {
            if (eventData.pointerDrag == null)
            {
                return false;
            }
            DragEvent drag = eventData.pointerDrag.GetComponent<DragEvent>();
            return drag != null && drag.dragFlag;
        }
    }
}

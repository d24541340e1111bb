using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// Common part of the button and toggle controls: the pointer events of the object go to
    /// UnityEvents (enter, exit, down, up) while its Selectable is interactable and enabled. Up
    /// counts only as a release over the control that was pressed, like a click.
    /// </summary>
    public abstract class SelectableController : UIBaseObjectController, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
    {
        public UnityEvent onEnter = new UnityEvent();
        public UnityEvent onExit = new UnityEvent();
        public UnityEvent onDown = new UnityEvent();
        public UnityEvent onUp = new UnityEvent();

        /// <summary>True while the pointer is over the control.</summary>
        protected bool isPointerOver = false;
        /// <summary>True between a down and the next up.</summary>
        protected bool isPointerDown = false;

        /// <summary>The Button or Toggle on this object (null: the control always reacts).</summary>
        protected abstract Selectable SelectableComponent { get; }

        protected override void OnDisable()
        {
            // A hidden control forgets the pointer, as the event system does.
            isPointerOver = false;
            isPointerDown = false;
        }

        /// <summary>Whether the control reacts: interactable and enabled, or no Selectable at all.</summary>
        public virtual bool IsInteractable()
        {
            Selectable selectable = SelectableComponent;
            if (selectable == null)
            {
                return true;
            }
            return selectable.IsInteractable() && selectable.enabled;
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            isPointerOver = true;
            if (IsInteractable())
            {
                onEnter.Invoke();
            }
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            isPointerOver = false;
            if (IsInteractable())
            {
                onExit.Invoke();
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            isPointerDown = true;
            if (IsInteractable())
            {
                onDown.Invoke();
            }
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            bool wasDown = isPointerDown;
            isPointerDown = false;
            if (wasDown && isPointerOver && IsInteractable())
            {
                onUp.Invoke();
            }
        }

        /// <summary>
        /// The normal sprite of imageUIName (directory + module name): name_off, or the name
        /// itself when there is no "_off" sprite; null when neither exists.
        /// </summary>
        protected static UnityEngine.Sprite LoadNormalSprite(string imageUIName)
        {
            UnityEngine.Sprite normal = ImageController.LoadSprite(imageUIName + "_off");
            if (normal == null)
            {
                normal = ImageController.LoadSprite(imageUIName);
            }
            return normal;
        }
    }
}

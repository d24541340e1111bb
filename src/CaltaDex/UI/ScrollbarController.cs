using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// Scrollbar of the UI, on the object of its Scrollbar component. It forwards the pointer and
    /// drag events of the object to UnityEvents; DragFlag is true while the knob is dragged.
    /// </summary>
    public class ScrollbarController : UIBaseObjectController, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public UnityEvent onEnter = new UnityEvent();
        public UnityEvent onExit = new UnityEvent();
        public UnityEvent onBeginDrag = new UnityEvent();
        public UnityEvent onDrag = new UnityEvent();
        public UnityEvent onEndDrag = new UnityEvent();

        /// <summary>True while the knob is being dragged.</summary>
        public bool DragFlag = false;

        private Scrollbar scrollbarComponent;

        /// <summary>Scrollbar component on this object (or the one given to SetupComponent).</summary>
        public Scrollbar ScrollbarComponent
        {
            get
            {
                if (scrollbarComponent == null)
                {
                    scrollbarComponent = GetComponent<Scrollbar>();
                }
                return scrollbarComponent;
            }
        }

        /// <summary>Uses the given Scrollbar.</summary>
        public void SetupComponent(Scrollbar scrollbar)
        {
            scrollbarComponent = scrollbar;
        }

        /// <summary>
        /// Sets the knob sprite: imageUIName_off (or imageUIName) on the image under "Sliding Area".
        /// </summary>
        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);
            if (string.IsNullOrEmpty(imageUIName))
            {
                return;
            }
            Sprite knob = ImageController.LoadSprite(imageUIName + "_off");
            if (knob == null)
            {
                knob = ImageController.LoadSprite(imageUIName);
            }
            Image image = GetKnobImage();
            if (image != null)
            {
                image.sprite = knob;
            }
        }

        /// <summary>Sets the sprite of the bar itself.</summary>
        public void SetBackgroundSprite(string imageUIName)
        {
            if (string.IsNullOrEmpty(imageUIName))
            {
                return;
            }
            Image image = GetComponent<Image>();
            if (image != null)
            {
                image.sprite = ImageController.LoadSprite(imageUIName);
            }
        }

        protected override void OnDisable()
        {
            if (DragFlag)
            {
                DragFlag = false;
                onEndDrag.Invoke();
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            onEnter.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            onExit.Invoke();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            DragFlag = true;
            onBeginDrag.Invoke();
        }

        public void OnDrag(PointerEventData eventData)
        {
            DragFlag = true;
            onDrag.Invoke();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            DragFlag = false;
            onEndDrag.Invoke();
        }

        private Image GetKnobImage()
        {
            Transform area = transform.Find("Sliding Area");
            if (area != null)
            {
                return area.GetComponentInChildren<Image>(true);
            }
            if (ScrollbarComponent != null && ScrollbarComponent.handleRect != null)
            {
                return ScrollbarComponent.handleRect.GetComponent<Image>();
            }
            return null;
        }
    }
}

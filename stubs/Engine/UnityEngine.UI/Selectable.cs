// Stand-in for UnityEngine.UI.Selectable (engine UI): interactable state (with the CanvasGroups above it) and pointer state of a UI control.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {

        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Graphic m_TargetGraphic;
        [SerializeField] private SpriteState m_SpriteState;


        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public Graphic targetGraphic
        {
            get
            {
                // Unity fills the target graphic with the Image on the same object when the control is made.
                if (m_TargetGraphic == null)
                {
                    // Unity's getter only returns the stored graphic; this stub looks one up on
                    // the object whenever none is set.
                    m_TargetGraphic = GetComponent<Graphic>();
                }
                return m_TargetGraphic;
            }
            set { m_TargetGraphic = value; }
        }

        public Image image
        {
            get { return targetGraphic as Image; }
            set { m_TargetGraphic = value; }
        }

        public SpriteState spriteState
        {
            get { return m_SpriteState; }
            set { m_SpriteState = value; }
        }

        /// <summary>interactable, and no CanvasGroup above (up to one that ignores its parents) forbids interaction.</summary>
        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
            {
                return false;
            }
            var t = transform;
            while (t != null)
            {
                foreach (var g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled)
                    {
                        continue;
                    }
                    if (!g.interactable)
                    {
                        return false;
                    }
                    if (g.ignoreParentGroups)
                    {
                        return true;
                    }
                }
                t = t.parent;
            }
            return true;
        }

        public virtual void Select()
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            if (IsInteractable())
            {
                Select();
            }
        }

        /// <summary>
        /// Empty here, as are enter, exit, select and deselect; Unity records pointer and selection
        /// state and applies the matching transition to the target graphic.
        /// </summary>
        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
        }
    }
}

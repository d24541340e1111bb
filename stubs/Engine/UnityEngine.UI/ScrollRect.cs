// Stand-in for UnityEngine.UI.ScrollRect (engine UI): content, viewport, scrollbars and the normalized scroll position.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Internal;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public enum MovementType
        {
            Unrestricted = 0,
            Elastic = 1,
            Clamped = 2
        }

        public enum ScrollbarVisibility
        {
            Permanent = 0,
            AutoHide = 1,
            AutoHideAndExpandViewport = 2
        }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        [SerializeField] private MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] private bool m_Inertia = true;
        [SerializeField] private float m_ScrollSensitivity = 1f;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private Scrollbar m_HorizontalScrollbar;
        [SerializeField] private Scrollbar m_VerticalScrollbar;
        [SerializeField] private ScrollbarVisibility m_HorizontalScrollbarVisibility;
        [SerializeField] private ScrollbarVisibility m_VerticalScrollbarVisibility;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        // 0 = left/bottom, 1 = right/top; a new view shows the top.
        private float m_HorizontalPosition = 0f;
        private float m_VerticalPosition = 1f;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
        public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }
        public float scrollSensitivity { get { return m_ScrollSensitivity; } set { m_ScrollSensitivity = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
        public Scrollbar horizontalScrollbar { get { return m_HorizontalScrollbar; } set { m_HorizontalScrollbar = value; } }
        public Scrollbar verticalScrollbar { get { return m_VerticalScrollbar; } set { m_VerticalScrollbar = value; } }
        public ScrollbarVisibility horizontalScrollbarVisibility { get { return m_HorizontalScrollbarVisibility; } set { m_HorizontalScrollbarVisibility = value; } }
        public ScrollbarVisibility verticalScrollbarVisibility { get { return m_VerticalScrollbarVisibility; } set { m_VerticalScrollbarVisibility = value; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                SetPosition(value.x, value.y);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_HorizontalPosition; }
            set { SetPosition(value, m_VerticalPosition); }
        }

        public float verticalNormalizedPosition
        {
            get { return m_VerticalPosition; }
            set { SetPosition(m_HorizontalPosition, value); }
        }

        private void SetPosition(float h, float v)
        {
            h = PkgMath.Clamp01(h);
            v = PkgMath.Clamp01(v);
            if (h == m_HorizontalPosition && v == m_VerticalPosition)
            {
                return;
            }
            m_HorizontalPosition = h;
            m_VerticalPosition = v;
            if (m_HorizontalScrollbar != null)
            {
                m_HorizontalScrollbar.SetValueWithoutNotify(h);
            }
            if (m_VerticalScrollbar != null)
            {
                m_VerticalScrollbar.SetValueWithoutNotify(v);
            }
            m_OnValueChanged.Invoke(new Vector2(h, v));
        }

        public virtual void StopMovement()
        {
        }
    }
}

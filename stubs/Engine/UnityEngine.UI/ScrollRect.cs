// Stand-in for UnityEngine.UI.ScrollRect (engine UI): content, vertical scrollbar and the vertical scroll position.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        /// <summary>
        /// Only AutoHide is named here; Unity also has Permanent (0) and AutoHideAndExpandViewport.
        /// </summary>
        public enum ScrollbarVisibility
        {
            AutoHide = 1,
        }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private Scrollbar m_VerticalScrollbar;
        [SerializeField] private ScrollbarVisibility m_VerticalScrollbarVisibility;

        // 0 = bottom, 1 = top; a new view shows the top.
        private float m_VerticalPosition = 1f;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public Scrollbar verticalScrollbar { get { return m_VerticalScrollbar; } set { m_VerticalScrollbar = value; } }
        public ScrollbarVisibility verticalScrollbarVisibility { get { return m_VerticalScrollbarVisibility; } set { m_VerticalScrollbarVisibility = value; } }

        /// <summary>
        /// Stored and clamped here; Unity derives it from the content and viewport bounds.
        /// </summary>
        public float verticalNormalizedPosition
        {
            get { return m_VerticalPosition; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == m_VerticalPosition)
                {
                    return;
                }
                m_VerticalPosition = v;
                if (m_VerticalScrollbar != null)
                {
                    m_VerticalScrollbar.SetValueWithoutNotify(v);
                }
            }
        }
    }
}

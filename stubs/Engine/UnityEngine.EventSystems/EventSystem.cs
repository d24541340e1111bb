// Stand-in for UnityEngine.EventSystems.EventSystem (engine UI): the current event system, whether the pointer is over a UI object, and what a raycast there hits.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;

        private GameObject m_CurrentSelected;

        public EventSystem()
        {
            s_Current = this;
        }

        public static EventSystem current
        {
            get
            {
                if (s_Current == null)
                {
                    return null;
                }
                return s_Current;
            }
            set { s_Current = value; }
        }

        /// <summary>Stand-in only: the UI object the simulated pointer is over (set by the host).</summary>
        public GameObject hoveredObject { get; set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            // As the engine: the old object is told it is deselected, the new one selected.
            if (selected == m_CurrentSelected)
            {
                return;
            }
            BaseEventData data = new BaseEventData(this);
            ExecuteEvents.Execute(m_CurrentSelected, data, ExecuteEvents.deselectHandler);
            m_CurrentSelected = selected;
            ExecuteEvents.Execute(selected, data, ExecuteEvents.selectHandler);
        }

        public bool IsPointerOverGameObject()
        {
            return hoveredObject != null && hoveredObject.activeInHierarchy;
        }

        /// <summary>Stand-in: the only hit is the object the simulated pointer is over.</summary>
        public void RaycastAll(PointerEventData eventData, System.Collections.Generic.List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            if (IsPointerOverGameObject())
            {
                raycastResults.Add(new RaycastResult { gameObject = hoveredObject });
            }
        }

        protected virtual void OnEnable()
        {
            s_Current = this;
        }
    }

    /// <summary>Stand-in for UnityEngine.EventSystems.RaycastResult: the object a UI raycast hit.</summary>
    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}

// Stand-in for UnityEngine.EventSystems.BaseEventData/PointerEventData (engine UI): the data the handlers read.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        private bool m_Used;

        public BaseEventData(EventSystem eventSystem)
        {
            currentEventSystem = eventSystem;
        }

        public EventSystem currentEventSystem { get; private set; }

        public GameObject selectedObject { get; set; }

        public bool used
        {
            get { return m_Used; }
        }

        public void Use()
        {
            m_Used = true;
        }

        public void Reset()
        {
            m_Used = false;
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            button = InputButton.Left;
            eligibleForClick = false;
            pointerId = -1;
        }

        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject pointerClick { get; set; }
        public InputButton button { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public bool eligibleForClick { get; set; }
        public bool dragging { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }
        public int pointerId { get; set; }
        public Vector2 scrollDelta { get; set; }
    }
}

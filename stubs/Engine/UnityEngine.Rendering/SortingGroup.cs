// Stand-in for UnityEngine.Rendering.SortingGroup (engine rendering): holds the sorting order of a group of renderers; draws nothing.
namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour
    {
        [SerializeField] private int m_SortingOrder;

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }
}

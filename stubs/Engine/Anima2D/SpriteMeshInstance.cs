// Stand-in for Anima2D.SpriteMeshInstance (2D skinning package): a skinned sprite part with its colour; draws nothing.
using UnityEngine;

namespace Anima2D
{
    public class SpriteMeshInstance : MonoBehaviour
    {
        [SerializeField] private Color m_Color = new Color(1f, 1f, 1f, 1f);

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }
}

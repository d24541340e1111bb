// Stand-in for UnityEngine.UI CanvasScaler and GraphicRaycaster (engine UI): components a canvas view may carry; they do nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
    }

    public class GraphicRaycaster : UIBehaviour
    {
    }
}

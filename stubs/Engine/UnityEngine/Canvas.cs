// Stand-in for UnityEngine.Canvas (engine UI module): the root of a UI tree with its sorting settings; draws nothing.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }
}

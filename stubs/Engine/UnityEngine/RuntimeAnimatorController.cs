// Stand-in for UnityEngine.RuntimeAnimatorController (engine animation): an animator controller asset; a loaded one is a blank placeholder with no states.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        protected RuntimeAnimatorController()
        {
        }
    }
}

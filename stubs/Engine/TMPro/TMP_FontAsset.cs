// Stand-in for TMPro.TMP_FontAsset (text package): a font asset; a loaded one is a blank placeholder named after its path.
namespace TMPro
{
    public class TMP_FontAsset : UnityEngine.Object
    {
        protected TMP_FontAsset()
        {
        }
    }
}

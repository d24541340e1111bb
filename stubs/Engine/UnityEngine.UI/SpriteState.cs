// Stand-in for UnityEngine.UI.SpriteState and ColorBlock (engine UI): the per-state sprites and colours of a Selectable.
namespace UnityEngine.UI
{
    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite selectedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }
}

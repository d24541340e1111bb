namespace GuildMaster
{
    /// <summary>
    /// An item cell: frame, item image and mouse-over image, and whether it holds an item.
    /// </summary>
    public interface IViewItemParts
    {
        void Initialize(string[] lastDirectory, string thum_bg, string item_image, string image_onmouse, int objId);
        bool IsItem();
    }
}

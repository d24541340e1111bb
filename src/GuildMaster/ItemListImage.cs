namespace GuildMaster
{
    /// <summary>
    /// ItemListImageクラス
    /// </summary>
    public class ItemListImage : ContentItem
    {
        /// <summary>
        /// HoldItemを取得する
        /// </summary>
        /// <value>The hold item.</value>
        public ItemList.S_HoldItem HoldItem { get; private set; }

        /// <summary>
        /// 保持しているアイテムのステータスを取得する
        /// </summary>
        /// <value>The hold item status.</value>
        public ItemList.S_HoldItemStatus HoldItemStatus { get; private set; }

        /// <summary>
        /// Setメソッド
        /// </summary>
        public new void Set(ItemList.S_HoldItem holdItem, ItemList.S_HoldItemStatus holdItemStatus, string iconImage, int objId)
        {
            // This Set hides ContentItem.Set with new instead of overriding it. A call through a
            // ContentItem reference runs the base method, not this one.
            HoldItem = holdItem;
            HoldItemStatus = holdItemStatus;

            // アイテムパーツの初期化
            itemParts = GetComponentInChildren<ViewItemParts>();
            itemParts.Initialize(new string[] { "item/", "icon/", "common/" }, "itemlist_item_thum_bg", iconImage, "itemlist_item_image_onmouse", objId);
        }
    }
}

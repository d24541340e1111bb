/*
 * Fills one item-list cell from a held item's data and draws it through the ViewItemParts
 * component in its children. The same Set call also builds blank cells.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GuildMaster
{
    public class ItemIcon : ContentItem
    {
        [SerializeField]
        public int sellPrice;
        [SerializeField]
        public int atkValue;
        [SerializeField]
        public int defValue;
        [SerializeField]
        public int buyPrice;
        [SerializeField]
        public int itemid;
        [SerializeField]
        public int id;
        [SerializeField]
        public int groupId;

        public void Set(ItemList.S_HoldItem holdItem, string iconImage)
        {
            // With a null holdItem the fields keep their current values, which are zero for a new
            // cell, so blank cells get id 0.
            if (holdItem != null)
            {
                id = holdItem.holdNumber;
                itemid = holdItem.holdItemId;
                atkValue = holdItem.holdItemAtkValue;
                defValue = holdItem.holdItemDefValue;
                sellPrice = holdItem.holdItemSellPrice;
                // Held items always get a buy price of -1.
                buyPrice = -1;
                groupId = holdItem.holdItemGroupId;
            }

            // Shows the item image from iconImage on the thumbnail background, with the hover
            // image taken from the listed directories.
            this.itemParts = GetComponentInChildren<ViewItemParts>();

            // 枠はデフォルトで用意しとく
            this.itemParts.Initialize(new[] { "item/", "icon/", "common/" }, "itemlist_item_thum_bg", iconImage, "itemlist_item_image_onmouse", id);
        }
    }
}

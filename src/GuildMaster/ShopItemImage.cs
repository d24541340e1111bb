/*
 * Holds the data for one shop list entry and sets up its child parts. SetBuyItem fills the fields
 * from a shop listing for the buy list, and SetSellItem fills them from a held item for the sell
 * list. Both set up the same thumbnail parts and find the quantity control. When buying, that
 * control is initialized and bound to the listing; when selling, it is hidden and bound to the
 * held item instead.
 */
using CaltaDex.UI;
using UnityEngine;

namespace GuildMaster {
    [System.Serializable]
    public class ShopItemImage : ContentItem {
        public ShopPurchaseQuantity purchanse;
        [SerializeField]
        public int sellPrice;	//売値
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

        /// <summary>
        /// A null listing leaves the fields as they were, but the parts are still set up. sellPrice
        /// is -1 because a buy entry has no sell price; SetSellItem sets buyPrice to -1 for the
        /// same reason.
        /// </summary>
        public void SetBuyItem(ItemList.S_AddShopList addshop, string charaimage) {
            if (addshop != null) {
                id = addshop.shopItemNumber;			//アイテムNo（モック）
                itemid = addshop.shopItemId;			//アイテムId
                atkValue = addshop.shopItemAtkValue;	//アイテム攻撃力、知力
                defValue = addshop.shopItemDefValue;	//アイテム防御力、体力
                sellPrice = -1;                         //アイテム売値
                buyPrice = addshop.shopItemBuyPrice;	//アイテム価格
                groupId = addshop.shopItemGroupId;
            }

            // アイテムパーツ
            itemParts = GetComponentInChildren<ViewItemParts>();
            // Passes the folders the part images come from, the background, character and hover
            // image names, and the entry's id.
            itemParts.Initialize(
               new string[] { "shop/", "icon/", "common/" },
                "shop_item_thum_bg",
                charaimage,
                "shop_item_image_onmouse",
                id);

            // 購入パーツ
            purchanse = GetComponentInChildren<ShopPurchaseQuantity>();
            purchanse.Initialize();
            // ShopManager.ItemSelect and the plus button read this listing back from the quantity
            // control.
            purchanse.AddShopList = addshop;
        }

        public void SetSellItem(ItemList.S_HoldItem holdItem, string charaimage) {
            if (holdItem != null) {
                id = holdItem.holdNumber;				//アイテムNo
                itemid = holdItem.holdItemId;			//アイテムId
                atkValue = holdItem.holdItemAtkValue;	//アイテム攻撃力、知力
                defValue = holdItem.holdItemDefValue;	//アイテム防御力、体力
                sellPrice = holdItem.holdItemSellPrice;	//アイテム売値
                buyPrice = -1;                          //アイテム購入値
                groupId = holdItem.holdItemGroupId;
            }

            // アイテムパーツ
            itemParts = GetComponentInChildren<ViewItemParts>();
            itemParts.Initialize(
               new string[] { "shop/", "icon/", "common/" },
                "shop_item_thum_bg",
                charaimage,
                "shop_item_image_onmouse",
                id);

            // 購入パーツ
            purchanse = GetComponentInChildren<ShopPurchaseQuantity>();
            // On this path the quantity control is hidden and Initialize is not called. Only
            // HoldItem is set, and ShopManager.ItemSelect passes it to the sell calls.
            purchanse.SetActive(false);
            purchanse.HoldItem = holdItem;
        }
    }
}

/*
 * Holds three shared lists of UI entries behind one lazily created instance: inventory item icons,
 * shop buy entries and shop sell entries. Callers fill a list with the Add methods and reorder it
 * in place with the Sort methods. The Refine methods return filtered copies, and the Clear methods
 * empty a list before it is refilled. The properties and Sort methods hand back the stored lists
 * themselves, so anything a caller does to them changes what the manager holds.
 */
using System;
using System.Collections.Generic;

namespace GuildMaster {
    public class ContentItemManager {

        /// <summary>
        /// Created on the first read of Instance and then reused. Nothing in this class sets it
        /// back to null.
        /// </summary>
        private static ContentItemManager instance = null;
        private List<ItemIcon> itemListContent = new List<ItemIcon>();
        private List<ShopItemImage> shopBuyItemContent = new List<ShopItemImage>();
        private List<ShopItemImage> shopSellItemContent = new List<ShopItemImage>();

        public static ContentItemManager Instance {
            get {
                if (instance == null) {
                    instance = new ContentItemManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns the stored list rather than a copy, so adding or removing through it changes the
        /// manager's contents.
        /// </summary>
        public List<ItemIcon> ItemListContent {
            get { return itemListContent; }
        }

        public List<ShopItemImage> ShopBuyItemContent {
            get { return shopBuyItemContent; }
        }

        public List<ShopItemImage> ShopSellItemContent {
            get { return shopSellItemContent; }
        }

        public void ItemListClear() {
            itemListContent.Clear();
        }

        /// <summary>
        /// Any mode other than Buy clears the sell list.
        /// </summary>
        public void ShopItemClear(ShopMode mode) {
            if (mode == ShopMode.Buy) {
                shopBuyItemContent.Clear();
            }
            else {
                shopSellItemContent.Clear();
            }
        }

        public void AddItemList(ItemIcon item) {
            itemListContent.Add(item);
        }

        /// <summary>
        /// Any mode other than Buy adds to the sell list.
        /// </summary>
        public void AddShopItem(ShopItemImage item, ShopMode mode) {
            if (mode == ShopMode.Buy) {
                shopBuyItemContent.Add(item);
            }
            else {
                shopSellItemContent.Add(item);
            }
        }

        /// <summary>
        /// Drops null entries, then sorts the stored list in place and returns that same list. Item
        /// id, sell price and received id sort ascending; ATK and DEF sort descending, so atkValue
        /// 30 and 50 put the 50 entry first. List.Sort is not stable, so entries with equal keys
        /// may change places. A sort type with no case keeps the current order, apart from the null
        /// removal.
        /// </summary>
        public List<ItemIcon> SortItemList(StatusSortType type) {
            itemListContent.RemoveAll(x => x == null);

            switch (type) {
                case StatusSortType.Default:
                    itemListContent.Sort((a, b) => a.itemid - b.itemid);
                    break;
                case StatusSortType.Price:
                    itemListContent.Sort((a, b) => a.sellPrice - b.sellPrice);
                    break;
                case StatusSortType.Receive:
                    itemListContent.Sort((a, b) => a.id - b.id);
                    break;
                case StatusSortType.Atk:
                    itemListContent.Sort((a, b) => b.atkValue - a.atkValue);
                    break;
                case StatusSortType.Def:
                    itemListContent.Sort((a, b) => b.defValue - a.defValue);
                    break;
            }
            return itemListContent;
        }

        /// <summary>
        /// Sorts the buy or sell list in place with the same key rules as SortItemList and returns
        /// the stored list; the empty list created first is only a placeholder. Price uses buyPrice
        /// for the buy list and sellPrice for the sell list.
        /// </summary>
        public List<ShopItemImage> SortShopItem(StatusSortType type, ShopMode mode) {
            List<ShopItemImage> result = new List<ShopItemImage>();
            if (mode == ShopMode.Buy) {
                switch (type) {
                    case StatusSortType.Default:
                        shopBuyItemContent.Sort((a, b) => a.itemid - b.itemid);
                        break;
                    case StatusSortType.Price:
                        shopBuyItemContent.Sort((a, b) => a.buyPrice - b.buyPrice);
                        break;
                    case StatusSortType.Receive:
                        shopBuyItemContent.Sort((a, b) => a.id - b.id);
                        break;
                    case StatusSortType.Atk:
                        shopBuyItemContent.Sort((a, b) => b.atkValue - a.atkValue);
                        break;
                    case StatusSortType.Def:
                        shopBuyItemContent.Sort((a, b) => b.defValue - a.defValue);
                        break;
                }
                result = shopBuyItemContent;
            }
            else {
                // Null entries are removed only here, from the sell list, before sorting.
                shopSellItemContent.RemoveAll(x => x == null);
                switch (type) {
                    case StatusSortType.Default:
                        shopSellItemContent.Sort((a, b) => a.itemid - b.itemid);
                        break;
                    case StatusSortType.Price:
                        shopSellItemContent.Sort((a, b) => a.sellPrice - b.sellPrice);
                        break;
                    case StatusSortType.Receive:
                        shopSellItemContent.Sort((a, b) => a.id - b.id);
                        break;
                    case StatusSortType.Atk:
                        shopSellItemContent.Sort((a, b) => b.atkValue - a.atkValue);
                        break;
                    case StatusSortType.Def:
                        shopSellItemContent.Sort((a, b) => b.defValue - a.defValue);
                        break;
                }
                result = shopSellItemContent;
            }
            return result;
        }

        /// <summary>
        /// Returns a new list of inventory entries whose groupId differs from the given one. For
        /// example, groups 1, 2, 1 with id 1 leave only the group 2 entry. An id of 0 returns an
        /// empty list rather than every entry.
        /// </summary>
        public List<ItemIcon> EquipItemRefine(int itemGroupId) {
            List<ItemIcon> result = new List<ItemIcon>();
            if (itemGroupId == 0) {
                return result;
            }
            result = itemListContent.FindAll(param => param.groupId != itemGroupId);
            return result;
        }

        /// <summary>
        /// Same filter as EquipItemRefine, applied to the sell list; id 0 again gives an empty
        /// list.
        /// </summary>
        public List<ShopItemImage> SellItemRefine(int itemGroupId) {
            List<ShopItemImage> result = new List<ShopItemImage>();
            if (itemGroupId == 0) {
                return result;
            }
            result = shopSellItemContent.FindAll(param => param.groupId != itemGroupId);
            return result;
        }

        /// <summary>
        /// Same filter applied to the buy list.
        /// </summary>
        public List<ShopItemImage> BuyItemRefine(int itemGroupId) {
            List<ShopItemImage> result = new List<ShopItemImage>();
            if (itemGroupId == 0) {
                return result;
            }
            result = shopBuyItemContent.FindAll(param => param.groupId != itemGroupId);
            return result;
        }
    }
}

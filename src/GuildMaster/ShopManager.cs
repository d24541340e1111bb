/*
 * Keeps the shop's current mode and handles selecting list entries. A lazily created singleton
 * holds shopMode, which only ChangeMode can set. ChangeMode clears the other list's selections
 * through ItemListManager and swaps which of the two scroll views is visible. ItemSelect toggles
 * one entry: the entry's selection marker decides whether to deselect or select it. Before a buy
 * it checks inventory space and money, and before selling an equipped item it can ask for
 * confirmation.
 */
using System.Linq;
using UnityEngine;
using CaltaDex.UI;
using CaltaDex.System;

namespace GuildMaster {
    public class ShopManager {
        /// <summary>
        /// Created on the first access to Instance and never replaced afterwards, because Instance
        /// only assigns it while it is null.
        /// </summary>
        static ShopManager instance;
        public static ShopManager Instance {
            get {
                if (instance == null) {
                    instance = new ShopManager();
                }
                return instance;
            }
        }

        public ShopMode shopMode { get; private set; }
        public ShopState shopState { get; set; }

        public ShopManager() {
            // A new instance starts in Buy mode.
            shopMode = ShopMode.Buy;
        }

        public void ChangeMode(ShopScrollBar shopView, ShopMode mode) {
            // scrollView[0] is the buy list and scrollView[1] the sell list, here and in
            // ShopItemList.
            shopMode = mode;

            // Entering Buy: sell markers are hidden and all sell selections are dropped before the
            // sell view is hidden, so nothing stays chosen for sale while buying.
            if (mode == ShopMode.Buy) {
                // 売るチェックを初期化する
                foreach (var item in shopView.scrollView[1].GetItemList()) {
                    var parts = item.GetComponent<ShopItemImage>();
                    var items = parts.GetComponentInChildren<ViewItemParts>();
                    items.GetItem(ViewItemParts.PartsType.area_item_select).SetActive(false);
                }

                ItemListManager.Instance.AllSellItemDeselect();

                shopView.scrollView[0].SetActive(true);
                shopView.scrollView[1].SetActive(false);

            } else if (mode == ShopMode.Sell) {
                // 買うチェックを初期化する
                foreach (var item in shopView.scrollView[0].GetItemList()) {
                    // Entering Sell: besides hiding its marker, each buy entry has its quantity
                    // reset and its control hidden.
                    var parts = item.GetComponent<ShopItemImage>();
                    var items = parts.GetComponentInChildren<ViewItemParts>();
                    items.GetItem(ViewItemParts.PartsType.area_item_select).SetActive(false);

                    // 購入数を初期化する
                    parts.purchanse.SetInitValue();
                    parts.purchanse.SetActive(false);
                }

                ItemListManager.Instance.AllBuyItemDeselect();

                shopView.scrollView[0].SetActive(false);
                shopView.scrollView[1].SetActive(true);
            }
        }

        public void ItemSelect(ScrollViewController scrollbar, ShopItemImage item) {
            // Entries without a quantity control are ignored. The selection marker records whether
            // the entry is chosen, so clicking a marked entry again undoes the choice.
            if (item.purchanse != null) {
                if (item.GetItem(ViewItemParts.PartsType.area_item_select).IsActive()) {
                    shopState = ShopState.Select;
                } else {
                    shopState = ShopState.None;
                }

                if (shopState == ShopState.Select) {
                    if (shopMode == ShopMode.Buy) {
                        // 表示を解除
                        item.GetItem(ViewItemParts.PartsType.area_item_select).SetActive(false);
                        // Undoing a buy choice also resets the quantity to its initial value and
                        // hides the control.
                        ItemListManager.Instance.BuyItemDeselect(item.purchanse.AddShopList);
                        item.purchanse.SetInitValue();
                        item.purchanse.SetActive(false);
                    } else {
                        //　表示を解除
                        item.GetItem(ViewItemParts.PartsType.area_item_select).SetActive(false);
                        ItemListManager.Instance.SellItemDeselect(item.purchanse.HoldItem);
                    }
                } else {
                    // The inventory and money checks both run before anything is marked. If either
                    // fails, a notice is shown and the entry stays unselected.
                    if (shopMode == ShopMode.Buy) {
                        // 購入上限
                        if (ItemListManager.Instance.CheckItemMax()) {
                            var dialog = new DialogManager();
                            var notice = dialog.NoticeCreate("mes_shop_buy_01");
                            return;
                        }

                        // お金が足りている
                        if (!ItemListManager.Instance.CheckItemMoney(item.purchanse.AddShopList)) {
                            var dialog = new DialogManager();
                            var notice = dialog.NoticeCreate("mes_shop_buy_02");
                            return;
                        }

                        // The marker, the plan and the quantity control are turned on only after
                        // both checks pass.
                        item.GetItem(ViewItemParts.PartsType.area_item_select).SetActive(true);
                        ItemListManager.Instance.ClickItemBuy(item.purchanse.AddShopList);
                        item.purchanse.SetActive(true);
                    } else {
                        // 装備中のアイテムを売ろうとした場合は警告を出す
                        if (item.purchanse.HoldItem.itemEquipFlag == 1) {
                            // An itemEquipFlag of 1 triggers the warning. The name of the
                            // character looked up by itemEquipCharaId replaces %c in the
                            // confirmation text.
                            var showEquipItem = item.purchanse.HoldItem;
                            var charaNumber = showEquipItem.itemEquipCharaNumber;
                            var charaId = showEquipItem.itemEquipCharaId;
                            var charactor = DataBaseHolder_GuildMaster.Instance.GetCharactor(charaId);
                            var name = charactor.name;
                            var existId = charaNumber.ToString() + charaId.ToString();

                            // テキスト表示確認
                            var dialog = new DialogManager();
                            // If the user's config turns the dialog off, the sale is selected
                            // straight away, as for an unequipped item.
                            if (UserSaveData.UserConfig.System.isShowDialog) {
                                dialog.Create("mes_shop_sellequipitem");
                                dialog.ChangeMessageText("%c", name);
                                dialog.SetYesButtonEvent(() => {
                                    item.GetItem(ViewItemParts.PartsType.area_item_select).SetActive(true);
                                    ItemListManager.Instance.ClickItemSell(item.purchanse.HoldItem);
                                });
                                // Answering no keeps the marker off, so the next click is treated
                                // as a new selection.
                                dialog.SetNoButtonEvent(() => {
                                    item.GetItem(ViewItemParts.PartsType.area_item_select).SetActive(false);
                                });
                            } else {
                                item.GetItem(ViewItemParts.PartsType.area_item_select).SetActive(true);
                                ItemListManager.Instance.ClickItemSell(item.purchanse.HoldItem);
                            }
                        } else {
                            item.GetItem(ViewItemParts.PartsType.area_item_select).SetActive(true);
                            ItemListManager.Instance.ClickItemSell(item.purchanse.HoldItem);
                        }
                    }
                }


            }
        }

        public void ItemBuy() {
        }

        public void ItemSort() {
        }
    }
}

/*
 * Runs the shop's control bar: a mode tab, a button that toggles between buying and selling, an
 * action button that carries out the planned purchase or sale, the guild's money and a running
 * total. Initialize binds images, buttons and texts by enum name and hooks up sounds and click
 * actions. It also receives the controller, detail window, scroll view and sort panel that those
 * actions drive. The mode itself lives in ShopManager; this class swaps sprites and colors to
 * match it, rebuilds the sell list after each transaction and refreshes the money text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using CaltaDex;
using CaltaDex.UI;

namespace GuildMaster {
    public class ShopItemList : UIBaseObjectController {
        // 画像
        List<ImageController> uiImageList = new List<ImageController>();
        List<ButtonController> buttonList = new List<ButtonController>();
        List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();
        /// <summary>
        /// Folder prefix for the bar's sprites; SetupChangeButton prepends it to each sprite name.
        /// </summary>
        readonly string directory = "shop/";

        // ボタン
        private enum ButtonType {
            /// <summary>
            /// Index 0 is the buy/sell toggle and index 1 is the action button. Listeners and
            /// SetInteractive calls rely on these positions.
            /// </summary>
            shop_area_btnchange10 = 0,
            shop_area_btnchange20 = 1,
        }

        // テキスト
        private enum TextMeshType {
            shop_area_money = 0,
            shop_area_price_count = 1,
        }

        // UI
        private enum UIImageType {
            shop_item_bg = 0,
            shop_money_bg = 1,
            shop_area_tabchange = 2,
        }

        public void Initialize(ShopController shopController,
                                DetailWindowCommon detailWindow,
                                ShopScrollBar shopView,
                                ShopSort shopSort) {

            // 画像UIの取得
            Transform imageObjectTrans = FindChild(gameObject, "Image");

            // As in the other loops, child i is found by the name of the member whose value is i.
            // The lists can then be indexed by casting a member to int.
            for (int i = 0; i < imageObjectTrans.childCount; i++) {
                uiImageList.Add(FindChild(imageObjectTrans.gameObject, UIImageType.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiImageList[i], directory, UIImageType.GetName(typeof(UIImageType), i));
            }

            // ボタンUIの取得
            Transform buttonObjectTrans = FindChild(gameObject, "Button");

            for (int i = 0; i < buttonObjectTrans.childCount; i++) {
                buttonList.Add(FindChild(buttonObjectTrans.gameObject, ButtonType.GetName(typeof(ButtonType), i)).GetComponent<ButtonController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, ButtonType.GetName(typeof(ButtonType), i));

                // 音の読み込み
                string enterSe = ButtonType.GetName(typeof(ButtonType), i);
                // enterSe and upSe are copied inside each iteration so every lambda keeps its own
                // button's name. A for loop's i is a single variable shared by all iterations. The
                // name also serves as the database key for the button's sounds.
                buttonList[i].onEnter.AddListener(() => {
                    NormalButtonSelect(enterSe);
                });

                string upSe = ButtonType.GetName(typeof(ButtonType), i);
                buttonList[i].onUp.AddListener(() => {
                    NormalButtonClick(upSe);
                });
            }

            // Sprites follow the current mode. The action button starts disabled until
            // SetButtonInteractive finds something planned.
            SetupChangeButton();
            buttonList[1].SetInteractive(false);

            // 売る・買うボタン
            buttonList[(int)ButtonType.shop_area_btnchange10].onUp.AddListener(() => {
                // The mode is flipped first, so ChangeSortContent reads the new mode from
                // ShopManager.
                ShopModeChange(shopView, shopSort);
                shopController.ChangeSortContent(ShopManager.Instance.shopMode);
            });

            // 交渉ボタン
            buttonList[(int)ButtonType.shop_area_btnchange20].onUp.AddListener(() => {
                // Carries out the purchase or the sale, depending on the mode that is current when
                // the button is released.
                ShopBuyOrSell(shopController, detailWindow, shopView, shopSort);
            });

            // テキストの取得
            Transform textObjectTrans = FindChild(gameObject, "Text");

            for (int i = 0; i < textObjectTrans.childCount; i++) {
                textmeshList.Add(FindChild(textObjectTrans.gameObject, TextMeshType.GetName(typeof(TextMeshType), i)).GetComponent<TextMeshProUGUI>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], TextMeshType.GetName(typeof(TextMeshType), i));
            }

            // Shows the guild's current money once the texts are bound.
            SetGuildPrice();
        }

        // ボタンチェンジ
        void SetupChangeButton() {
            // In Buy mode the toggle gets the sell sprite and the action button the buy sprite;
            // Sell mode swaps them. Any other mode leaves the sprites unchanged.
            if (ShopManager.Instance.shopMode == ShopMode.Buy) {
                // 買う
                buttonList[(int)ButtonType.shop_area_btnchange10].SetupComponent(directory + "btn_shop_sell10");
                buttonList[(int)ButtonType.shop_area_btnchange20].SetupComponent(directory + "btn_shop_buy");
                uiImageList[(int)UIImageType.shop_area_tabchange].ChangeSprite(directory + "shop_tab_buy");
            } else if (ShopManager.Instance.shopMode == ShopMode.Sell) {
                // 売る    
                buttonList[(int)ButtonType.shop_area_btnchange10].SetupComponent(directory + "btn_shop_buy10");
                buttonList[(int)ButtonType.shop_area_btnchange20].SetupComponent(directory + "btn_shop_sell");
                uiImageList[(int)UIImageType.shop_area_tabchange].ChangeSprite(directory + "shop_tab_sell");
            }
        }

        private void NormalButtonSelect(string buttonUigisStr) {
            string uigis = buttonUigisStr;
            // The button's enum name is the key for its sound record; if there is no record, the
            // hover stays silent.
            G_Uigis item = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigis);
            if (item == null) return;

            // The cursor sound is loaded with index 0 and then played with the same index 0.
            SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(item.snd_cursor, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        private void NormalButtonClick(string buttonUigisStr) {
            string uigis = buttonUigisStr;
            G_Uigis item = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigis);
            if (item == null) return;

            // Same as NormalButtonSelect, but it plays the record's click sound.
            SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(item.snd_click, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        // ショップモードの変更
        public void ShopModeChange(ShopScrollBar shopView, ShopSort shopSort) {
            // Font setting for the running total. Its two colors mark the mode being entered:
            // fontcolor_over for Sell and fontcolor for Buy.
            G_FontSetting item = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("shop_area_price_count");
            Color color = new Color();

            if (ShopManager.Instance.shopMode == ShopMode.Buy) {
                ColorUtility.TryParseHtmlString(item.fontcolor_over, out color);
                textmeshList[(int)TextMeshType.shop_area_price_count].color = color;
                // Switching from Buy to Sell: the sort panel's SetMincActive gets true here and
                // false when switching back to Buy.
                ShopManager.Instance.ChangeMode(shopView, ShopMode.Sell);
                shopSort.SetMincActive(shopView, true);
            } else if (ShopManager.Instance.shopMode == ShopMode.Sell) {
                ColorUtility.TryParseHtmlString(item.fontcolor, out color);
                textmeshList[(int)TextMeshType.shop_area_price_count].color = color;
                ShopManager.Instance.ChangeMode(shopView, ShopMode.Buy);
                shopSort.SetMincActive(shopView, false);
            }

            // Any total left over from the other mode is blanked, and the button sprites are
            // redone for the new mode.
            textmeshList[(int)TextMeshType.shop_area_price_count].text = string.Empty;
            SetupChangeButton();
        }

        // ショップ: 購入/売却
        public void ShopBuyOrSell(ShopController shopController,
                                   DetailWindowCommon detailWindow,
                                   ShopScrollBar shopView,
                                   ShopSort shopSort) {
            // The mode is not changed here, so the shop stays in Buy after a purchase. The sell
            // list in scrollView[1] is destroyed, and after ClickItemBuyButton it is rebuilt with
            // ChangeContent(ShopMode.Sell).
            if (ShopManager.Instance.shopMode == ShopMode.Buy) {
                foreach (var item in shopView.scrollView[1].GetItemList()) {
                    Destroy(item.gameObject);
                }
                // Clearing after the loop keeps references to destroyed objects out of the list
                // before ChangeContent refills it.
                shopView.scrollView[1].GetItemList().Clear();

                ItemListManager.Instance.ClickItemBuyButton();
                shopView.ChangeContent(ShopMode.Sell, detailWindow);
                shopController.ChangeSortContent(ShopMode.Sell);
                shopSort.SetMincActive(shopView, false);

                // チェックを外す
                foreach (var item in shopView.scrollView[0].GetItemList()) {
                    // Each buy entry's quantity returns to its initial value, and its selection
                    // marker and quantity control are hidden. No entry stays marked after the
                    // purchase.
                    item.GetComponent<ShopItemImage>().purchanse.SetInitValue();

                    if (item.GetComponent<ShopItemImage>().GetItem(ViewItemParts.PartsType.area_item_select).IsActive()) {
                        item.GetComponent<ShopItemImage>().GetItem(ViewItemParts.PartsType.area_item_select).SetActive(false);
                    }

                    if (item.GetComponent<ShopItemImage>().purchanse.IsActive()) {
                        item.GetComponent<ShopItemImage>().purchanse.SetActive(false);
                    }
                }

            } else if (ShopManager.Instance.shopMode == ShopMode.Sell) {
                // Entries destroyed by an earlier sale compare equal to null under Unity's object
                // equality and are dropped here. The cleanup loop at the end of this branch leaves
                // such entries in the list.
                shopView.scrollView[1].GetItemList().RemoveAll(x => x == null);
                foreach (var item in shopView.scrollView[1].GetItemList()) {
                    if (item.GetComponent<ShopItemImage>().GetItem(ViewItemParts.PartsType.area_item_select).IsActive()) {
                        item.GetComponent<ShopItemImage>().GetItem(ViewItemParts.PartsType.area_item_select).SetActive(false);
                    }
                }

                // The sell list is torn down only after its markers are cleared. Then
                // ClickItemSellButton runs and the list is rebuilt from scratch.
                foreach (var item in shopView.scrollView[1].GetItemList()) {
                    Destroy(item.gameObject);
                }
                shopView.scrollView[1].GetItemList().Clear();

                ItemListManager.Instance.ClickItemSellButton();
                shopView.ChangeContent(ShopMode.Sell, detailWindow);
                shopController.ChangeSortContent(ShopMode.Sell);
                shopSort.SetMincActive(shopView, true);

                // チェックを外したにアイテムが表示されるのでそれを消す
                for (int i = shopView.scrollMaxValue; i < shopView.scrollView[1].GetItemList().Count; i++) {
                    var item = shopView.scrollView[1].GetItemList()[i];
                    var itemImage = item.GetComponent<ShopItemImage>();
                    if (itemImage != null && itemImage.itemid == 0) {
                        Destroy(item.gameObject);
                    }
                }
            }

            // Both branches end by blanking the running total and reloading the guild's money.
            textmeshList[(int)TextMeshType.shop_area_price_count].text = string.Empty;
            SetGuildPrice();
        }

        /// <summary>
        /// Enables the action button only when something is planned. In Buy mode a full inventory
        /// comes first: with gildMaxItemValue 50 and 50 held items, the button is disabled and the
        /// plans are not checked. Otherwise the planBuyValue entries are summed, so plans of 2 and
        /// 1 give 3 and enable it; a sum of 0 disables it.
        /// </summary>
        public void SetButtonInteractive() {
            if (ShopManager.Instance.shopMode == ShopMode.Buy) {
                int itemValue = ItemListManager.Instance.s_holdItem.Count;
                int itemMax = GuildStatusManager.Instance.s_guildNowStatus.gildMaxItemValue;

                if (itemValue >= itemMax) {
                    buttonList[(int)ButtonType.shop_area_btnchange20].SetInteractive(false);
                    return;
                } else {
                    buttonList[(int)ButtonType.shop_area_btnchange20].SetInteractive(true);
                }

                int planBuyValue = 0;

                for (int i = 0; i < ItemListManager.Instance.t_planToBuy.Count; i++) {
                    planBuyValue += ItemListManager.Instance.t_planToBuy.ToList()[i].Value.planBuyValue;
                }

                if (planBuyValue > 0) {
                    buttonList[(int)ButtonType.shop_area_btnchange20].SetInteractive(true);
                } else {
                    buttonList[(int)ButtonType.shop_area_btnchange20].SetInteractive(false);
                }
            } else {
                // In Sell mode, the state set from the held count is always overwritten by the
                // planned-sale check below. Only the total of planSellValue decides the final
                // state.
                int itemValue = ItemListManager.Instance.s_holdItem.Count;

                if (itemValue <= 0) {
                    buttonList[(int)ButtonType.shop_area_btnchange20].SetInteractive(false);
                } else {
                    buttonList[(int)ButtonType.shop_area_btnchange20].SetInteractive(true);
                }

                int planSellValue = 0;

                for (int i = 0; i < ItemListManager.Instance.t_planToSell.Count; i++) {
                    planSellValue += ItemListManager.Instance.t_planToSell.ToList()[i].Value.planSellValue;
                }

                if (planSellValue > 0) {
                    buttonList[(int)ButtonType.shop_area_btnchange20].SetInteractive(true);
                } else {
                    buttonList[(int)ButtonType.shop_area_btnchange20].SetInteractive(false);
                }
            }
        }

        // 購入予定金額を変更する
        public void SetItemPrice() {
            // If there is no entry under this key, the total text is left as it is.
            if (!ItemListManager.Instance.t_totalMoney.ContainsKey("R_金")) {
                return;
            }

            var moneyValue = ItemListManager.Instance.t_totalMoney["R_金"].totalMoneyValue;
            // A zero total is shown as blank rather than "0".
            if (moneyValue != 0) {
                textmeshList[(int)TextMeshType.shop_area_price_count].text = moneyValue.ToString();
            } else {
                textmeshList[(int)TextMeshType.shop_area_price_count].text = string.Empty;
            }
        }

        // ギルドの金を取得する
        public void SetGuildPrice() {
            // ギルドにある金
            var guildMoney = GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue;
            // The "R_金" entry is read with an indexer, so it has to exist when Initialize or
            // ShopBuyOrSell calls this method.
            textmeshList[(int)TextMeshType.shop_area_money].text = guildMoney.ToString();
        }
    }
}

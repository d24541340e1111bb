/*
 * Runs the shop's category filter buttons and their highlight cursors, and rebuilds the visible
 * grid when a category is chosen. Initialize reads the images and buttons from child objects named
 * after its enums and wires each button to ItemRefine with its category index. ItemRefine moves
 * the highlight, gathers the current mode's registered items, gets the filtered list from
 * ContentItemManager and hands both lists to that mode's view. It then removes trailing empty
 * slots and pads the grid back to a full slot count. The misc category stays hidden unless
 * SetMincActive shows it.
 */
using System;
using System.Collections.Generic;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.Events;

namespace GuildMaster
{
    /// <summary>
    /// ソートするクラス
    /// </summary>
    public class ShopSort : UIBaseObjectController
    {
        /// <summary>
        /// Filter buttons in ButtonType order, indexed by the group id passed to ItemRefine.
        /// </summary>
        private List<ButtonController> buttonList = new List<ButtonController>();
        /// <summary>
        /// Images in UIImageType order: five backgrounds followed by five highlight cursors.
        /// </summary>
        private List<ImageController> uiList = new List<ImageController>();

        private readonly string directory = "common/";

        /// <summary>
        /// Member names are child object and database names, and each member's value is the group
        /// id sent to ContentItemManager's filters.
        /// </summary>
        private enum ButtonType
        {
            shop_btn_sort_all,
            shop_btn_sort_weapon,
            shop_btn_sort_armor,
            shop_btn_sort_acc,
            shop_btn_sort_misc,
        }

        /// <summary>
        /// The backgrounds and the cursors come in the same category order, so a button's cursor
        /// sits at the button's index plus all_on.
        /// </summary>
        private enum UIImageType
        {
            shop_bg_sort_all,
            shop_bg_sort_weapon,
            shop_bg_sort_armor,
            shop_bg_sort_acc,
            shop_bg_sort_misc,
            all_on,
            weapon_on,
            armor_on,
            acc_on,
            minc_on
        }

        private UIImageType nowRefineType = UIImageType.all_on;

        private List<ShopItemImage> differenceList = new List<ShopItemImage>();

        /// <summary>
        /// 外部スクリプト初期化時の初期化項目
        /// </summary>
        public void Initialize(ShopScrollBar shopScroll)
        {
            // The whole panel is placed at the shop_area_choice entry.
            double dispX = DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_choice").disp_x;
            double dispY = DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_choice").disp_y;
            this.SetPosition(dispX,dispY);

            var uiTrans = FindChild(this.gameObject, "Image");

            // Children are looked up by enum member name for each index below childCount, so the
            // Image child must hold only children named after UIImageType members.
            for (int i = 0; i < uiTrans.childCount; i++)
            {
                uiList.Add(this.FindChild(uiTrans.gameObject, ((UIImageType)i).ToString()).GetComponent<ImageController>());
                // Backgrounds are set up from the database; the cursors all share one cursor image
                // and start hidden.
                if (i <= (int)UIImageType.shop_bg_sort_misc)
                {
                    DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, Enum.GetName(typeof(UIImageType), i));
                }
                else
                {
                    ((UIBaseObjectController)uiList[i]).SetupComponent("common/icon_sel_cursor_s_on");
                    uiList[i].SetActive(false);
                }
            }

            // ソート種別リストの１つ目のオンボタンを表示する
            uiList[(int)UIImageType.all_on].SetPosition(uiList[(int)UIImageType.shop_bg_sort_all].GetPosition());
            // Each cursor is placed over its background, and only the all cursor starts visible,
            // marking the unfiltered view as the current one.
            uiList[(int)UIImageType.all_on].SetActive(true);
            uiList[(int)UIImageType.weapon_on].SetPosition(uiList[(int)UIImageType.shop_bg_sort_weapon].GetPosition());
            uiList[(int)UIImageType.armor_on].SetPosition(uiList[(int)UIImageType.shop_bg_sort_armor].GetPosition());
            uiList[(int)UIImageType.acc_on].SetPosition(uiList[(int)UIImageType.shop_bg_sort_acc].GetPosition());
            uiList[(int)UIImageType.minc_on].SetPosition(uiList[(int)UIImageType.shop_bg_sort_misc].GetPosition());

            var btnTrans = FindChild(this.gameObject, "Button");

            for (int i = 0; i < btnTrans.childCount; i++)
            {
                buttonList.Add(this.FindChild(btnTrans.gameObject, ((ButtonType)i).ToString()).GetComponent<ButtonController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, Enum.GetName(typeof(ButtonType), i));
                string enterSe = Enum.GetName(typeof(ButtonType), i);
                // Each button plays its own entry's cursor and click sounds; enterSe and upSe are
                // per-iteration locals captured by the listeners.
                buttonList[i].onEnter.AddListener(() => { NormalButtonSelect(enterSe); });
                string upSe = Enum.GetName(typeof(ButtonType), i);
                buttonList[i].onUp.AddListener(() => { NormalButtonClick(upSe); });
            }

            //各ボタン
            buttonList[(int)ButtonType.shop_btn_sort_all].onUp.AddListener(
                () =>
                {
                    // Each button's second onUp listener filters by its own group id, from 0 for
                    // all up to 4 for misc.
                    ItemRefine(shopScroll, (int)ButtonType.shop_btn_sort_all);
                });
            buttonList[(int)ButtonType.shop_btn_sort_weapon].onUp.AddListener(
                () =>
                {
                    this.ItemRefine(shopScroll, (int)ButtonType.shop_btn_sort_weapon);
				});
            buttonList[(int)ButtonType.shop_btn_sort_armor].onUp.AddListener(
                () =>
                {
                    this.ItemRefine(shopScroll, (int)ButtonType.shop_btn_sort_armor);
                });
            buttonList[(int)ButtonType.shop_btn_sort_acc].onUp.AddListener(
                () =>
                {
                    this.ItemRefine(shopScroll, (int)ButtonType.shop_btn_sort_acc);
                });
            buttonList[(int)ButtonType.shop_btn_sort_misc].onUp.AddListener(
                () =>
                {
                    this.ItemRefine(shopScroll, (int)ButtonType.shop_btn_sort_misc);
                });

            //雑貨ボタンは使用しない
            this.uiList[(int)UIImageType.shop_bg_sort_misc].SetActive(false);
            // Misc starts hidden; SetMincActive can show it.
            this.buttonList[(int)ButtonType.shop_btn_sort_misc].SetActive(false);
        }

        /// <summary>
        /// Sets up the entry's cursor sound in system sound slot 0 and plays it; a key with no
        /// database entry plays nothing.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string str = buttonUigisStr;
            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(str);
            if (uigis == null)
            {
                return;
            }
            AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_cursor, 0);
            AudioManager.Instance.PlaySysSE(0);
            return;
        }

        private void NormalButtonClick(string buttonUigisStr)
        {
            string str = buttonUigisStr;
            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(str);
            if (uigis == null)
            {
                return;
            }
            AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_click, 0);
            AudioManager.Instance.PlaySysSE(0);
            return;
        }

        /// <summary>
        /// 雑貨のソートボタンの表示を切り替えます(デバッグ用)
        /// </summary>
        public void SetMincActive(ShopScrollBar shopScroll, bool flag)
        {
            this.uiList[(int)UIImageType.shop_bg_sort_misc].SetActive(flag);
            this.buttonList[(int)ButtonType.shop_btn_sort_misc].SetActive(flag);
			// All cursors are hidden first so that ItemRefine's already-selected check cannot
			// block the reset to all that follows.
			for (int i = (int)UIImageType.all_on; i < this.uiList.Count; i++)
            {
                if (this.uiList[i].IsActive())
                {
                    this.uiList[i].SetActive(false);
                }
            }
            this.ItemRefine(shopScroll, (int)ButtonType.shop_btn_sort_all);
        }

        /// <summary>
        /// 商品のソートを行う
        /// </summary>
        private void ItemRefine(ShopScrollBar shopScroll, int groupId)
        {
            List<UIBaseObjectController> defaultItemList = new List<UIBaseObjectController>(); // ソート前のアイテムリスト
            List<UIBaseObjectController> refinedItemList = new List<UIBaseObjectController>();
            List<ShopItemImage> refineItemList = new List<ShopItemImage>();
            // A group id from 0 to 4 maps to cursor index 5 to 9; for example, the armor button
            // (group 2) uses armor_on at 7.
            int groupOnIndex = groupId + (int)UIImageType.all_on;
            // Choosing the category that is already shown returns before anything changes.
            if (this.uiList[groupOnIndex].IsActive()) return;

            for (int i = (int)UIImageType.all_on; i < this.uiList.Count; i++)
            {
                if (groupOnIndex != i)
                {
                    this.uiList[i].SetActive(false);
                }
            }
            this.uiList[groupOnIndex].SetActive(true);

            // Collects the non-null items that ContentItemManager holds for the current mode, then
            // takes the filtered list for this group from it.
            if (ShopManager.Instance.shopMode == ShopMode.Buy)
            {
                foreach (var item in ContentItemManager.Instance.ShopBuyItemContent)
                {
                    if (item == null) continue;
                    defaultItemList.Add(item);
                }
                refineItemList = ContentItemManager.Instance.BuyItemRefine(groupId);
            }
            else
            {
                foreach (var item in ContentItemManager.Instance.ShopSellItemContent)
                {
                    if (item == null) continue;
                    defaultItemList.Add(item);
                }
                refineItemList = ContentItemManager.Instance.SellItemRefine(groupId);
            }

            // Null entries are dropped from the filtered list too, so both counts used below
            // include only existing items.
            foreach (var item in refineItemList)
            {
                if (item == null) continue;
                refinedItemList.Add(item);
            }

            var gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_itemlist_view");
            int initialValue = gUigis.initial_value;
            int maxValue = gUigis.max_value;
            int contentNum = initialValue * maxValue;
 
            Vector2 BtnSize = new Vector2(64, 64);
            Vector2 contentSize = new Vector2((float)gUigis.areawidth, (float)gUigis.areaheight);
            // The view for the current mode, indexed by (int)shopMode, receives the base slot
            // count, the registered items and the filtered ones.
            shopScroll.scrollView[(int)ShopManager.Instance.shopMode].ItemRefine(contentNum, defaultItemList, refinedItemList); // メモリリーク対策 差分のみを削除する

            // The same entry is read again, so these values match the earlier ones and contentNum
            // is again the base slot count.
            gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_itemlist_view");
            initialValue = gUigis.initial_value;
            maxValue = gUigis.max_value;
            contentNum = initialValue * maxValue;
            // The number of items the filter keeps: refinedItemList holds the ones it hides, so 12
            // registered with 8 hidden gives 4. Padding counts up from this value.
            int needContentNum = defaultItemList.Count - refinedItemList.Count;

            // Both branches run the same removal and padding steps; the group id matters only for
            // the filtering above.
            if (groupId == (int)ButtonType.shop_btn_sort_all)
            {
                var items = shopScroll.scrollView[(int)ShopManager.Instance.shopMode].GetItemList();
                // Indexes below the count of registered items are kept. A later entry that is a
                // ShopItemImage with id 0 is destroyed and removed from the list, so the index
                // stays where it is and the next entry moves into it.
                for (int i = 0; i < items.Count;)
                {
                    if (i < defaultItemList.Count)
                    {
                        i++;
                    }
                    else
                    {
                        var item = shopScroll.scrollView[(int)ShopManager.Instance.shopMode].GetItemList()[i].GetComponent<ShopItemImage>();
                        if (item != null && item.id == 0)
                        {
                            GameObject.Destroy(shopScroll.scrollView[(int)ShopManager.Instance.shopMode].GetItemList()[i].gameObject);
                            shopScroll.scrollView[(int)ShopManager.Instance.shopMode].GetItemList().RemoveAt(i);
                        }
                    }
                }
                // Adds empty slots until the counter reaches contentNum, growing in steps of
                // initial_value when the counter already exceeds it. With 20 slots and 8 kept,
                // 12 empty slots are added. initial_value must be positive.
                while (true)
                {
                    // With initial_value 5, max_value 4 and 23 kept items, max_value rises to 5,
                    // contentNum becomes 25 and two empty slots are added.
                    contentNum = initialValue * maxValue;
                    if (needContentNum > contentNum)
                    {
                        maxValue++;
                        continue;
                    }
                    // Padding slots get a null entry and an empty icon name, have no listeners and
                    // are not registered with ContentItemManager, so later filters count only real
                    // items.
                    var item = UIManager.Create<ShopItemImage>(shopScroll.scrollView[(int)ShopManager.Instance.shopMode].GetContent().gameObject, "ShopItemImage");
                    if (ShopManager.Instance.shopMode == ShopMode.Buy)
                    {
                        ItemList.S_AddShopList s_Addshoplist = null;
                        item.SetBuyItem(s_Addshoplist, string.Empty);
                    }
                    else
                    {
                        ItemList.S_HoldItem s_HoldItem = null;
                        item.SetSellItem(s_HoldItem, string.Empty);
                    }
                    shopScroll.scrollView[(int)ShopManager.Instance.shopMode].AddItem(item, contentSize, BtnSize);
                    needContentNum++;
					if (needContentNum == contentNum) break;
                }
            }
            else
            {

                // The same removal of trailing empty slots as in the all branch.
                var items = shopScroll.scrollView[(int)ShopManager.Instance.shopMode].GetItemList();
                for (int i = 0; i < items.Count;)
                {
                    if (i < defaultItemList.Count)
                    {
                        i++;
                    }
                    else
                    {
                        var item = shopScroll.scrollView[(int)ShopManager.Instance.shopMode].GetItemList()[i].GetComponent<ShopItemImage>();
                        if (item != null && item.id == 0)
                        {
                            GameObject.Destroy(shopScroll.scrollView[(int)ShopManager.Instance.shopMode].GetItemList()[i].gameObject);
                            shopScroll.scrollView[(int)ShopManager.Instance.shopMode].GetItemList().RemoveAt(i);
                        }
                    }
                }
                // Same padding as in the "all" branch, counting up from the number of kept
                // items.
                while (true)
                {
                    contentNum = initialValue * maxValue;
                    if (needContentNum > contentNum)
                    {
                        maxValue++;
                        continue;
                    }
                    var item = UIManager.Create<ShopItemImage>(shopScroll.scrollView[(int)ShopManager.Instance.shopMode].GetContent().gameObject, "ShopItemImage");

                    if (ShopManager.Instance.shopMode == ShopMode.Buy)
                    {
                        ItemList.S_AddShopList s_Addshoplist = null;
                        item.SetBuyItem(s_Addshoplist, string.Empty);
                    }
                    else
                    {
                        ItemList.S_HoldItem s_HoldItem = null;
                        item.SetSellItem(s_HoldItem, string.Empty);
                    }
                    shopScroll.scrollView[(int)ShopManager.Instance.shopMode].AddItem(item, contentSize, BtnSize);
                    needContentNum++;
                    if (needContentNum == contentNum) break;
                }
            }
        }
    }
}

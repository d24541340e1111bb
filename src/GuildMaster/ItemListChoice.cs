/*
 * Controls the item list's category sort buttons and their highlight cursors, and rebuilds the
 * scroll view for the selected category. Initialize pairs each background image with a highlight,
 * attaches sounds and filter handlers to the buttons, then applies the group id saved in
 * GuildStatusManager. ItemRefine saves the group, moves the highlight, and passes all items and
 * the filtered items to the scroll view. It then adds blank cells or removes cells at the end so
 * the list size matches a computed slot count.
 */
using CaltaDex;
using CaltaDex.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GuildMaster
{
    public class ItemListChoice : UIBaseObjectController
    {
        //ボタン名
        private enum ButtonType
        {
            /// <summary>
            /// The member order matches the child order under "Button", because buttons are found
            /// and indexed by ordinal.
            /// </summary>
            itemlist_btn_sort_all,
            itemlist_btn_sort_weapon,
            itemlist_btn_sort_armor,
            itemlist_btn_sort_acc,
            itemlist_btn_sort_misc,
        }

        //Image名
        private enum UIImageType
        {
            /// <summary>
            /// The first five members are backgrounds and the last five are highlights in the same
            /// order, so a category's highlight is at its background index plus 5. ItemRefine
            /// relies on this.
            /// </summary>
            itemlist_bg_sort_all,
            itemlist_bg_sort_weapon,
            itemlist_bg_sort_armor,
            itemlist_bg_sort_acc,
            itemlist_bg_sort_misc,
            all_on,
            weapon_on,
            armor_on,
            acc_on,
            misc_on
        }

        List<ButtonController> buttonList = new List<ButtonController>();
        List<ImageController> uiList = new List<ImageController>();

        /// <summary>
        /// Directory prefix used to look up the backgrounds and buttons in the database.
        /// </summary>
        readonly string directory = "common/";

        public void Initialize(ItemListScrollBar itemlistScroll)
        {
            // Imageを取る
            Transform composObject = FindChild(this.gameObject, "Image");
            for (int i = 0; i < composObject.childCount; i++)
            {
                // Each child under "Image" is found by the enum name at its index, so the child
                // count must not exceed the ten members.
                uiList.Add(FindChild(composObject.gameObject, Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
                // DBからスプライト画像を読み込む
                if (i <= 4)
                {
                    DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, Enum.GetName(typeof(UIImageType), i));
                }
                else// Imageも取ってセットするけどアクティブはオフ
                {
                    // Indexes 5 and up are highlights. They all share one cursor sprite and start
                    // hidden.
                    uiList[i].SetupComponent("common/icon_sel_cursor_s_on");
                    uiList[i].SetActive(false);
                }
            }

            // Each highlight is placed over its background. all_on is the only one switched on at
            // the start.
            uiList[(int)UIImageType.all_on].SetPosition(uiList[(int)UIImageType.itemlist_bg_sort_all].GetPosition());
            uiList[(int)UIImageType.all_on].SetActive(true);
            uiList[(int)UIImageType.weapon_on].SetPosition(uiList[(int)UIImageType.itemlist_bg_sort_weapon].GetPosition());
            uiList[(int)UIImageType.armor_on].SetPosition(uiList[(int)UIImageType.itemlist_bg_sort_armor].GetPosition());
            uiList[(int)UIImageType.acc_on].SetPosition(uiList[(int)UIImageType.itemlist_bg_sort_acc].GetPosition());
            uiList[(int)UIImageType.misc_on].SetPosition(uiList[(int)UIImageType.itemlist_bg_sort_misc].GetPosition());

            //Buttonを取る
            Transform compoObject = FindChild(this.gameObject, "Button");

            for (int i = 0; i < compoObject.childCount; i++)
            {
                // Each button gets database setup and its cursor and click sounds first. The
                // filter handlers added below run after the click sound.
                buttonList.Add(FindChild(compoObject.gameObject, Enum.GetName(typeof(ButtonType), i)).GetComponent<ButtonController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, Enum.GetName(typeof(ButtonType), i));
                string enterSe = Enum.GetName(typeof(ButtonType), i);
                buttonList[i].onEnter.AddListener(() => NormalButtonSelect(enterSe));

                string upSe = Enum.GetName(typeof(ButtonType), i);
                buttonList[i].onUp.AddListener(() => NormalButtonClick(upSe));
            }

            // 絞り込み処理を登録
            buttonList[(int)ButtonType.itemlist_btn_sort_all].onUp.AddListener
                (
                    () =>
                    {
                        // Each sort button passes its ItemRefineType value as the group id.
                        // ItemRefine adds 5 to this value to find the highlight, so the values
                        // follow the button order from 0.
                        ItemRefine(itemlistScroll, (int)ItemRefineType.ITEMREFINE_TYPE_ALL);
                    }
                );
            // 絞り込み処理を登録
            buttonList[(int)ButtonType.itemlist_btn_sort_weapon].onUp.AddListener
                (
                    () =>
                    {
                        ItemRefine(itemlistScroll, (int)ItemRefineType.ITEMREFINE_TYPE_WEAPON);
                    }
                );
            // 絞り込み処理を登録
            buttonList[(int)ButtonType.itemlist_btn_sort_armor].onUp.AddListener
            (
                () =>
                {
                    ItemRefine(itemlistScroll, (int)ItemRefineType.ITEMREFINE_TYPE_ARMOR);
                }
            );
            // 絞り込み処理を登録
            buttonList[(int)ButtonType.itemlist_btn_sort_acc].onUp.AddListener
            (
                () =>
                {
                    ItemRefine(itemlistScroll, (int)ItemRefineType.ITEMREFINE_TYPE_ACCESSORY);
                }
            );
            // 絞り込み処理を登録
            buttonList[(int)ButtonType.itemlist_btn_sort_misc].onUp.AddListener
            (
                () =>
                {
                    ItemRefine(itemlistScroll, (int)ItemRefineType.ITEMREFINE_TYPE_MISC);
                }
            );

            // Places the whole sort control using the coordinates stored under
            // "itemlist_area_choice".
            FindChild(this.gameObject, string.Empty).GetComponent<UIBaseObjectController>().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_area_choice").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_area_choice").disp_y);

            // Because all_on is already on, a saved group whose highlight is all_on makes
            // ItemRefine return early and leaves the list as it is.
            var savedGroupId = GuildStatusManager.Instance.s_sortItem[0].selectIdValue;
            ItemRefine(itemlistScroll, savedGroupId);
        }

        /// <summary>
        /// Looks up the button's database entry by its name and plays its cursor sound. If there is
        /// no entry, nothing plays.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            var directory = buttonUigisStr;
            var gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(directory);
            if (gUigis == null) return;
            SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(gUigis.snd_cursor, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE();
        }

        /// <summary>
        /// Does the same as NormalButtonSelect, but plays the entry's click sound.
        /// </summary>
        private void NormalButtonClick(string buttonUigisStr)
        {
            var directory = buttonUigisStr;
            var gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(directory);
            if (gUigis == null) return;
            SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(gUigis.snd_click, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE();
        }

        private void ItemRefine(ItemListScrollBar itemlistScroll, int groupId)
        {
            var contentItems = new List<UIBaseObjectController>();
            var prefabItems = new List<UIBaseObjectController>();

            // The group is saved before the early-return check, so it is stored even when nothing
            // is redrawn.
            GuildStatusManager.Instance.s_sortItem[0].selectIdValue = groupId;

            // Pressing the category that is already highlighted does nothing. For example, group 2
            // uses uiList[7], armor_on.
            var ui = groupId + 5;
            if (uiList[ui].IsActive())
            {
                // 同じGroupID：処理終了
                return;
            }

            // Starts at 10 / 2 = 5, the first highlight, and hides every highlight except the
            // chosen one.
            for (int i = Enum.GetValues(typeof(UIImageType)).Length / 2; i < uiList.Count; i++)
            {
                if (ui != i)
                {
                    uiList[i].SetActive(false);
                }
            }

            uiList[ui].SetActive(true);

            // The full item list, and the filtered list below, are passed to the scroll view
            // together.
            foreach (ItemIcon item in ContentItemManager.Instance.ItemListContent)
            {
                prefabItems.Add(item);
            }

            var insertItem = new List<ItemIcon>();
            insertItem = ContentItemManager.Instance.EquipItemRefine(groupId);
            foreach (var item in insertItem)
            {
                contentItems.Add(item);
            }

            string setType = "itemlist_area_list_view";       
            Vector2 cellSize = new Vector2(64, 64);
            // Cells are 64 by 64. The area size and slot count come from the
            // "itemlist_area_list_view" entry.
            Vector2 cellArea = new Vector2(DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_area_list_view").areawidth, DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_area_list_view").areaheight);
            // 画面に映る必要な要素数
            int itemRefhavingItemBoxeshvinghreNum = (DataBaseHolder_GuildMaster.Instance.GetGUigis(setType).initial_value) * (DataBaseHolder_GuildMaster.Instance.GetGUigis(setType).max_value);

            ItemListManager itemListMgr = ItemListManager.Instance;

            // 初期値 * 最大値では足りないとき（今後のバージョンアップでアイテムが増えた時の対応）
            if (itemListMgr.s_holdItem.Count > itemRefhavingItemBoxeshvinghreNum)
            { 
                // Raises max_value one row at a time until the slots hold every held item. For
                // example, initial_value 5 and max_value 4 give 20 slots, and 23 items raise
                // max_value to 5, giving 25 slots.
                int init   = DataBaseHolder_GuildMaster.Instance.GetGUigis(setType).initial_value;
                int maxVal = DataBaseHolder_GuildMaster.Instance.GetGUigis(setType).max_value;

                while (itemListMgr.s_holdItem.Count > itemRefhavingItemBoxeshvinghreNum)
                {
                    maxVal++;
                    itemRefhavingItemBoxeshvinghreNum = init * maxVal;
                }
            }

            itemlistScroll.itemlistScrollView.ItemRefine(itemRefhavingItemBoxeshvinghreNum, prefabItems, contentItems);

            // getItemNum always equals contentItems.Count. For example, 30 items with 12 filtered
            // gives noneItemNum 18 and getItemNum 12.
            var noneItemNum = prefabItems.Count - contentItems.Count;
            var getItemNum = prefabItems.Count - noneItemNum;
            // 足りない時にはプレハブを足す
            if ((itemlistScroll.itemlistScrollView.GetItemList().Count - getItemNum) < itemRefhavingItemBoxeshvinghreNum)
            {
                // Blank cells are added until the list holds the slot count plus the filtered
                // count. For example, 25 slots and 12 filtered items give 37 entries.
                while ((itemlistScroll.itemlistScrollView.GetItemList().Count - getItemNum) < itemRefhavingItemBoxeshvinghreNum)
                {
                    // A blank cell comes from Set(null, ""), so its id is 0 and its icon image is
                    // empty.
                    ItemIcon content = UIManager.Create<ItemIcon>(itemlistScroll.itemlistScrollView.GetContent().gameObject, "bg", string.Empty, false);
                    ItemList.S_HoldItem item = null;
                    content.Set(item, string.Empty);
                    itemlistScroll.itemlistScrollView.AddItem(content, cellArea, cellSize);
                }
            }
            else
            { // 余った時プレハブを削除

                // When the list is too long, cells are removed from the end. Each one is destroyed
                // and then taken out of the list until the size is the slot count plus the
                // filtered count. If the size already matches, nothing is removed.
                var index = itemlistScroll.itemlistScrollView.GetItemList().Count;


                while ((itemlistScroll.itemlistScrollView.GetItemList().Count - getItemNum) > itemRefhavingItemBoxeshvinghreNum)
                {
                    Destroy(itemlistScroll.itemlistScrollView.GetItemList()[index - 1].gameObject);
                    itemlistScroll.itemlistScrollView.GetItemList().RemoveAt(index - 1);
                    index--;
                }
            }
        }
    }
}

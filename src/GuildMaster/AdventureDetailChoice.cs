/*
 * Builds the equipment filter bar of four sort buttons (all, weapon, armor, accessory) that sits
 * over an item scroll view, and applies the chosen filter to that view. Initialize finds the
 * images and buttons by child name and wires their sound and filter listeners. It then reapplies
 * the filter last saved in GuildStatusManager. Both the buttons and that restore step go through
 * ItemRefine, which records the group id, moves the highlight cursor, asks ContentItemManager for
 * the matching items, and pads or trims the scroll view to match a grid size read from the
 * database. uiList and buttonList are filled only by Initialize, so it must run before ItemRefine.
 */
using System.Collections.Generic;
using TMPro;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GuildMaster
{
    public class AdventureDetailChoice : UIBaseObjectController
    {
        /// <summary>
        /// Indexed by UIImageType value. Each entry is the child named after that enum member,
        /// whatever its place among the Image children.
        /// </summary>
        private List<ImageController> uiList = new List<ImageController>();

        /// <summary>
        /// Indexed by ButtonType value and filled the same way from the Button children.
        /// </summary>
        private List<ButtonController> buttonList = new List<ButtonController>();


        /// <summary>
        /// Order matters here. The four backgrounds come first and their highlight cursors follow
        /// in the same order, because ItemRefine finds a cursor by adding 4 to the group id.
        /// </summary>
        private enum UIImageType
        {
            adv02_bg_sort_all, // 0
            adv02_bg_sort_weapon, // 1
            adv02_bg_sort_armor, // 2
            adv02_bg_sort_acc, // 3
            all_on,
            weapon_on,
            armor_on,
            acc_on,
           

        }
        /// <summary>
        /// Each member name is both the child object name and the database key used for layout and
        /// sounds.
        /// </summary>
        private enum ButtonType
        {
            adv02_btn_sort_all,
            adv02_btn_sort_weapon,
            adv02_btn_sort_armor,
            adv02_btn_sort_acc,

        }

        /// <summary>
        /// Group id most recently applied by ItemRefine. The same value is also written to the
        /// saved sort state.
        /// </summary>
        public int nowRefineGroupId { get; private set; }

        /// <summary>
        /// Folder prefix passed to the database-driven setup of the background images and the
        /// buttons.
        /// </summary>
        private readonly string directory = "common/";
        public void Initialize(ItemScrollView scrollView)
        {
            // Places the whole bar at the coordinates stored under adv02_area_choice.
            SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_area_choice").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_area_choice").disp_y);

            var ui = FindChild(gameObject, "Image");
            // The child count decides how many enum names are looked up. With eight children,
            // every UIImageType member gets its entry.
            for (int i = 0; i < ui.childCount; i++)
            {
                uiList.Add(FindChild(ui.gameObject, ((UIImageType)i).ToString()).GetComponent<ImageController>());
                // Indices 0 to 3 are the backgrounds set up from the database. Index 4 and up are
                // cursors that share one sprite and start hidden.
                if (i <= 3)
                {
                    DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, ((UIImageType)i).ToString());
                }
                else
                {
                    uiList[i].SetupComponent("common/icon_sel_cursor_s_on");
                    uiList[i].SetActive(false);
                }
            }
            // 初期位置
            uiList[(int)UIImageType.all_on].SetPosition(uiList[(int)UIImageType.adv02_bg_sort_all].GetPosition());
            // The all cursor is shown here, but the ItemRefine call at the end of Initialize keeps
            // or hides it according to the saved filter.
            uiList[(int)UIImageType.all_on].SetActive(true);
            // Each cursor is placed over its own background, so moving the highlight later only
            // means showing one cursor and hiding the others.
            uiList[(int)UIImageType.weapon_on].SetPosition(uiList[(int)UIImageType.adv02_bg_sort_weapon].GetPosition());
            uiList[(int)UIImageType.armor_on].SetPosition(uiList[(int)UIImageType.adv02_bg_sort_armor].GetPosition());
            uiList[(int)UIImageType.acc_on].SetPosition(uiList[(int)UIImageType.adv02_bg_sort_acc].GetPosition());

            var button = FindChild(gameObject, "Button");
            for (int i = 0; i < button.childCount; i++)
            {
                buttonList.Add(FindChild(button.gameObject, ((ButtonType)i).ToString()).GetComponent<ButtonController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, ((ButtonType)i).ToString());
                // The name is copied into a variable declared inside the loop so each lambda keeps
                // its own button name. Capturing i instead would give every lambda the value i has
                // after the loop ends.
                var enterSe = ((ButtonType)i).ToString();
                UnityAction enter = () =>
                {
                    NormalButtonSelect(enterSe);
                };
                buttonList[i].onEnter.AddListener(enter);
                var upSe = ((ButtonType)i).ToString();
                UnityAction up = () =>
                {
                    NormalButtonClick(upSe);
                };
                buttonList[i].onUp.AddListener(up);
            }

            // Each filter button's onUp gets this second listener after the sound listener. A
            // UnityEvent calls listeners in the order they were added, so the click sound plays
            // before the refresh.
            UnityAction refine_0 = () =>
            {
                // A visible cursor means this filter is already applied, so clicking it again only
                // plays the sound.
                if (!uiList[(int)UIImageType.all_on].IsActive())
                {
                    ItemRefine(scrollView, (int)RefineGroupConfig.ButtonImageType.all);
                }
            };
            buttonList[(int)ButtonType.adv02_btn_sort_all].onUp.AddListener(refine_0);

            UnityAction refine_1 = () =>
            {
                if (!uiList[(int)UIImageType.weapon_on].IsActive())
                {
                    ItemRefine(scrollView, (int)RefineGroupConfig.ButtonImageType.weapon);
                }
            };
            buttonList[(int)ButtonType.adv02_btn_sort_weapon].onUp.AddListener(refine_1);

            UnityAction refine_2 = () =>
            {
                if (!uiList[(int)UIImageType.armor_on].IsActive())
                {
                    ItemRefine(scrollView, (int)RefineGroupConfig.ButtonImageType.armor);
                }
            };
            buttonList[(int)ButtonType.adv02_btn_sort_armor].onUp.AddListener(refine_2);

            UnityAction refine_3 = () =>
            {
                if (!uiList[(int)UIImageType.acc_on].IsActive())
                {
                    ItemRefine(scrollView, (int)RefineGroupConfig.ButtonImageType.acc);
                }
            };
            buttonList[(int)ButtonType.adv02_btn_sort_acc].onUp.AddListener(refine_3);

            // Restores the filter saved under the side quest order sort key. ItemRefine writes the
            // same slot, so the last choice is reapplied whenever Initialize runs.
            int id = GuildStatusManager.Instance.s_sortItem[(int)OtherStatusSaveKey.ButtonType.s_sideQuestOrderSortKey].selectIdValue;
            ItemRefine(scrollView, id);
        }

        /// <summary>
        /// 通常ボタンセレクト
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string str = buttonUigisStr;
            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(str);
            // An unknown key skips the sound without error.
            if (uigis == null)
            {
                return;
            }

            // SE再生
            AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_cursor, (int)AudioManager.SysSEType.Domestic);
            // The sound is loaded into the Domestic channel before playing, so the channel plays
            // this button's cursor sound and not whichever was loaded last.
            AudioManager.Instance.PlaySysSE((int)AudioManager.SysSEType.Domestic);
        }

        /// <summary>
        /// 通常ボタンクリック
        /// </summary>
        private void NormalButtonClick(string buttonUigisStr)
        {
            string str = buttonUigisStr;
            // Works like NormalButtonSelect but uses the click sound.
            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(str);
            if (uigis == null)
            {
                return;
            }

            // SE再生
            AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_click, (int)AudioManager.SysSEType.Domestic);
            AudioManager.Instance.PlaySysSE((int)AudioManager.SysSEType.Domestic);
        }

        public void ItemRefine(ItemScrollView scrollView, int groupId)
        {
            var ContentListNot = new List<UIBaseObjectController>();
            var ContentListReal = new List<UIBaseObjectController>();

            nowRefineGroupId = groupId;
            GuildStatusManager.Instance.s_sortItem[(int)OtherStatusSaveKey.ButtonType.s_sideQuestOrderSortKey].selectIdValue = groupId;
            // Cursor images sit four places after their backgrounds, so group 0 maps to index 4
            // (all_on) and group 3 to index 7 (acc_on). A group id outside 0 to 3 falls outside
            // uiList.
            int img_groupId = groupId + 4;

            // Hides every cursor except the chosen one and then shows that one, leaving a single
            // highlight.
            for (int i = 4; i < uiList.Count; i++)
            {
                if (img_groupId != i)
                {
                    uiList[i].SetActive(false);
                }
            }
            uiList[img_groupId].SetActive(true);


            // ContentListNot holds every non-null item from the full content list. ContentListReal
            // holds only the non-null items returned for this group.
            foreach (var item in ContentItemManager.Instance.ItemListContent)
            {
                if (item != null)
                {
                    ContentListNot.Add(item);
                }
            }

            var equipList = new List<ItemIcon>();
            equipList = ContentItemManager.Instance.EquipItemRefine(groupId);

            foreach (var item in equipList)
            {
                if (item != null)
                {
                    ContentListReal.Add(item);
                }
            }

            string dbSetKey = "adv02_area_item_view";
            Vector2 pivot = new Vector2(64, 64);
            Vector2 size = new Vector2(DataBaseHolder_GuildMaster.Instance.GetGUigis(dbSetKey).areawidth, DataBaseHolder_GuildMaster.Instance.GetGUigis(dbSetKey).areaheight);

            // The grid size is initial_value times max_value from the item view entry.
            int GrideValue = DataBaseHolder_GuildMaster.Instance.GetGUigis(dbSetKey).initial_value * DataBaseHolder_GuildMaster.Instance.GetGUigis(dbSetKey).max_value;

            ItemListManager listManager = ItemListManager.Instance;
            // When the owned equipment count exceeds the grid, max grows one step at a time until
            // the grid fits. For example, with initial_value 5, max_value 4 and 23 items, the grid
            // grows from 20 to 25.
            if (listManager.t_equipItem.Count > GrideValue)
            {
                int init = DataBaseHolder_GuildMaster.Instance.GetGUigis(dbSetKey).initial_value;
                int max = DataBaseHolder_GuildMaster.Instance.GetGUigis(dbSetKey).max_value;
                while (listManager.t_equipItem.Count > GrideValue)
                {
                    max++;
                    GrideValue = init * max;
                }
            }

            // The scroll view refreshes its contents from both lists using the grid size.
            scrollView.GetScrollView().ItemRefine(GrideValue, ContentListNot, ContentListReal);

            // nokoriValue is the difference between the two lists, so fifthValue works out to
            // ContentListReal.Count. With 30 and 12, nokoriValue is 18 and fifthValue is 12.
            int nokoriValue = ContentListNot.Count - ContentListReal.Count;

            int fifthValue = ContentListNot.Count - nokoriValue;

            // The cells beyond the filtered items are compared with the grid size. Too few are
            // padded with blank icons, and too many are trimmed from the end. For example, with a
            // grid of 20, 12 filtered items and 25 cells, the extra count is 13, so seven blanks
            // are added until the list holds 32.
            if (scrollView.GetScrollView().GetItemList().Count - fifthValue < GrideValue)
            {
                while (scrollView.GetScrollView().GetItemList().Count - fifthValue < GrideValue)
                {
                    // A blank cell is an ItemIcon with no held item and an empty name. It is sized
                    // from the item view area with a fixed pivot of 64 by 64.
                    var temp = UIManager.Create<ItemIcon>(scrollView.GetScrollView().GetContent().gameObject, "bg");
                    ItemList.S_HoldItem item = null;
                    temp.Set(item, string.Empty);
                    scrollView.GetScrollView().AddItem(temp, size, pivot);

                }
            }
            else
            {
                // Removal starts from the last cell and destroys its GameObject before dropping it
                // from the list, so the object and its list entry go together.
                int itemIndex = scrollView.GetScrollView().GetItemList().Count;
                while (scrollView.GetScrollView().GetItemList().Count - fifthValue > GrideValue)
                {
                    //末尾の要素から削除する
                    UnityEngine.GameObject.Destroy(scrollView.GetScrollView().GetItemList()[itemIndex - 1].gameObject);
                    scrollView.GetScrollView().GetItemList().RemoveAt(itemIndex - 1);
                    itemIndex = itemIndex - 1;
                }
            }
        }

    }

}

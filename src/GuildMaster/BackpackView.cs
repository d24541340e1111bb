/*
 * Builds and holds the scrollable grid of backpack slots. Initialize positions the view from its
 * database record and creates initial_value × max_value slots, filling the first ones with the
 * icons of BattleSettingManager's backpack entries and leaving the rest blank. After
 * BackpackController removes discarded slots from the list returned by GetItemList,
 * SetDisposeEvent appends blank slots to restore the grid size. Only filled slots get hover and
 * click sounds.
 */
using CaltaDex;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

#region BackpackView
namespace GuildMaster
{
    public class BackpackView : UIBaseObjectController
    {
        /// <summary>
        /// New slots are parented to content, which sits under viewport.
        /// </summary>
        private UIBaseObjectController viewport;
        private UIBaseObjectController content;

        /// <summary>
        /// Shared with BackpackController, which removes destroyed slots from it directly; filled
        /// slots come first, in backpack-list order.
        /// </summary>
        private List<BackpackItemImage> itemList = new List<BackpackItemImage>();

        public void Initialize(string area_list_view)
        {
            double x = DataBaseHolder_GuildMaster.Instance.GetGUigis(area_list_view).disp_x;
            double y = DataBaseHolder_GuildMaster.Instance.GetGUigis(area_list_view).disp_y;

            SetPosition(x, y);

            viewport = FindChild(gameObject, "Viewport").GetComponent<UIBaseObjectController>();
            content = FindChild(viewport.gameObject, "Content").GetComponent<UIBaseObjectController>();

            int initial = DataBaseHolder_GuildMaster.Instance.GetGUigis(area_list_view).initial_value;       // 初期値
            int max = DataBaseHolder_GuildMaster.Instance.GetGUigis(area_list_view).max_value;               // 最大


            // Example: initial_value 4 and max_value 5 give 20 slots; with 7 items, slots 0 to 6
            // get icons and slots 7 to 19 stay blank, and items past the slot count get no slot.
            for (int i = 0; i < initial * max; i++)
            {
                string item_thum_bg = string.Empty;               // アイテム背景
                string packItem = string.Empty;                  // アイテム画像
                string on_mouse = string.Empty;                 // マウス上下用の画像

                // Blank slots keep empty strings for both images.
                if(BattleSettingManager.Instance.s_backpackList.Count > i)
                {
                    int packitemid = BattleSettingManager.Instance.s_backpackList[i].packitemid;
                    item_thum_bg = DataBaseHolder_GuildMaster.Instance.GetItem(packitemid).backpack_iconimage;
                    packItem = DataBaseHolder_GuildMaster.Instance.GetItem(packitemid).iconimage;
                }

                


                BackpackItemImage controller = UIManager.Create<BackpackItemImage>(content.gameObject, "BackpackItem", string.Empty, false);
                on_mouse = DataBaseHolder_GuildMaster.Instance.GetGUigis("backpack_item_thum_bg").modulename;

                // Prefixes: "item/" for the background, "icon/" for the item icon and "item/" for
                // the hover image.
                controller.Set(new string[] { "item/", "icon/", "item/"}, item_thum_bg, packItem, on_mouse, i);

                // Hover and click sounds are attached only to slots that hold an item.
                if (item_thum_bg != string.Empty)
                {
                    controller.GetOnMouse().onEnter.AddListener(
                         () =>
                         {
                             NormalButtonSelect("backpack_item_image_onmouse");
                         }
                    );

                    controller.GetOnMouse().onUp.AddListener(
                         () =>
                         {
                             NormalButtonClick("backpack_item_image_onmouse");
                         }
                    );
                    
                }
               
                itemList.Add(controller);
            }
        }


        public void SetDisposeEvent(string area_list_view)
        {            
            int initial = DataBaseHolder_GuildMaster.Instance.GetGUigis(area_list_view).initial_value;       // 初期値
            int max = DataBaseHolder_GuildMaster.Instance.GetGUigis(area_list_view).max_value;               // 最大
            int uigisNum = initial * max;
            // If the list already holds the full count or more, the difference is zero or negative
            // and nothing is added.
            int whiteImageNum = uigisNum - itemList.Count;

            // Blanks are appended after the remaining filled slots, which keeps the filled slots
            // at the front in step with the backpack list.
            for (int i = 0; i < whiteImageNum; i++)
            {
                string item_thum_bg = string.Empty;               // アイテム背景
                string packItem = string.Empty;                  // アイテム画像
                string on_mouse = string.Empty;                 // マウス上下用の画像

                BackpackItemImage controller = UIManager.Create<BackpackItemImage>(content.gameObject, "BackpackItem", string.Empty, false);

                on_mouse = DataBaseHolder_GuildMaster.Instance.GetGUigis("backpack_item_thum_bg").modulename;

                controller.Set(new string[] { "item/", "icon/", "item/" }, item_thum_bg, packItem, on_mouse, i);


                itemList.Add(controller);
            }
        }

        private void NormalButtonSelect(string buttonUigisStr)
        {
            string spriteName = buttonUigisStr;

            // Plays the record's cursor sound on system SE channel 0; with no record the hover is
            // silent.
            G_Uigis params_ = DataBaseHolder_GuildMaster.Instance.GetGUigis(spriteName);
            if (params_ == null)
            {
                return;
            }

            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SysSeSetUp_ForGame(params_.snd_cursor, 0);
            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.PlaySysSE(0);
        }

        private void NormalButtonClick(string buttonUigisStr)
        {
            string spriteName = buttonUigisStr;

            G_Uigis params_ = DataBaseHolder_GuildMaster.Instance.GetGUigis(spriteName);

            if (params_ == null)
            {
                return;
            }

            // Same as NormalButtonSelect but with the record's click sound.
            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SysSeSetUp_ForGame(params_.snd_click, 0);
            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.PlaySysSE(0);
        }


        public List<BackpackItemImage> GetItemList()
        {
            return this.itemList;
        }

    }
}
#endregion

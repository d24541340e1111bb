/*
 * Builds the item list screen from UI database entries, in this order: the info message, the
 * background images, the detail window, the scrolling item grid, the sort dropdown and the choice
 * area. Initialize has to run first, because it sets up the scroll view that ChangeSortContent
 * refills. Picking a sort option plays a click sound, saves the index in GuildStatusManager so it
 * comes back next time, and rebuilds the grid from ContentItemManager's sorted icons. On destroy,
 * the icon list that the scroll bar registered with ContentItemManager is cleared.
 */
namespace GuildMaster
{
    using System.Collections.Generic;
    using UnityEngine;
    using CaltaDex;
    using CaltaDex.AdvSystem;
    using CaltaDex.System;
    using CaltaDex.UI;
    using UnityEngine.Events;

    /// <summary>
    /// ItemListControllerクラス
    /// </summary>
    public class ItemListController : UIBaseObjectController
    {
        // UIのタイプ.
        private enum UIImageType
        {
            /// <summary>
            /// Each member's value is the index of a background child, and its name is both that
            /// child's object name and its database key, so member order must match child order.
            /// </summary>
            itemlist_item_bg,         // アイテム背景.
            itemlist_bg_itemlist,     // 背景.
            infometion_tab_itemlist,  // 情報タブ.
            itemlist_sort_arrow,      // ドロップダウン矢印.
        }

        /// <summary>
        /// UIImageのリスト
        /// </summary>
        private List<ImageController> uiList = new List<ImageController>();

        /// <summary>
        /// リスト項目
        /// </summary>
        private ItemListScrollBar itemlistScroll;

        /// <summary>
        /// item/ディレクトリのパス
        /// </summary>
        private readonly string directory = "item/";

        /// <summary>
        /// ドロップダウンコントローラー
        /// </summary>
        private DropdownController itemlist_area_sort;

        /// <summary>
        /// 追加情報ウィンドウ
        /// </summary>
        private DetailWindowCommon detailWindow;

        /// <summary>
        /// OnDestroy
        /// </summary>
        protected override void OnDestroy()
        {
            // ContentItemManagerが持っているItemListを全て削除する.
            ContentItemManager.Instance.ItemListClear();
        }

        /// <summary>
        /// Initializeメソッド
        /// </summary>
        public void Initialize()
        {

            CommonUI commonUI =  this.FindChild(gameObject, "Canvas/CommonUI").GetComponent<CommonUI>();
            var loadDataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase;
            Dialog_msg data =loadDataBase.GetDialogMsg("info_itemlist");

            // Whenever the pointer leaves the back button, the message text is reset to the same
            // info_itemlist message that is set just below.
            commonUI.GetBackButton().onExit.AddListener(() =>
            {
                commonUI.SetMessageText(data.message);
            });

            commonUI.SetMessageText(data.message);

            var background = FindChild(gameObject, "Canvas/Image");
            // Each child index is cast to UIImageType, so the i-th child is looked up by the i-th
            // member's name and added to uiList at index i, which is the index UISetupFromDB then
            // reads back.
            for(int i = 0; i < background.childCount; ++i)
            {
                var image = this.FindChild(background.gameObject, ((UIImageType)i).ToString());
                var childImage = image.GetComponent<ImageController>();
                this.uiList.Add(childImage);
                DBUtility_GuildMaster.Instance.UISetupFromDB(this.uiList[i], this.directory, ((UIImageType)i).ToString());
            }

            // The detail window is set up and registered under moredetail_area_item before the
            // scroll view, because the scroll bar's Initialize wires every item icon to this
            // window.
            detailWindow = FindChild(gameObject, "Canvas/DetailWindowCommon").GetComponent<DetailWindowCommon>();
            detailWindow.Initialize();   
            DetailWindowManager.Set(detailWindow, "moredetail_area_item");

            itemlistScroll = this.FindChild(gameObject, "Canvas/ItemListScrollView").GetComponent<ItemListScrollBar>();
            itemlistScroll.Initialize(detailWindow);
            // Hovering the scrollbar plays the cursor sound only when no drag is in progress, so
            // moving over it while dragging stays silent.
            itemlistScroll.itemlistScrollView.ScrollbarController.onEnter.AddListener(() =>
            {
                if (itemlistScroll.itemlistScrollView.ScrollbarController.DragFlag == false)
                {
                    NormalButtonSelect("itemlist_bar_nob");
                }                
            });

            itemlist_area_sort = this.FindChild(gameObject, "Canvas/itemlist_area_sort").GetComponent<DropdownController>();
            ResourceManager resource = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();            
            // The five icons follow the sort indexes 0 to 4 used by dropSe and by the switch in
            // ChangeSortContent: default, receive, price, atk, def.
            Sprite[] dropIcon = new Sprite[5];
            dropIcon[0] = resource.GetSprite("common/" + DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_sort_drop_default").modulename);
            dropIcon[1] = resource.GetSprite("common/" + DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_sort_drop_receive").modulename);
            dropIcon[2] = resource.GetSprite("common/" + DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_sort_drop_price").modulename);
            dropIcon[3] = resource.GetSprite("common/" + DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_sort_drop_atk").modulename);
            dropIcon[4] = resource.GetSprite("common/" + DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_sort_drop_def").modulename);
            itemlist_area_sort.Initialize(dropIcon);
            // Two listeners are attached to OnValueChanged: this one plays the click sound for the
            // chosen entry, and the later one rebuilds the list. The array is indexed by the
            // dropdown's current value, so index 3 plays the sound of itemlist_sort_drop_atk.
            itemlist_area_sort.OnValueChanged.AddListener((int a) => 
            {
                string[] dropSe = { "itemlist_sort_drop_default", "itemlist_sort_drop_receive", "itemlist_sort_drop_price", "itemlist_sort_drop_atk", "itemlist_sort_drop_def" };
                NormalButtonClick(dropSe[itemlist_area_sort.GetValue()]);
            });

            itemlist_area_sort.onEnter.AddListener(() => 
            {
                NormalButtonSelect("itemlist_area_drop_menu");
            });
            itemlist_area_sort.onUp.AddListener(() => 
            {
                NormalButtonClick("itemlist_area_drop_menu");
            });
            itemlist_area_sort.SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_area_sort").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_area_sort").disp_y);

            itemlist_area_sort.OnValueChanged.AddListener((int a) => 
            {                
                ChangeSortContent();
            });

            // The saved sort index is restored, then ChangeSortContent is called directly so the
            // grid is already sorted when the screen opens, not only after later changes.
            itemlist_area_sort.DropdownComponent.value = GuildStatusManager.Instance.s_sortItem[0].sortIdValue;
            ChangeSortContent();

            ItemListChoice itemlistChoice = this.FindChild(gameObject, "Canvas/itemlist_area_choice").GetComponent<ItemListChoice>();
            itemlistChoice.Initialize(this.itemlistScroll);
        }
       
        /// <summary>
        /// Plays the cursor sound of a UI database entry, and returns silently for an unknown key.
        /// The sound is loaded into system SE slot 0 and then played from that same slot;
        /// NormalButtonClick does the same with the click sound.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string uigisstr = buttonUigisStr;

            G_Uigis buttonUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigisstr);
            if (buttonUigis == null)
            {
                return;
            }
            AudioManager.Instance.SysSeSetUp_ForGame(buttonUigis.snd_cursor, 0);
            AudioManager.Instance.PlaySysSE(0);
        }


        private void NormalButtonClick(string buttonUigisStr)
        {
            string uigisstr = buttonUigisStr;

            G_Uigis buttonUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigisstr);
            if (buttonUigis == null)
            {
                return;
            }
            AudioManager.Instance.SysSeSetUp_ForGame(buttonUigis.snd_click, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// ソートを変更する
        /// </summary>
        private void ChangeSortContent()
        {
            // Holds the sorted icons as their base type, because ItemReset takes a List of
            // UIBaseObjectController and a List of ItemIcon cannot be passed in its place.
            var itemList = new List<UIBaseObjectController>();
            var dropValue = itemlist_area_sort.GetValue();
            // Writing the index back keeps the choice for the next time the screen opens, when
            // Initialize reads it.
            GuildStatusManager.Instance.s_sortItem[0].sortIdValue = dropValue;
            List<ItemIcon> sortItemList = new List<ItemIcon>();
            // Indexes 0 to 4 each map to one StatusSortType; any other value leaves sortItemList
            // empty, so ItemReset receives an empty list. Example: value 2 sorts by Price.
            switch (dropValue)
            {
                case 0:
                    sortItemList = ContentItemManager.Instance.SortItemList(StatusSortType.Default);
                    break;
                case 1:
                    sortItemList = ContentItemManager.Instance.SortItemList(StatusSortType.Receive);
                    break;
                case 2:
                    sortItemList = ContentItemManager.Instance.SortItemList(StatusSortType.Price);
                    break;
                case 3:
                    sortItemList = ContentItemManager.Instance.SortItemList(StatusSortType.Atk);
                    break;
                case 4:
                    sortItemList = ContentItemManager.Instance.SortItemList(StatusSortType.Def);
                    break;
            }

            foreach (var sortItem in sortItemList)
            {
                itemList.Add(sortItem);
            }
            itemlistScroll.itemlistScrollView.ItemReset(itemList);
        }

        /// <summary>
        /// シーンを更新する
        /// </summary>
        public void UpdateScene()
        {            
        }
    }    
}

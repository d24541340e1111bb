/*
 * Builds the item grid: one ItemIcon for each held item in ItemListManager, padded with empty
 * slots up to a multiple of the view's initial_value, and wires each icon to the shared detail
 * window and to sounds. Clicking a non-tool item records the selection in dispFlag, detailItem,
 * detailId and detailItemId. The detail window's reinforce button reads that selection, confirms
 * through a dialog if dialogs are enabled, enhances the item through ItemListManager, and
 * refreshes the level label, the detail view and the icon's cached stats. Icons of held items are
 * registered with ContentItemManager, which the list controller sorts from.
 */
namespace GuildMaster
{
    using UnityEngine;
    using CaltaDex;
    using CaltaDex.System;
    using System.Collections.Generic;
    using System.Linq;
    using CaltaDex.UI;
    using UnityEngine.Events;
    using System.Collections;

    public class ItemListScrollBar : UIBaseObjectController
    {
        private List<ButtonController> buttonList = new List<ButtonController>();
        private enum ButtonType
        {
            itemlist_scroll_top,
            itemlist_scroll_bottom,
        }

        private string LastDirectory = "item/";

        /// <summary>
        /// The amount each top or bottom button press adds to or subtracts from the scrollbar
        /// value.
        /// </summary>
        private float scrollValue = 0.1f;

        public ScrollViewController itemlistScrollView { get; private set; }

        private ItemIcon detailItem;

        // アイテムが選択されているか
        public bool dispFlag;
        /// <summary>
        /// detailId and detailItemId together form the s_holdItem key, as detailId_detailItemId, of
        /// the last clicked item; they stay at 0 until a click.
        /// </summary>
        private int detailId;
        private int detailItemId;

        /// <summary>
        /// DetailWindowCommon.
        /// </summary>
        /// <param name="detailWindow">Detail window.</param>
        public void Initialize(DetailWindowCommon detailWindow)
        {
            // アタッチ
            FindChild(gameObject, "Button").GetComponentsInChildren(buttonList);
            // DB設定
            for (int i = 0; i < buttonList.Count; i++)
            {
                // Each button is set up from the database entry named after its ButtonType member.
                // The names are copied into per-iteration locals so each lambda plays its own
                // button's sound; capturing i would leave every lambda reading the loop variable
                // after the loop ends.
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], LastDirectory, ((ButtonType)i).ToString());
                var enterSe = ((ButtonType)i).ToString();
                buttonList[i].onEnter.AddListener(() =>
                {
                    NormalButtonSelect(enterSe);
                });

                var upSe = ((ButtonType)i).ToString();
                buttonList[i].onUp.AddListener(()=>
                {
                    NormalButtonClick(upSe);
                });
            }

            // itemlist_scroll_top
            buttonList[(int)ButtonType.itemlist_scroll_top].onUp.AddListener(ScrollTopButton_Click);
            // itemlist_scroll_bottom
            buttonList[(int)ButtonType.itemlist_scroll_bottom].onUp.AddListener(ScrollBottomButton_Click);


            itemlistScrollView = FindChild(gameObject, "itemlistScroll").GetComponent<ScrollViewController>();
            G_Uigis visibleScrollView = DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_area_list_view");
            int intialScrollViewValue = visibleScrollView.initial_value;
            int initialMaxScrollViewValue = visibleScrollView.max_value;
            itemlistScrollView.SetupComponent("common/", "slidebar_nob", "bg_slidebar_m");
            var iconW = DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_area_item_thum").initial_value;
            itemlistScrollView.SetParam(intialScrollViewValue, new Vector2(iconW, iconW));

            DBUtility_GuildMaster.Instance.UISetupFromDB(itemlistScrollView.ButtonList[(int)ScrollViewController.ButtonType.SCROLL_UP], "common/", "itemlist_bar_up");
            DBUtility_GuildMaster.Instance.UISetupFromDB(itemlistScrollView.ButtonList[(int)ScrollViewController.ButtonType.SCROLL_DOWN], "common/", "itemlist_bar_down");
            itemlistScrollView.GetComponentInChildren<ScrollbarController>().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_area_scroll").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_area_scroll").disp_y);
            itemlistScrollView.GetViewPort().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_area_list_view").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_area_list_view").disp_y);

            ItemListManager manager = ItemListManager.Instance;
            // The slot count is initial_value times max_value, and max_value grows one step at a
            // time until every held item fits. Example: 5 and 4 give 20 slots; 23 held items raise
            // max_value to 5, giving 25 slots, the last two of them empty.
            var initialItemListMaxSize = intialScrollViewValue * initialMaxScrollViewValue;
            if (manager.s_holdItem.Count > intialScrollViewValue * initialMaxScrollViewValue)
            {
                while (manager.s_holdItem.Count > initialItemListMaxSize)
                {
                    initialMaxScrollViewValue++;
                    initialItemListMaxSize = intialScrollViewValue * initialMaxScrollViewValue;
                }
            }

            for (int i = 0; i < (initialItemListMaxSize); i++) {

                ItemIcon item = null;
                ItemList.S_HoldItem holds = null;
                ItemList.S_HoldItemStatus s_holds = null;
                var iconImage = string.Empty;
                var itemid = -1;
                var groupId = -1;
                bool flag = false;
                bool equipFlag = false;

                // Slots past the held items keep a null holds, an empty icon name and -1 ids,
                // which gives empty icons that ignore hover.
                if (manager.s_holdItem.Count > i) {

                    // The i-th entries of s_holdItem and s_holdItemStatus are paired by position,
                    // so both collections must list items in the same order.
                    holds = manager.s_holdItem.ToList()[i].Value;
                    s_holds = manager.s_holdItemStatus.ToList()[i].Value;

                    iconImage = DataBaseHolder_GuildMaster.Instance.GetItem(holds.holdItemId).iconimage;
                    // 画像ではなく、アイテムIDです。
                    itemid = DataBaseHolder_GuildMaster.Instance.GetItem(holds.holdItemId).id;
                    groupId = holds.holdItemGroupId;
                    flag = true;

                    if (holds.itemEquipFlag == 1)
                    {
                        equipFlag = true;
                    }
                }

                item = UIManager.Create<ItemIcon>(itemlistScrollView.GetContent().gameObject, "Item" + i, string.Empty, false);
                item.Set(holds, iconImage);

                // The closures capture holds, itemid and item, which are declared inside the loop
                // body, so each icon keeps its own values.
                item.onEnter.AddListener(()=> 
                {
                    if (holds == null)
                    {
                        return;
                    }
                    DetailWindowManager.SetItem(DetailWindowCommon.WindowType.ItemList_Item, detailWindow, holds.holdNumber, itemid, holds.itemLevelValue);
                });

                item.onExit.AddListener(() => 
                {
                    DetailWindowManager.WindowClose(detailWindow);
                });

                var itemButton = item.GetItem(ViewItemParts.PartsType.item_image_onmouse).GetComponent<ButtonController>();
                itemButton.onEnter.AddListener(() => 
                {
                    NormalButtonSelect("itemlist_item_image_onmouse");
                });
                // クリック
                itemButton.onUp.AddListener(()=> {
                    // ツール以外のアイテムのみ選択できる。
                    if (item.groupId != (int)ItemDef.ItemGroupType.Tool)
                    {
                        NormalButtonClick("itemlist_item_image_onmouse");
                        bool buttonActiveFlag = ItemListManager.Instance.ClickItemButton(item.id, item.itemid);
                        detailWindow.SetReinforceButtonInteractive(buttonActiveFlag);
                        dispFlag = true;

                        detailWindow.ShowReinforceButton(item.id);
                        detailWindow.HideRaceIcon();

                        detailItem = item;
                        detailId = item.id;
                        detailItemId = item.itemid;
                    }
                });

                // An equipped item shows the equipping character's small party icon in the select
                // area. The sprite is loaded from the packed gameui.bin when
                // CheckGameUigisSpriteBinFile succeeds, and otherwise from a PNG under
                // StreamingAssets.
                if (equipFlag)
                {
                    ResourceManager resource = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
                    var trainer = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(holds.itemEquipCharaId);
                    if (resource.CheckGameUigisSpriteBinFile())
                    {
                        string imagecut_character_bin = "/gameui/chara/" + trainer.icon_party_small + ".png";
                        resource.SetupSpriteData("gameui.bin", "/gameui/chara/", imagecut_character_bin);
                        SpriteData[] spriteDatas = resource.spriteDataDic["/gameui/chara/"];
                        SpriteData data = spriteDatas.ToList().Find(x => x.fileName == imagecut_character_bin);
                        resource.LoadBinSprite(data.fileName, data.fileData, -10);
                    }
                    else {
                        string outPath = Application.streamingAssetsPath + "/gameui/chara/" + trainer.icon_party_small + ".png";
                        resource.Load(outPath, -10);
                    }
                    item.GetItem(ViewItemParts.PartsType.area_item_select).SetActive(true);
                    ImageController bg = item.GetItem(ViewItemParts.PartsType.area_item_select).GetComponent<ImageController>();
                    bg.SetupComponent("chara/" + trainer.icon_party_small);
                }

                Vector2 pos = new Vector2(64, 64);
                Vector2 outerBox = new Vector2(DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_area_list_view").areawidth, DataBaseHolder_GuildMaster.Instance.GetGUigis("itemlist_area_list_view").areaheight);
                itemlistScrollView.AddItem(item, outerBox, pos);
                // Only held items get a level label and are registered with ContentItemManager, so
                // later sorts and the ItemReset in the list controller work on held items only.
                if (flag)
                {
                    item.GetLevel.text = holds.itemLevelValue.ToString();
                    ContentItemManager.Instance.AddItemList(item);
                }
            }

            // Does nothing until an item has been clicked. With dialogs enabled, reinforcement
            // waits for the Yes button and the notice waits for the dialog to close; with dialogs
            // off, both happen at once. The %i in each message is replaced by the item name.
            detailWindow.SetReinforceButtonEvent(() => 
            {
                if (dispFlag)
                {
                    Item i = DataBaseHolder_GuildMaster.Instance.GetItem(detailItemId);
                    string itemName = i.showname;
                    DialogManager mgr = new DialogManager();

                    if (UserSaveData.UserConfig.System.isShowDialog)
                    {
                        mgr.Create("mes_adv_item_01", null, null);
                        mgr.ChangeMessageText("%i", itemName);
                        mgr.SetYesButtonEvent(() =>
                        {
                            ReinforceEvent(detailWindow);

                            StartCoroutine(Coroutine_Notice(mgr, itemName));
                        });
                    }
                    else
                    {
                        ReinforceEvent(detailWindow);

                        NoticeWindowController notice = mgr.NoticeCreate("mes_adv_item_02", null);
                        if (notice != null)
                        {
                            notice.ChangeMessageText("%i", itemName);
                        }
                    }
                }
            });
        }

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
        /// Checks each frame until the confirmation dialog reports closed, so the completion notice
        /// is not shown while the dialog is still up.
        /// </summary>
        private IEnumerator Coroutine_Notice(DialogManager mgr, string itemName)
        {
            yield return new WaitUntil(() =>
            {
                return mgr.IsClose();
            });
            
            NoticeWindowController notice = mgr.NoticeCreate("mes_adv_item_02", null);
            if (notice != null)
            {
                notice.ChangeMessageText("%i", itemName);
            }
            yield return null;
        }

        /// <summary>
        /// Enhances the selected item, then reads its hold entry again by the key
        /// detailId_detailItemId, for example "3_12", to update the icon's level label and the
        /// detail window, which is shown again as Adventure_Item.
        /// </summary>
        private void ReinforceEvent(DetailWindowCommon detailWindow)
        {
            ItemListManager.Instance.ItemEnhancementButtonClick(detailId, detailItemId);

            // ボタンの有効化
            bool buttonActiveFlag = ItemListManager.Instance.ClickItemButton(detailId, detailItemId);
            // Interactivity is recomputed from the item's state after the enhancement.
            detailWindow.SetReinforceButtonInteractive(buttonActiveFlag);

            ItemList.S_HoldItem itemList = ItemListManager.Instance.s_holdItem[detailId.ToString() + "_" + detailItemId.ToString()];
            detailItem.GetLevel.text = itemList.itemLevelValue.ToString();
            DetailWindowManager.SetItem(DetailWindowCommon.WindowType.Adventure_Item, detailWindow, itemList.holdNumber, itemList.holdItemId, itemList.itemLevelValue);

            detailWindow.ShowReinforceButton(itemList.holdItemId);
            detailWindow.HideRaceIcon();

            List<ItemIcon> itemIconList = ContentItemManager.Instance.ItemListContent;

            // Every registered icon matching both ids gets the new attack, defense and sell price,
            // so later sorts by Atk, Def or Price use the enhanced values.
            foreach (var icon in itemIconList)
            {
                if (icon.id == detailId && icon.itemid == detailItemId)
                {
                    var key = detailId.ToString() + "_" + detailItemId.ToString();
                    var item = ItemListManager.Instance.s_holdItem[key];
                    icon.atkValue = item.holdItemAtkValue;
                    icon.defValue = item.holdItemDefValue;
                    icon.sellPrice = item.holdItemSellPrice;
                }
            }
        }

        private void ScrollTopButton_Click()
        {
            // The top button raises the scrollbar value by scrollValue, and the bottom button
            // lowers it by the same step.
            itemlistScrollView.ScrollbarController.ScrollbarComponent.value += scrollValue;
        }

        private void ScrollBottomButton_Click()
        {
            itemlistScrollView.ScrollbarController.ScrollbarComponent.value -= scrollValue;
        }
    }
}

/*
 * Builds and fills the shop's two item grids, one for buying and one for selling, and wires the
 * shared scroll buttons and the hover and click sounds. Initialize sets up both scroll views from
 * database layout entries and calls ChangeContent for each mode. ChangeContent creates one
 * ShopItemImage per slot from ItemListManager's lists, pads the grid with empty slots and
 * registers the filled ones with ContentItemManager. Filled slots send hover to the detail window
 * and clicks to ShopManager, and OnDestroy clears both of ContentItemManager's shop item lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CaltaDex;
using UnityEngine.Events;
using System.Linq;
using CaltaDex.UI;

namespace GuildMaster
{
    /// <summary>
    /// スクロールバーに関するクラス
    /// </summary>
    public class ShopScrollBar : UIBaseObjectController
    {
        /// <summary>
        /// Member names double as child object names and database keys, and their order sets the
        /// indices used in buttonList.
        /// </summary>
        private enum ButtonType
        {
			shop_scroll_top,
			shop_scroll_bottom,
        }

        /// <summary>
        /// Holds the top and bottom scroll buttons in ButtonType order; both grids share them.
        /// </summary>
        private List<ButtonController> buttonList = new List<ButtonController>();

        /// <summary>
        /// Index 0 is the buy view and index 1 the sell view, matching the (ShopMode) casts below;
        /// ShopSort reads this list to rebuild a grid.
        /// </summary>
        public List<ScrollViewController> scrollView { get; private set; }

        /// <summary>
        /// Slot count of the grid most recently built by ChangeContent, so after Initialize it
        /// holds the sell grid's count.
        /// </summary>
        public int scrollMaxValue { get; private set; }

		/// <summary>デフォルトコンストラクタ </summary>
		public ShopScrollBar()
        {
        }

        /// <summary>破棄時の処理 </summary>
        protected override void OnDestroy()
        {
            // Removes the registrations that ChangeContent made for both modes.
            ContentItemManager.Instance.ShopItemClear(ShopMode.Buy);
            ContentItemManager.Instance.ShopItemClear(ShopMode.Sell);
        }

        /// <summary>
        /// 外部スクリプト初期化時の初期化項目
        /// </summary>
        public void Initialize(DetailWindowCommon detailWindow)
        {
			scrollView = new List<ScrollViewController>();

            // Buy is added first and sell second, which is the order that
            // ChangeContent((ShopMode)i) and ItemOnClick rely on.
            scrollView.Add(this.FindChild(this.gameObject, "BuyScrollView").GetComponent<ScrollViewController>());
            scrollView.Add(this.FindChild(this.gameObject, "SellScrollView").GetComponent<ScrollViewController>());

            // Found by the same names as the ButtonType members, so the list order matches the
            // enum.
            buttonList.Add(transform.Find("shop_scroll_top").GetComponent<ButtonController>());
            buttonList.Add(transform.Find("shop_scroll_bottom").GetComponent<ButtonController>());
            for (int i = 0; i < buttonList.Count; i++)
            {
                // Enum.GetName yields the member's name, which is used here as the database key
                // for the button's setup and below as the sound lookup key.
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], "shop/", Enum.GetName(typeof(ButtonType), i));
				string enterSe = Enum.GetName(typeof(ButtonType), i);
				buttonList[i].onEnter.AddListener(() => { NormalButtonSelect(enterSe); });
                string upSe = Enum.GetName(typeof(ButtonType), i);
                buttonList[i].onUp.AddListener(() => { NormalButtonClick(upSe); });
            }

            // One pass per grid: i = 0 is the buy view and i = 1 the sell view.
            for (int i = 0; i < 2; i++)
            {
                string shopAreaListView = "shop_area_itemlist_view";
                // This initial_value is passed to SetParam, and ChangeContent uses it as the step
                // the slot count grows by; shop_area_item_thum gives a square cell size.
                int initialValue = DataBaseHolder_GuildMaster.Instance.GetGUigis(shopAreaListView).initial_value;
                int shopAreaItemThum = DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_item_thum").initial_value;
                scrollView[i].SetupComponent("common/", "slidebar_nob", "bg_slidebar_m");
                scrollView[i].SetParam(initialValue, new Vector2(shopAreaItemThum, shopAreaItemThum));
                DBUtility_GuildMaster.Instance.UISetupFromDB(scrollView[i].ButtonList[(int)ScrollViewController.ButtonType.SCROLL_UP], "common/", "shop_bar_up");
                DBUtility_GuildMaster.Instance.UISetupFromDB(scrollView[i].ButtonList[(int)ScrollViewController.ButtonType.SCROLL_DOWN], "common/", "shop_bar_down");

                int index = i;
                // The index is copied so each listener checks its own view's knob; no hover sound
                // plays while that knob is being dragged.
                scrollView[i].ScrollbarController.onEnter.AddListener(() => { if (scrollView[index].ScrollbarController.DragFlag == false) { NormalButtonSelect("shop_bar_nob"); } });

                scrollView[i].GetComponentInChildren<ScrollbarController>().SetPosition(
                    DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_scroll").disp_x,
                    DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_scroll").disp_y
                );

                scrollView[i].GetViewPort().SetPosition(
                    DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_itemlist_view").disp_x,
                    DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_itemlist_view").disp_y
                    );

                ChangeContent((ShopMode)i, detailWindow);

                // The top and bottom buttons are shared by both views, so their scroll handlers
                // are attached only once; the handlers pick a view from ShopManager's current
                // mode.
                if (i == 0)
                {
                    buttonList[(int)ButtonType.shop_scroll_top].onUp.AddListener(ScrollTopButton_Click);
                    buttonList[(int)ButtonType.shop_scroll_bottom].onUp.AddListener(ScrollBottomButton_Click);
                }
                // Both shared buttons take this view's interactive state; the sell pass runs
                // second, so its state is the one that remains.
                if (scrollView[i].GetIntaractive())
                {
                    ButtonController[] button = new ButtonController[2];
                    button[0] = buttonList[(int)ButtonType.shop_scroll_top];
                    button[1] = buttonList[(int)ButtonType.shop_scroll_bottom];
                    foreach (var item in button)
                    {
                        item.SetInteractive(true);
                    }
                }
                else
                {
                    ButtonController[] button = new ButtonController[2];
                    button[0] = buttonList[(int)ButtonType.shop_scroll_top];
                    button[1] = buttonList[(int)ButtonType.shop_scroll_bottom];
                    foreach (var item in button)
                    {
                        item.SetInteractive(false);
                    }
                }

                // The arrow buttons on each view play the sounds of the shop_bar_up and
                // shop_bar_down entries.
                scrollView[i].ButtonList[(int)ScrollViewController.ButtonType.SCROLL_UP].onEnter.AddListener(() => { NormalButtonSelect("shop_bar_up"); });
                scrollView[i].ButtonList[(int)ScrollViewController.ButtonType.SCROLL_UP].onUp.AddListener(() => { NormalButtonClick("shop_bar_up"); });
                scrollView[i].ButtonList[(int)ScrollViewController.ButtonType.SCROLL_DOWN].onEnter.AddListener(() => { NormalButtonSelect("shop_bar_down"); });
                scrollView[i].ButtonList[(int)ScrollViewController.ButtonType.SCROLL_DOWN].onUp.AddListener(() => { NormalButtonClick("shop_bar_down"); });
            }
        }

        /// <summary>
        /// Sets up the entry's cursor sound in system sound slot 0 on every call and then plays it;
        /// a key with no database entry plays nothing.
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
        /// Builds one grid: it works out a slot count that holds every item for the mode and
        /// creates that many ShopItemImage objects in the view's content. It fills the first ones
        /// from ItemListManager and leaves the rest as empty slots. Only filled slots get listeners
        /// and are registered with ContentItemManager.
        /// </summary>
        public void ChangeContent(ShopMode mode, DetailWindowCommon detailWindow)
        {
            var shopAreaListView = "shop_area_itemlist_view";

            //それぞれコンテンツを設定
            int initialValue = DataBaseHolder_GuildMaster.Instance.GetGUigis(shopAreaListView).initial_value;
            int maxValue = DataBaseHolder_GuildMaster.Instance.GetGUigis(shopAreaListView).max_value;

            var itemListManager = ItemListManager.Instance;
            // Starts at initial_value times max_value and grows by initial_value until every item
            // fits: 5 and 4 give 20 slots, and 23 items raise max_value to 5 for 25 slots. The
            // loops below end only when initial_value is positive.
            int contentNum = initialValue * maxValue;

            if (mode == ShopMode.Buy)
            {
                if (itemListManager.s_addShopList.Count > contentNum)
                {
                    while (itemListManager.s_addShopList.Count > contentNum)
                    {
                        maxValue++;
                        contentNum = initialValue * maxValue;
                    }
                }
            }
            else
            {
                ContentItemManager.Instance.ShopSellItemContent.Clear(); // メモリリーク対策

                if (itemListManager.s_holdItem.Count > contentNum)
                {
                    while (itemListManager.s_holdItem.Count > contentNum)
                    {
                        maxValue++;
                        contentNum = initialValue * maxValue;
                    }
                }
            }
            scrollMaxValue = contentNum;
            // Slots past the item count are still created and added to the view, with a null entry
            // and an empty icon name.
            for (int i = 0; i < contentNum; i++)
            {
                bool flag = false;
                string fileName = string.Empty;
                int level = -1;
                if (mode == ShopMode.Buy)
                {
                    var item = UIManager.Create<ShopItemImage>(this.scrollView[(int)mode].GetContent().gameObject, "ShopItemImage");
                    ItemList.S_AddShopList s_Addshoplist = null;
                    // Slot i takes the i-th entry in the collection's enumeration order; the
                    // collection is copied to a list so it can be indexed.
                    if (ItemListManager.Instance.s_addShopList.Count > i)
                    {
                        var list = ItemListManager.Instance.s_addShopList.ToList();
                        s_Addshoplist = list[i].Value;
                        flag = true;
                        fileName = DataBaseHolder_GuildMaster.Instance.GetItem(s_Addshoplist.shopItemId).iconimage;
                        item.name = DataBaseHolder_GuildMaster.Instance.GetItem(s_Addshoplist.shopItemId).definename;
                    }
                    item.SetBuyItem(s_Addshoplist, fileName);

                    // level is declared inside the loop, so each hover listener passes its own
                    // slot's level.
                    if (flag)
                    {
                        var list = ItemListManager.Instance.s_addShopList.ToList();
                        level = list[i].Value.shopItemLevel;
                        item.GetItem(ViewItemParts.PartsType.item_image_onmouse).GetComponent<ButtonController>().onUp.AddListener(() => ItemOnClick(mode, item));
                        // Buy slots hide the level label, while sell slots fill it.
                        item.GetLevel.gameObject.SetActive(false);
                        item.onEnter.AddListener(() => ItemOnEnter(DetailWindowCommon.WindowType.Shop_Item_Buy, detailWindow, item.id, item.itemid, level));
                        item.onExit.AddListener(() => DetailWindowManager.WindowClose(detailWindow));
                        ContentItemManager.Instance.AddShopItem(item, ShopMode.Buy);
                    }

                    // Each cell is 64 by 64; the content area comes from the width and height of
                    // shop_area_itemlist_view.
                    Vector2 BtnSize = new Vector2(64, 64);
                    Vector2 ContentSize = new Vector2((float)DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_itemlist_view").areawidth,
                        (float)DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_itemlist_view").areaheight);
                    this.scrollView[(int)mode].AddItem(item, ContentSize, BtnSize);
                }
                else
                {
                    var item = UIManager.Create<ShopItemImage>(this.scrollView[(int)mode].GetContent().gameObject, "ShopItemImage");                
                    ItemList.S_HoldItem s_HoldItem = null;
                    if (ItemListManager.Instance.s_holdItem.Count > i)
                    {
                        var list = ItemListManager.Instance.s_holdItem.ToList();
                        s_HoldItem = list[i].Value;
                        fileName = DataBaseHolder_GuildMaster.Instance.GetItem(s_HoldItem.holdItemId).iconimage;
                        flag = true;
                    }
                    item.SetSellItem(s_HoldItem, fileName);

                    if (flag)
                    {
                        level = -1;
                        // Held items are keyed as id and item id joined by an underscore, so this
                        // lookup depends on SetSellItem having copied both values onto the slot.
                        string itemListKey = item.id.ToString() + "_" + item.itemid.ToString();
                        if (ItemListManager.Instance.s_holdItem.ContainsKey(itemListKey))
                        {
                            level = ItemListManager.Instance.s_holdItem[item.id.ToString() + "_" + item.itemid.ToString()].itemLevelValue;
                        }
                        var itemData = ItemListManager.Instance.s_holdItem[itemListKey];
                        // An item with equip flag 1 gets a child image showing the equipping
                        // character's small party icon, placed at the adv02_area_item_chara
                        // position.
                        if (itemData.itemEquipFlag == 1)
                        {
                            ResourceManager rm = UnityEngine.GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
                            var bg = UIManager.Create<ImageController>(item.gameObject, "charaIcon");

                            var charaSetupData = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(itemData.itemEquipCharaId);
                            // When the packed sprite file is present, the icon is read from the
                            // /gameui/chara/ entries of gameui.bin by file name; otherwise the PNG
                            // is loaded from StreamingAssets. Both loads pass -10.
                            if (rm.CheckGameUigisSpriteBinFile())
                            {

                                string filName = "/gameui/chara/" + charaSetupData.icon_party_small + ".png";
                                rm.SetupSpriteData("gameui.bin", "/gameui/chara/", filName);
                                var listspr = rm.spriteDataDic["/gameui/chara/"];
                                SpriteData d1 = listspr.ToList().Find(x => x.fileName == filName);
                                rm.LoadBinSprite(d1.fileName, d1.fileData, -10);
                            }
                            else
                            {
                                string str = Application.streamingAssetsPath + "/gameui/chara/" + charaSetupData.icon_party_small + ".png";
                                rm.Load(str, -10);

                            }
                            ((UIBaseObjectController)bg).SetupComponent("chara/" + charaSetupData.icon_party_small);
                            var gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_area_item_chara");
                            bg.SetPosition(new Vector3((float)gUigis.disp_x, (float)gUigis.disp_y));
                        }
                        item.GetItem(ViewItemParts.PartsType.item_image_onmouse).GetComponent<ButtonController>().onUp.AddListener(() => ItemOnClick(mode, item));
                        item.GetLevel.text = level.ToString();
                        item.onEnter.AddListener(() => ItemOnEnter(DetailWindowCommon.WindowType.Shop_Item_Sell, detailWindow, item.id, item.itemid, level));
                        item.onExit.AddListener(() => DetailWindowManager.WindowClose(detailWindow));
                        ContentItemManager.Instance.AddShopItem(item, ShopMode.Sell);
                    }

                    Vector2 BtnSize = new Vector2(64, 64);
                    Vector2 ContentSize = new Vector2((float)DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_itemlist_view").areawidth,
                        (float)DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_itemlist_view").areaheight);
                    this.scrollView[(int)mode].AddItem(item, ContentSize, BtnSize);
                }
            }
        }

        /// <summary>
        /// Forwards a hover to DetailWindowManager with the slot's ids and the level captured when
        /// the slot was built.
        /// </summary>
        private void ItemOnEnter(DetailWindowCommon.WindowType type, DetailWindowCommon detailWindow, int id, int itemid, int level)
        {
            DetailWindowManager.SetItem(type, detailWindow, id, itemid, level);
        }

        /// <summary>
        /// Passes the slot and the view that holds it to ShopManager: view 0 for buy and view 1 for
        /// sell.
        /// </summary>
        private void ItemOnClick(ShopMode mode, ShopItemImage item)
        {
            if (mode == ShopMode.Buy)
            {
                ShopManager.Instance.ItemSelect(this.scrollView[0], item);
            }
            else
            {
                ShopManager.Instance.ItemSelect(this.scrollView[1], item);
            }
        }

        /// <summary>
        /// Raises the current mode's scrollbar value by 0.1; if the mode is neither Buy nor Sell,
        /// nothing happens.
        /// </summary>
        private void ScrollTopButton_Click()
        {
            if (ShopManager.Instance.shopMode == ShopMode.Buy)
            {
                this.scrollView[0].ScrollbarController.ScrollbarComponent.value += 0.1f;
            }
            else if (ShopManager.Instance.shopMode == ShopMode.Sell)
            {
                this.scrollView[1].ScrollbarController.ScrollbarComponent.value += 0.1f;
            }
        }

        /// <summary>
        /// The reverse of ScrollTopButton_Click: it lowers the value by 0.1.
        /// </summary>
        private void ScrollBottomButton_Click()
        {
            if (ShopManager.Instance.shopMode == ShopMode.Buy)
            {
                this.scrollView[0].ScrollbarController.ScrollbarComponent.value -= 0.1f;
            }
            else if (ShopManager.Instance.shopMode == ShopMode.Sell)
            {
                this.scrollView[1].ScrollbarController.ScrollbarComponent.value -= 0.1f;
            }
        }
    }
}

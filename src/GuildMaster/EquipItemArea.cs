/*
 * Shows every equipment item the player holds as an icon grid in a scroll view and drives item
 * enhancement from a detail window. Initialize sets up the background images and the scroll view,
 * builds the grid, and registers the detail window's enhance-button handler. Clicking an icon
 * stores the chosen item's numbers in fields and sets equipReinforceFlag; the enhance handler
 * reads those fields later. ChangeItemIcon destroys the current icons and rebuilds the grid with
 * the same steps from the current item data. Hovering an icon fills and opens the detail window;
 * moving off closes it. Unequipped icons can be dragged, and equipped icons show the owning
 * character's small portrait.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CaltaDex.UI;
using System;

namespace GuildMaster
{
    public class EquipItemArea : CaltaDex.UIBaseObjectController
    {
        /// <summary>
        /// Set from the "ResourceManager" scene object each time an equipped icon needs its
        /// character portrait loaded.
        /// </summary>
        private ResourceManager mgr;
        /// <summary>
        /// Filled in Initialize with every ImageController under the "Image" child, in hierarchy
        /// order.
        /// </summary>
        private List<ImageController> uiList = new List<ImageController>();
        private List<TextMeshProUGUI> textMeshList = new List<TextMeshProUGUI>();
        private List<ButtonController> buttonList = new List<ButtonController>();

        //const値
        private const string LastDirectory = "adventure/";
        //テキスト系
        private enum TextMeshType
        {
            adv02_area_hp,          //HP
            adv02_area_sp,          //SP
            adv02_area_atk,         //力
            adv02_area_def,         //装甲
            adv02_area_spd,         //速
            adv02_area_res,         //知
            adv02_area_prs,         //魔
            adv02_area_mrs,         //精
            adv02_area_fire,        //火
            adv02_area_water,       //水
            adv02_area_thunder,     //雷
            adv02_area_light,       //天
            adv02_area_dark,        //闇
            adv02_area_atk_range,   //力範囲
            adv02_area_def_range,   //装甲範囲
            adv02_area_spd_range,   //速範囲
            adv02_area_res_range,   //知範囲
            adv02_area_prs_range,   //魔範囲
            adv02_area_mrs_range,   //精範囲
            adv02_area_fire_range,  //火範囲
            adv02_area_water_range, //水範囲
            adv02_area_thunder_range,   //雷範囲
            adv02_area_light_range, //天範囲
            adv02_area_dark_range,  //闇範囲
            adv02_area_exp_now,     //現在の経験値    
            adv02_area_exp_max,     //次のレベルに必要な経験値    
            adv02_area_level_now,   //現在のレベル
        }
        //UIimage
        private enum UIImage
        {
            /// <summary>
            /// Initialize casts a list index to this enum to get each image's DB key, so the member
            /// order must match the child order under "Image".
            /// </summary>
            adv02_bg_itemlist,
            adv02_tab_itemlist,
            adv02_bg_itemlistview,
        }

        /// <summary>
        /// Found under the "ItemScrollView" child in Initialize; all icons are created under its
        /// content object.
        /// </summary>
        public ItemScrollView scrollView;
        /// <summary>
        /// Stays false until an icon is clicked, so the enhance button does nothing before an item
        /// has been chosen.
        /// </summary>
        public bool equipReinforceFlag;
        /// <summary>
        /// Item id of the last clicked icon; joined with the detail window's id to form the
        /// hold-item key.
        /// </summary>
        private int itemId;
        /// <summary>
        /// Key into itemIconList for enhancement. Building the grid sets it to each item's hold
        /// number, and clicking an icon sets it to that icon's id.
        /// </summary>
        private int itemIconNum;
        /// <summary>
        /// Icons keyed by hold number, so enhancement can update the clicked icon's stats. Add
        /// throws if two items share a hold number.
        /// </summary>
        public Dictionary<int, ItemIcon> itemIconList = new Dictionary<int, ItemIcon>();

        /// <summary>
        /// Must run before ChangeItemIcon or any icon click, because it assigns scrollView and
        /// registers the one enhance-button handler that uses the fields set by icon clicks.
        /// </summary>
        public void Initialize(DetailWindowCommon detailWindow)
        {
            //画像のセットアップ
            gameObject.transform.Find("Image").GetComponentsInChildren<ImageController>(uiList);

            for (int i = 0; i < uiList.Count; i++)
            {
                // A DB key is needed for every collected image; a fourth ImageController would
                // cast to an undefined enum value, and its ToString gives a number rather than a
                // key.
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], LastDirectory, ((UIImage)i).ToString());
            }

            //ScrollViewのセットアップ
            scrollView = FindChild(gameObject, "ItemScrollView").GetComponent<ItemScrollView>();

            // Resource folders and UI keys for the scroll view parts: view, thumb, slider, up and
            // down bars, scroll area, and the top and bottom caps.
            ItemScrollView.ItemScrollViewParam param =
             new ItemScrollView.ItemScrollViewParam(
                 "common/",
                 LastDirectory,
                 "adv02_area_item_view",
                 "adv02_area_item_thum",
                 "slidebar_nob",
                 "bg_slidebar_l",
                 "adv02_bar_up",
                 "adv02_bar_down",
                 "adv02_area_scroll",
                 "adv02_scroll_top",
                 "adv02_scroll_bottom"
             );
            scrollView.Initialize(param);
            // Plays the cursor sound for "adv02_bar_nob" when the pointer enters the scrollbar.
            scrollView.GetScrollView().ScrollbarController.onEnter.AddListener(() =>
            {
                NormalButtonSelect("adv02_bar_nob");
            });
            //スクロールビューのアイテムをセットアップ
            SetItemIcon(detailWindow);

            //詳細ウィンドウの強化ボタンのイベント登録
            detailWindow.SetReinforceButtonEvent(() =>
            {
                // The hold-item key is the detail window's id joined to itemId with "_", for
                // example 3 and 15 give "3_15". The indexer throws if that key is absent.
                if (equipReinforceFlag)
                {
                    //アイテム情報を取得
                    ItemList.S_HoldItem s_holdItem = ItemListManager.Instance.s_holdItem[detailWindow.id + "_" + itemId];
                    GuildMaster.Item item = DataBaseHolder_GuildMaster.Instance.GetItem(s_holdItem.holdItemId);
                    String itemName = item.showname;
                    DialogManager mgr = new DialogManager();

                    // With confirmation on, enhancement waits for "Yes" in a dialog whose "%i" is
                    // replaced by the item name. With it off, enhancement runs at once and only
                    // the notice appears.
                    if (CaltaDex.System.UserSaveData.UserConfig.System.isShowDialog)
                    {
                        mgr.Create("mes_adv_item_01", null, null);
                        mgr.ChangeMessageText("%i", itemName);

                        // The coroutine starts only after enhancement, so the notice appears once
                        // the dialog has closed and never overlaps it.
                        mgr.SetYesButtonEvent(() =>
                        {
                            //アイテム強化
                            ItemEnhancement(detailWindow);

                            //コルーチンスタート
                            StartCoroutine(Coroutine_Notice(mgr, itemName));
                        });
                    }
                    else {
                        //アイテム強化
                        ItemEnhancement(detailWindow);
                        //通常処理
                        NoticeWindowController notice = mgr.NoticeCreate("mes_adv_item_02", null);
                        if (notice != null)
                        {
                            notice.ChangeMessageText("%i", itemName);
                        }
                    }


                }
            });
        }

        /// <summary>
        /// Polls every frame until the confirmation dialog reports closed, then shows the
        /// "mes_adv_item_02" notice with "%i" replaced by the item name. The notice text is skipped
        /// if NoticeCreate returns null.
        /// </summary>
        private IEnumerator Coroutine_Notice(DialogManager mgr, string msgText)
        {
            yield return new WaitUntil(() =>
            {
                //ダイアログがクローズしたら
                return mgr.IsClose();
            });

            //お知らせウィンドウ表示
            NoticeWindowController notice = mgr.NoticeCreate("mes_adv_item_02", null);
            if (notice != null)
            {
                notice.ChangeMessageText("%i", msgText);
            }

            yield return null;
        }

        //アイテム強化
        private void ItemEnhancement(DetailWindowCommon detailWindow) {

            //アイテム強化
            ItemListManager.Instance.ItemEnhancementButtonClick(detailWindow.id, itemId);

            //残り個数を超えてるかで再度ボタンを押せるかを判断する
            bool isFlag = ItemListManager.Instance.ClickItemButton(detailWindow.id, itemId);
            // ClickItemButton's result decides whether the enhance button can be pressed again.
            detailWindow.SetReinforceButtonInteractive(isFlag);

            ItemList.S_HoldItem s_holdItem = ItemListManager.Instance.s_holdItem[detailWindow.id + "_" + itemId];
            //詳細ウィンドウのセットアップ
            DetailWindowManager.SetItem(
                    DetailWindowCommon.WindowType.Adventure_Item,
                    detailWindow,
                    s_holdItem.holdNumber,
                    s_holdItem.holdItemId,
                    s_holdItem.itemLevelValue
                );
            //強化ボタンを見えるようにする
            detailWindow.ShowReinforceButton(s_holdItem.holdNumber);
            // The detail window is rebuilt from the refreshed hold data, so the race icon is
            // hidden again afterwards, as in the icon click handler.
            detailWindow.HideRaceIcon();

            //強化した後の値をセットする
            itemIconList[itemIconNum].atkValue = s_holdItem.holdItemAtkValue;
            // The icon keeps its own copies of attack, defense and sell price, so they are copied
            // back here after each enhancement.
            itemIconList[itemIconNum].defValue = s_holdItem.holdItemDefValue;
            itemIconList[itemIconNum].sellPrice = s_holdItem.holdItemSellPrice;

        }

        //ノーマルボタンに選択カーソル合わさった時
        private void NormalButtonSelect(string buttonUigisStr)
        {
            // Looks up the UI entry by key; an unknown key plays no sound. Otherwise the entry's
            // cursor sound is loaded into system SE slot 0 and played.
            string str = buttonUigisStr;
            G_Uigis ui = DataBaseHolder_GuildMaster.Instance.GetGUigis(str);
            if (ui == null)
            {
                return;
            }
            CaltaDex.UI.AudioManager.Instance.SysSeSetUp_ForGame(ui.snd_cursor, 0);
            CaltaDex.UI.AudioManager.Instance.PlaySysSE(0);
        }

        //ノーマルボタンをクリックしたとき
        private void NormalButtonClick(string buttonUigisStr)
        {
            // Like NormalButtonSelect, but uses the entry's click sound.
            string str = buttonUigisStr;
            G_Uigis ui = DataBaseHolder_GuildMaster.Instance.GetGUigis(str);
            if (ui == null)
            {
                return;
            }
            CaltaDex.UI.AudioManager.Instance.SysSeSetUp_ForGame(ui.snd_click, 0);
            CaltaDex.UI.AudioManager.Instance.PlaySysSE(0);
        }


        //アイテムアイコンをセットする処理
        private void SetItemIcon(DetailWindowCommon detailWindow)
        {
            // Columns come from initial_value and starting rows from max_value of the
            // "adv02_area_item_view" entry.
            int width = DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_area_item_view").initial_value;
            int height = DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_area_item_view").max_value;
            //アイテムマネージャー取得
            var itemMgr = ItemListManager.Instance;
            // Rows are added one at a time until every equipment item fits. For example, 5 columns
            // by 4 rows gives 20 cells; 23 items raise it to 5 rows, giving 25 cells with 2 left
            // empty.
            int gridNum = width * height;
            if (itemMgr.t_equipItem.Count > width * height)
            {
                while (itemMgr.t_equipItem.Count > gridNum)
                {
                    height++;
                    gridNum = width * height;
                }
            }

            itemIconList.Clear();

            // One icon is created for every cell, and cells past the item count stay empty so the
            // grid is always full.
            for (int itemNum = 0; itemNum < gridNum; itemNum++)
            {
                string iconImage = string.Empty;
                bool isFlag = false;
                bool isEquipFlag = false;

                ItemList.S_HoldItem s_holdItem = null;
                ItemList.T_EquipItem t_item = null;
                // For a filled cell the hold-item key is hold number + "_" + item id, and an item
                // is treated as equipped only when its equip flag is exactly 1.
                if (itemMgr.t_equipItem.Count > itemNum)
                {
                    t_item = itemMgr.t_equipItem[itemNum];
                    iconImage = DataBaseHolder_GuildMaster.Instance.GetItem(t_item.holdItemId).iconimage;
                    isFlag = true;

                    //アイテムフラグを取る
                    string s_holdId = t_item.holdNumber.ToString() + "_" + t_item.holdItemId.ToString();
                    s_holdItem = itemMgr.s_holdItem[s_holdId];

                    if (s_holdItem.itemEquipFlag == 1)
                    {
                        isEquipFlag = true;
                    }
                }
                
                //アイテムオブジェクトを生成する
                ItemIcon icon = UIManager.Create<ItemIcon>(scrollView.GetScrollView().GetContent().gameObject, "ShopItemImage" + itemNum, string.Empty, false);

                //アイコンをセットする処理
                icon.Set(s_holdItem, iconImage);

                //アイコンをセットする
                if (isFlag)
                {
                    // The level label is written only when the icon's id/itemid key exists in the
                    // hold list; otherwise it keeps whatever Set gave it.
                    int itemLevel = -1;

                    if (ItemListManager.Instance.s_holdItem.ContainsKey(icon.id + "_" + icon.itemid))
                    {
                        itemLevel = ItemListManager.Instance.s_holdItem[icon.id + "_" + icon.itemid].itemLevelValue;
                        icon.GetLevel.text = itemLevel.ToString();
                    }

                    // The level is read again on each hover, so the detail window shows levels
                    // raised after the grid was built.
                    icon.onEnter.AddListener(() =>
                    {
                        int level = ItemListManager.Instance.s_holdItem[icon.id + "_" + icon.itemid].itemLevelValue;
                        DetailWindowManager.SetItem(
                            DetailWindowCommon.WindowType.Adventure_Item,
                            detailWindow,
                            icon.id,
                            icon.itemid,
                            level
                        );
                        DetailWindowManager.Set(detailWindow, "moredetail_area_item");
                        detailWindow.SetActiveBackPanel(false);
                    });


                    icon.onExit.AddListener(() =>
                    {
                        DetailWindowManager.WindowClose(detailWindow);
                    });
                   
                    //ドラック&ドロップを有効にする
                    DragEvent dragEvent = icon.gameObject.AddComponent<DragEvent>();
                    //アイテムがまだ装備されていなければ
                    if (!isEquipFlag)
                    {
                        //ドラック&ドロップのセットアップ
                        GameObject dragArea = gameObject.GetComponentInParent<Canvas>().gameObject;
                        dragEvent.Setup(
                                dragArea,
                                icon.gameObject,
                                "icon/" + iconImage,
                                scrollView.GetScrollView().GetViewPort().GetPosition()
                            );
                    }
                    else
                    {
                        //装備していたらキャラアイコンを表示
                        GuildMaster.ImageGroup charaRelationData = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(s_holdItem.itemEquipCharaId);

                        //リソースマネージャー
                        GameObject mobj = GameObject.Find("ResourceManager");
                        // Equipped items load the owning character's small party portrait. It
                        // comes from the gameui.bin sprite pack when CheckGameUigisSpriteBinFile
                        // returns true, and from the PNG under StreamingAssets otherwise.
                        mgr = mobj.GetComponent<ResourceManager>();

                        if (mgr.CheckGameUigisSpriteBinFile())
                        {
                            string file = "/gameui/chara/" + charaRelationData.icon_party_small + ".png";
                            mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", file);
                            //gameui.binからロードする(バイナリから取得する)
                            List<SpriteData> spriteData_list = mgr.spriteDataDic["/gameui/chara/"].ToList();
                            // The pack entry is matched by its full "/gameui/chara/<name>.png"
                            // path, the same string passed to SetupSpriteData.
                            SpriteData s = spriteData_list.Find((SpriteData data) =>
                            {
                                return data.fileName == file;
                            });

                            mgr.LoadBinSprite(s.fileName, s.fileData, -10);
                        }
                        else
                        {
                            string file = Application.streamingAssetsPath + "/gameui/chara/" + charaRelationData.icon_party_small + ".png";
                            //読み込み
                            mgr.Load(file, -10);
                        }
                        // The area_item_select part shows the loaded portrait as an overlay on the
                        // item icon.
                        icon.GetItem(ViewItemParts.PartsType.area_item_select).SetActive(true);
                        var image = icon.GetItem(ViewItemParts.PartsType.area_item_select).GetComponent<ImageController>();
                        image.SetupComponent("chara/" + charaRelationData.icon_party_small);
                    }
                    //アイコンを選択したときの処理
                    ButtonController button = icon.GetItem(ViewItemParts.PartsType.item_image_onmouse).GetComponent<ButtonController>();


                    // The release that ends a drag is ignored. Any other release selects the item:
                    // it sets the enhance button's interactivity, sets equipReinforceFlag, and
                    // stores the icon's id and itemid for the enhance handler.
                    button.onUp.AddListener(() =>
                    {
                        if (!dragEvent.dragFlag)
                        {
                            NormalButtonClick("adv02_item_image_onmouse");
                            //残り個数を超えてるかで再度ボタンを押せるかを判断する
                            bool isInteractive = ItemListManager.Instance.ClickItemButton(icon.id, icon.itemid);
                            detailWindow.SetReinforceButtonInteractive(isInteractive);

                            equipReinforceFlag = true;

                            detailWindow.ShowReinforceButton(icon.id);
                            detailWindow.HideRaceIcon();

                            // This is the key that ItemEnhancement later uses with itemIconList.
                            itemIconNum = icon.id;
                            itemId = icon.itemid;
                        }
                    });

                    //アイテムのリストをセットしておく
                    ContentItemManager.Instance.AddItemList(icon);

                    //アイテム側から設定したアイコンナンバーの持ち物ナンバーを取得する
                    itemIconNum = t_item.holdNumber;

                    //アイテム側から設定したアイコンを紐づけておく
                    itemIconList.Add(itemIconNum, icon);
                }

                //ScrollViewにアイテムを追加する
                Vector2 itemSize = new Vector2(64, 64);
                
                Vector2 areaSize = new Vector2(DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_area_item_view").areawidth, DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_area_item_view").areaheight);
                scrollView.GetScrollView().AddItem(icon, areaSize, itemSize);
            }
             
        }

        /// <summary>
        /// Rebuilds the grid without registering the enhance handler again, so it relies on
        /// Initialize having run. Old icons are queued for destruction; Unity removes them at the
        /// end of the frame, and the new icons are created in the meantime.
        /// </summary>
        public void ChangeItemIcon(DetailWindowCommon detailWindow) {
            int width = DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_area_item_view").initial_value;
            int height = DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_area_item_view").max_value;

            //アイテムマネージャー取得
            var itemMgr = ItemListManager.Instance;

            // Clears the shared icon list first so it holds only the icons created below.
            ContentItemManager.Instance.ItemListContent.Clear();

            foreach (CaltaDex.UIBaseObjectController item in scrollView.GetScrollView().GetItemList())
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }

            // Clears the scroll view's item list after the destroy calls, so layout starts again
            // from an empty list.
            scrollView.GetScrollView().GetItemList().Clear();
            
            // Same column and row calculation as SetItemIcon: rows grow until every equipment item
            // has a cell.
            int gridNum = width * height;
            if (itemMgr.t_equipItem.Count > width * height)
            {
                while (itemMgr.t_equipItem.Count > gridNum)
                {
                    height++;
                    gridNum = width * height;
                }
            }
            // Clearing here keeps the Add calls below from throwing on hold numbers from the
            // previous grid.
            itemIconList.Clear();
            
            for (int itemNum = 0; itemNum < gridNum; itemNum++)
            {
                string iconImage = string.Empty;
                bool isFlag = false;
                bool isEquipFlag = false;

                ItemList.S_HoldItem s_holdItem = null;
                ItemList.T_EquipItem t_item = null;
                if (itemMgr.t_equipItem.Count > itemNum)
                {
                    t_item = itemMgr.t_equipItem[itemNum];
                    iconImage = DataBaseHolder_GuildMaster.Instance.GetItem(t_item.holdItemId).iconimage;
                    isFlag = true;

                    //アイテムフラグを取る
                    string s_holdId = t_item.holdNumber.ToString() + "_" + t_item.holdItemId.ToString();
                    s_holdItem = itemMgr.s_holdItem[s_holdId];

                    if (s_holdItem.itemEquipFlag == 1)
                    {
                        isEquipFlag = true;
                    }
                }
                
                //アイテムオブジェクトを生成する
                ItemIcon icon = UIManager.Create<ItemIcon>(scrollView.GetScrollView().GetContent().gameObject, "ShopItemImage" + itemNum, string.Empty, false);

                //アイコンをセットする処理
                icon.Set(s_holdItem, iconImage);

                //アイコンをセットする
                if (isFlag)
                {
                    int itemLevel = -1;

                    if (ItemListManager.Instance.s_holdItem.ContainsKey(icon.id + "_" + icon.itemid))
                    {
                        itemLevel = ItemListManager.Instance.s_holdItem[icon.id + "_" + icon.itemid].itemLevelValue;
                        icon.GetLevel.text = itemLevel.ToString();
                    }

                    // The level is read when hovered, not when built, so it reflects any
                    // enhancement done since.
                    icon.onEnter.AddListener(() =>
                    {
                        int level = ItemListManager.Instance.s_holdItem[icon.id + "_" + icon.itemid].itemLevelValue;
                        DetailWindowManager.SetItem(
                            DetailWindowCommon.WindowType.Adventure_Item,
                            detailWindow,
                            icon.id,
                            icon.itemid,
                            level
                        );
                        DetailWindowManager.Set(detailWindow, "moredetail_area_item");
                        detailWindow.SetActiveBackPanel(false);
                    });


                    icon.onExit.AddListener(() =>
                    {
                        DetailWindowManager.WindowClose(detailWindow);
                    });

                    //ドラック&ドロップを有効にする
                    DragEvent dragEvent = icon.gameObject.AddComponent<DragEvent>();
                    //アイテムがまだ装備されていなければ
                    if (!isEquipFlag)
                    {
                        //ドラック&ドロップのセットアップ
                        GameObject dragArea = gameObject.GetComponentInParent<Canvas>().gameObject;
                        dragEvent.Setup(
                                dragArea,
                                icon.gameObject,
                                "icon/" + iconImage,
                                scrollView.GetScrollView().GetViewPort().GetPosition()
                            );
                    }
                    else
                    {
                        //装備していたらキャラアイコンを表示
                        GuildMaster.ImageGroup charaRelationData = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(s_holdItem.itemEquipCharaId);

                        //リソースマネージャー
                        GameObject mobj = GameObject.Find("ResourceManager");
                        // The portrait source depends on whether the gameui.bin sprite pack is
                        // available: the pack entry when it is, the StreamingAssets PNG otherwise.
                        mgr = mobj.GetComponent<ResourceManager>();

                        if (mgr.CheckGameUigisSpriteBinFile())
                        {
                            string file = "/gameui/chara/" + charaRelationData.icon_party_small + ".png";
                            mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", file);
                            //gameui.binからロードする(バイナリから取得する)
                            List<SpriteData> spriteData_list = mgr.spriteDataDic["/gameui/chara/"].ToList();
                            SpriteData s = spriteData_list.Find((SpriteData data) =>
                            {
                                return data.fileName == file;
                            });

                            mgr.LoadBinSprite(s.fileName, s.fileData, -10);
                        }
                        else
                        {
                            string file = Application.streamingAssetsPath + "/gameui/chara/" + charaRelationData.icon_party_small + ".png";
                            //読み込み
                            mgr.Load(file, -10);
                        }
                        icon.GetItem(ViewItemParts.PartsType.area_item_select).SetActive(true);
                        var image = icon.GetItem(ViewItemParts.PartsType.area_item_select).GetComponent<ImageController>();
                        image.SetupComponent("chara/" + charaRelationData.icon_party_small);
                    }
                    //アイコンを選択したときの処理
                    ButtonController button = icon.GetItem(ViewItemParts.PartsType.item_image_onmouse).GetComponent<ButtonController>();


                    // Clicks that end a drag are ignored; other clicks mark this item as the
                    // enhancement target.
                    button.onUp.AddListener(() =>
                    {
                        if (!dragEvent.dragFlag)
                        {
                            NormalButtonClick("adv02_item_image_onmouse");
                            //残り個数を超えてるかで再度ボタンを押せるかを判断する
                            bool isInteractive = ItemListManager.Instance.ClickItemButton(icon.id, icon.itemid);
                            detailWindow.SetReinforceButtonInteractive(isInteractive);

                            equipReinforceFlag = true;

                            detailWindow.ShowReinforceButton(icon.id);
                            detailWindow.HideRaceIcon();

                            itemIconNum = icon.id;
                            itemId = icon.itemid;
                        }
                    });

                    //アイテムのリストをセットしておく
                    ContentItemManager.Instance.AddItemList(icon);

                    //アイテム側から設定したアイコンナンバーの持ち物ナンバーを取得する
                    itemIconNum = t_item.holdNumber;

                    //アイテム側から設定したアイコンを紐づけておく
                    itemIconList.Add(itemIconNum, icon);
                }

                //ScrollViewにアイテムを追加する
                Vector2 itemSize = new Vector2(64, 64);
                // Each icon is placed as a 64x64 cell inside the item-view area size.
                Vector2 areaSize = new Vector2(DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_area_item_view").areawidth, DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_area_item_view").areaheight);
                scrollView.GetScrollView().AddItem(icon, areaSize, itemSize);
            }

        }
    }
}

/*
 * Builds the shop scene and keeps its buttons, prices, back button and help text in sync on each
 * update. Initialize places the item list area, then sets up the header, detail window, scroll
 * bar, sort, item list and sort dropdown in dependency order, with each later part receiving the
 * earlier ones. It then picks the starting buy or sell mode and fills the list through
 * ChangeSortContent. When gildSetItemFlag is set, the back button stays disabled and only leads to
 * the guild room until held items fit within gildMaxItemValue, which UpdateScene checks.
 */
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace GuildMaster
{
    public class ShopController : UIBaseObjectController
    {
        /// <summary>
        /// These are set in Initialize and then used by UpdateScene and ChangeSortContent, so
        /// Initialize must run first.
        /// </summary>
        private ShopItemList shopItem = null;
        private CommonUI commonUI = null;
        private ShopCommon common = null;
        private ShopSort sort = null;
        private ShopScrollBar scrollBar = null;
        private DropdownController dropdown = null;

        public void Initialize()
        {
            StatusManager.isGameDisplay = true;

            //ウィンドウスクロールのボックスの位置を変更
            double posX = DataBaseHolder_GuildMaster.Instance.GetGUigis(
            "shop_area_shoplist").disp_x;
            double posY = DataBaseHolder_GuildMaster.Instance.GetGUigis(
                            "shop_area_shoplist").disp_y;
            GameObject content = transform.Find("Canvas/shop_area_shoplist").gameObject;
            // A Vector2 converts to a Vector3 with z = 0, so this also zeroes the depth offset.
            content.GetComponent<RectTransform>().anchoredPosition3D = new Vector2((float)posX, (float)posY);


            commonUI = transform.Find("Canvas").GetComponentInChildren<CommonUI>();
            common = transform.Find("Canvas").GetComponentInChildren<ShopCommon>();
            common.Initialize();

            //詳細画面
            DetailWindowCommon detail = FindChild(gameObject, "Canvas/DetailWindowCommon").GetComponent<DetailWindowCommon>();
            detail.Initialize();
            DetailWindowManager.Set(detail, "moredetail_area_shop");

            //ShopItemスクロールビュー定義
            scrollBar = content.GetComponentInChildren<ShopScrollBar>();
            // The scroll bar needs the detail window, sort needs the scroll bar, and the item list
            // needs all three, which fixes this order.
            scrollBar.Initialize(detail);

            //リスト定義
            sort = content.GetComponentInChildren<ShopSort>();
            sort.Initialize(scrollBar);

            //ItemListの初期化
            //アイテムイメージをショップ用に作成してリストに追加する
            shopItem = content.GetComponentInChildren<ShopItemList>();
            shopItem.Initialize(this.GetComponent<ShopController>(), detail, scrollBar, sort);

            //ドロップダウンメニュー定義
            dropdown = content.GetComponentInChildren<DropdownController>();
            ResourceManager resource = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
            // Sprite order matches the dropdown values 0 to 4 in ChangeSortContent: default,
            // receive, price, atk, def.
            Sprite[] spriteList = new Sprite[]
            {
                resource.GetSprite("common/"+DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_sort_drop_default").modulename),
                resource.GetSprite("common/"+DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_sort_drop_receive").modulename),
                resource.GetSprite("common/"+DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_sort_drop_price").modulename),
                resource.GetSprite("common/"+DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_sort_drop_atk").modulename),
                resource.GetSprite("common/"+DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_sort_drop_def").modulename)
            };
            dropdown.Initialize(spriteList);
            //座標系移動
            dropdown.SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_sort").disp_x,
                                DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_sort").disp_y);

            //ボタンが選択されたときのSE
            dropdown.onEnter.AddListener(() =>
            {
                NormalButtonSelect("shop_area_drop_menu");
            });
            //ボタンがクリックされたときのSE
            dropdown.onUp.AddListener(() =>
            {
                NormalButtonClick("shop_area_drop_menu");
            });

            //ギルド長室に戻さないようにする
            if (GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag)
            {
                StatusManager.isShowItemOver = true;
                if (ShopManager.Instance.shopMode == ShopMode.Buy)
                {
                    shopItem.ShopModeChange(scrollBar, sort);
                }
                else
                {
                    ShopManager.Instance.ChangeMode(scrollBar, ShopMode.Sell);
                }
                DialogManager dialog = new DialogManager();

                NoticeWindowController noticeController = dialog.NoticeCreate("mes_shop_sell_number", GameObject.Find("Canvas"));
                if (noticeController != null)
                {
                    //アイテム数をセット
                    int offNumber = ItemListManager.Instance.s_holdItem.Count - GuildStatusManager.Instance.s_guildNowStatus.gildMaxItemValue;
                    noticeController.ChangeMessageText("%v", offNumber.ToString());
                }
                // The back button's click listeners are replaced by one that plays the
                // cmd_btn_back click sound and goes to the guild room; if that record is missing,
                // it returns early and the scene does not change.
                commonUI.SetBackButtonInteractive(false);
                commonUI.GetBackButton().onUp.RemoveAllListeners();
                commonUI.GetBackButton().onUp.AddListener(() =>
                {
                    G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis("cmd_btn_back");

                    if (uigis == null) return;

                    AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_click, 0);
                    AudioManager.Instance.PlaySysSE(0);

                    SceneManager.Instance.SetScene(new GuildSceneController(), SceneManager.FadeType.Black);
                }
                );
            }
            //前回の状態を維持
            else if (ShopManager.Instance.shopMode == ShopMode.Sell)
            {
                shopItem.ShopModeChange(scrollBar, sort);
            }
            //デフォルトセットはBuy
            else
            {
                ShopManager.Instance.ChangeMode(scrollBar, ShopMode.Buy);
            }
            //ドロップダウンメニューが変化したときのイベント追加、親クラスのコントローラで実行するとエラーになるのでこちら
            dropdown.OnValueChanged.AddListener((int value) => ChangeSortContent(ShopManager.Instance.shopMode));


            //ソート内容を表示
            ChangeSortContent(ShopManager.Instance.shopMode);
        }

        //ボタンが選択されたときのイベント
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string key = buttonUigisStr;
            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(key);

            if (uigis == null) return;
            AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_cursor, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        //ボタンがクリックされたときのイベント
        private void NormalButtonClick(string buttonUigisStr)
        {
            string key = buttonUigisStr;
            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(key);

            if (uigis == null) return;
            AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_click, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Runs on every update; each call clears the back button's exit listeners and adds one
        /// that restores this mode's help text, so only one such listener remains.
        /// </summary>
        private void ChangeHelpText(ShopMode shopMode)
        {
            //説明文を変更する
            LoadDatabase loadDatabase = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase;
            if (shopMode == ShopMode.Buy)
            {
                //説明文 買う
                Dialog_msg dialog_msg_data = loadDatabase.GetDialogMsg("info_shop_buy");

                commonUI.GetBackButton().onExit.RemoveAllListeners();
                //戻るボタンなどに、アタッチするデリゲート関数 
                commonUI.GetBackButton().onExit.AddListener(() => ChangeMessage());

                //デリゲート関数内で変更する内容
                void ChangeMessage()
                {
                    commonUI.SetMessageText(dialog_msg_data.message);
                }

                //説明文を表示
                commonUI.SetMessageText(dialog_msg_data.message);
            }
            else
            {
                //説明文 売る
                Dialog_msg dialog_msg_data = loadDatabase.GetDialogMsg("info_shop_sell");

                commonUI.GetBackButton().onExit.RemoveAllListeners();
                //戻るボタンなどに、アタッチするデリゲート関数 
                commonUI.GetBackButton().onExit.AddListener(() => ChangeMessage());

                //デリゲート関数内で変更する内容
                void ChangeMessage()
                {
                    commonUI.SetMessageText(dialog_msg_data.message);
                }

                //説明文を表示
                commonUI.SetMessageText(dialog_msg_data.message);
            }
        }

        //ソートした場合、すべてリストを作り直す
        public void ChangeSortContent(ShopMode mode)
        {

            List<UIBaseObjectController> sortItemList = new List<UIBaseObjectController>();
            int dropValue = dropdown.GetValue();

            List<ShopItemImage> shopItemImageList = new List<ShopItemImage>();
            switch (dropValue)
            {
                case 0:
                    shopItemImageList = ContentItemManager.Instance.SortShopItem(StatusSortType.Default, mode);
                    break;
                case 1:
                    shopItemImageList = ContentItemManager.Instance.SortShopItem(StatusSortType.Receive, mode);
                    break;
                case 2:
                    shopItemImageList = ContentItemManager.Instance.SortShopItem(StatusSortType.Price, mode);
                    break;
                case 3:
                    shopItemImageList = ContentItemManager.Instance.SortShopItem(StatusSortType.Atk, mode);
                    break;
                case 4:
                    shopItemImageList = ContentItemManager.Instance.SortShopItem(StatusSortType.Def, mode);
                    break;
            }

            // Items are copied into a base-typed list because ItemReset takes
            // List<UIBaseObjectController> and List<T> is not covariant.
            foreach (ShopItemImage shopItemImage in shopItemImageList)
            {
                sortItemList.Add(shopItemImage);
            }
            // Each mode has its own scroll view, indexed by the mode's integer value.
            scrollBar.scrollView[(int)mode].ItemReset(sortItemList);
        }

        /// <summary>
        /// Calls the item list's cancel handler for the mode active when the controller is
        /// destroyed; any mode other than Buy or Sell calls neither.
        /// </summary>
        protected override void OnDestroy()
        {
            if (ShopManager.Instance.shopMode == ShopMode.Buy)
            {
                ItemListManager.Instance.NotbuyBackButtonClick();
            }
            else if (ShopManager.Instance.shopMode == ShopMode.Sell)
            {
                ItemListManager.Instance.NotsellBackButtonClick();
            }
        }

        //シーンの更新処理
        public void UpdateScene()
        {
            //ボタンのインタラクティブ
            shopItem.SetButtonInteractive();
            //値段が毎フレーム増減するため、Updateで更新する
            shopItem.SetItemPrice();


            // The lock lifts when the count is at or below the max. Example: max 20 with 20 held
            // passes, 21 does not. The flag is not cleared here, so this runs again on every later
            // update.
            if (GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag && GuildStatusManager.Instance.s_guildNowStatus.gildMaxItemValue >= ItemListManager.Instance.s_holdItem.Count)
            {
                StatusManager.isShowItemOver = false;
                StatusManager.isRightClickReturnScene = true;
                commonUI.SetBackButtonInteractive(true);
            }

            //説明文
            ChangeHelpText(ShopManager.Instance.shopMode);

        }
    }
}

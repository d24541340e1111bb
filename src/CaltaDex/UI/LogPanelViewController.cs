/*
 * Drives the backlog screen. SetupComponent lays out the background, ten numbered images, the
 * scrollbar and five buttons from database rows under the backlog/ folder, and wires their sounds
 * and scroll actions. Entries are added one LogPanelController at a time under the Content object
 * and tracked in logPanelList, which callers clear or delete by index. Scrolling either sets the
 * Scrollbar value, stepping it by a configured amount or jumping to 1 or 0, or goes through
 * SetNormalizePosition on the ScrollRect. scrollFlag and dragFlag together make the knob's hover
 * sound play once per hover.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System.IO;
using CaltaDex.System;

namespace CaltaDex.UI
{
    /// @cond  非表示化

    /// <summary>
    /// バックログ画面処理クラス :: バックログ画面コントローラー 
    /// </summary>
    public class LogPanelViewController : UIBaseObjectController
    {
        /// <summary>
        /// ログ一覧(ページ単位で保持)
        /// </summary>
        List<LogPanelController> logPanelList;

        /// <summary>
        /// 戻るボタン
        /// </summary>
        ButtonController backButton;

        /// <summary>
        /// スクロールビュー
        /// </summary>
        ScrollRect scrollRect;

        /// <summary>
        /// スクロールバー
        /// </summary>
        Scrollbar scrollbar;

        /// <summary>
        /// スクロールバーコントローラー
        /// </summary>
        ScrollbarController scrollbarController;

        /// <summary>
        /// 選択肢毎の親要素オブジェクト
        /// </summary>
        GameObject content;

        #region バックログ
        /// <summary>
        /// バックログイメージ
        /// </summary>
        ImageController[] adv_backlog_image;

        /// <summary>
        /// バックログイメージ最大数
        /// </summary>
        const int BacklogImageMax = 10;

        /// <summary>
        /// バックログの一番子の要素のバスのツリー名
        /// </summary>
        const string LastDirectoryName = "backlog/";

        /// <summary>
        /// スクロールバーフラグ
        /// </summary>
        bool scrollFlag;

        /// <summary>
        /// ドラッグしているかフラグ
        /// </summary>
        bool dragFlag;

        /// <summary>
        /// 選択時イベント
        /// </summary>
        public UnityEvent onEnter = new UnityEvent();

        /// <summary>
        /// 初期化処理 :: スクロールビュー初期化
        /// </summary>
        public override void SetupComponent(string imageUIName)
        {
            // Base setup runs first. Everything below expects the transform to have Content, bg,
            // Scrollbar, BackButton and the scroll button children.
            base.SetupComponent(imageUIName);

            // 選択肢の親要素を検索
            content = transform.Find("Content").gameObject;

            // バックログ表示開始X座標を修正
            double x = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("adv_area_backlog_view").uigisinitialX;            
            // Only X comes from the adv_area_backlog_view row; Y and Z are set to 0.
            content.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)x, 0);

            //==========================================================================
            // バックログBG
            var adv_bg = gameObject.transform.Find("bg").GetComponent<ImageController>();
            System.DBUtility.GetInstance().UISetupFromDB(adv_bg, LastDirectoryName, "adv_backlog_bg");
            //==========================================================================

            // 画像
            adv_backlog_image = new ImageController[BacklogImageMax];

            // 画像ファイルセットアップ
            for (int i = 0; i < adv_backlog_image.Length; ++i)
            {
                // Children adv_backlog_image1 to adv_backlog_image10 match database rows of the
                // same name, so array slot i holds image i+1.
                int index = i + 1; 

                var _adv_backlog_image = gameObject.transform.Find("adv_backlog_image" + index).GetComponent<ImageController>();
                // A slot stays null when the found child has no ImageController.
                if(_adv_backlog_image != null)
                {
                    System.DBUtility.GetInstance().UISetupFromDB(_adv_backlog_image, LastDirectoryName, "adv_backlog_image" + index);
                    adv_backlog_image[i] = _adv_backlog_image;
                }
            }
            // スクロールビューの取得
            if (!scrollRect)
            {
                // The ScrollRect is cached only when not already set, so repeated setup keeps the
                // first one found.
                scrollRect = GetComponent<ScrollRect>();
            }

            // バックログページリストの初期化
            logPanelList = new List<LogPanelController>();

            // リソースファイル取得
            var mgr = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            // スクロールバーコントローラーの初期化
            scrollbar = gameObject.transform.Find("Scrollbar").GetComponent<Scrollbar>();
            UiDataSourse uigis_scrollbar = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("adv_backlog_bar");            

            // スクロールバー本体
            string str = uigis_scrollbar.uigismodulename;
            // The sprite key is the folder plus the row's module name, i.e. backlog/ followed by
            // uigismodulename.
            scrollbar.GetComponent<Image>().sprite = mgr.GetSprite(LastDirectoryName + str);
            double scrollbar_x = uigis_scrollbar.uigisdispX;
            double scrollbar_y = uigis_scrollbar.uigisdispY;
            // Position and size come from the adv_backlog_bar row's display coordinates and area
            // size, cast from double to float.
            scrollbar.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)scrollbar_x, (float)scrollbar_y);
            // スクロールバーのサイズ
            double wid_scrollbar = uigis_scrollbar.uigisareawidth;
            double hei_scrollbar = uigis_scrollbar.uigisareaheight;
            scrollbar.GetComponent<RectTransform>().sizeDelta = new Vector2((float)wid_scrollbar, (float)hei_scrollbar);

            // ノブ
            string str_knob = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("adv_backlog_bar_knob").uigismodulename;
            // The knob is given its _off sprite variant; the knob row supplies only the module
            // name.
            scrollbar.transform.Find("Sliding Area").GetComponentInChildren<Image>().sprite = mgr.GetSprite(LastDirectoryName + str_knob + "_off");

            scrollbarController = gameObject.transform.Find("Scrollbar").GetComponent<ScrollbarController>();
            scrollbarController.SetupComponent(scrollbar);

            scrollbarController.onEnter.AddListener(delegate
            {
                // Hovering over the knob plays the cursor sound through ScrollButtonSelect, which
                // scrollFlag limits to once per hover.
                ScrollButtonSelect("adv_backlog_bar_knob");
            });

            scrollbarController.onDrag.AddListener(delegate
            {                
                dragFlag = true;
            });

            scrollbarController.onExit.AddListener(delegate
            {
                // Leaving the bar rearms the hover sound only when no drag is in progress. If the
                // pointer leaves mid-drag, scrollFlag stays set, so the next enter is silent and
                // the exit after it rearms the sound.
                if(!dragFlag)
                    scrollFlag = false;
            });

            scrollbarController.onEndDrag.AddListener(delegate
            {
                dragFlag = false;
            });

            // 戻るボタン
            backButton = gameObject.transform.Find("BackButton").GetComponent<ButtonController>();

            System.DBUtility.GetInstance().UISetupFromDB(backButton, LastDirectoryName, "adv_backlog_btn_back");

            // BackButton_Click runs before the click-sound listener added below, because
            // UnityEvent calls listeners in the order they were added.
            backButton.onUp.AddListener(BackButton_Click);
            
            backButton.onEnter.AddListener(delegate
            {
                NormalButtonSelect("adv_backlog_btn_back");
            });

            backButton.onUp.AddListener(delegate
            {
                ButtonClick("adv_backlog_btn_back");
            });


            // リピートボタン
            RepeatButtonController scrollTopButton = gameObject.transform.Find("ScrollUPButton/TopButton").GetComponent<RepeatButtonController>();
            RepeatButtonController scrollUpButton = gameObject.transform.Find("ScrollUPButton/UPButton").GetComponent<RepeatButtonController>();
            RepeatButtonController scrollUnderButton = gameObject.transform.Find("ScrollDownButton/UnderButton").GetComponent<RepeatButtonController>();
            RepeatButtonController scrollDownButton = gameObject.transform.Find("ScrollDownButton/DownButton").GetComponent<RepeatButtonController>();


            // =========================================
            // 画像の設定
            System.DBUtility.GetInstance().UISetupFromDB(scrollTopButton, LastDirectoryName, "adv_backlog_top");
            System.DBUtility.GetInstance().UISetupFromDB(scrollUpButton, LastDirectoryName, "adv_backlog_up");
            System.DBUtility.GetInstance().UISetupFromDB(scrollUnderButton, LastDirectoryName, "adv_backlog_bottom");
            System.DBUtility.GetInstance().UISetupFromDB(scrollDownButton, LastDirectoryName, "adv_backlog_down");

            // ================================================
            // 一番上へスクロールボタン
            // ================================================
            scrollTopButton.onUp.AddListener(ScrollTopButton_Click);

            scrollTopButton.onEnter.AddListener(delegate
            {
                NormalButtonSelect("adv_backlog_top");
            });

            scrollTopButton.onUp.AddListener(delegate
            {
                ButtonClick("adv_backlog_top");
            });

            // ================================================
            // 上へスクロールボタン
            // ================================================
            scrollUpButton.onUp.AddListener(ScrollUpButton_Click);

            scrollUpButton.onEnter.AddListener(delegate
            {
                NormalButtonSelect("adv_backlog_up");
            });

            scrollUpButton.onUp.AddListener(delegate
            {
                ButtonClick("adv_backlog_up");
            });

            // Up and down also repeat on long press with the same step as a click; top and bottom
            // have no long-press handler.
            scrollUpButton.onLongPress.AddListener(ScrollUpButton_LongPress);

            // ================================================
            // 下へスクロールボタン
            // ================================================
            scrollDownButton.onUp.AddListener(ScrollDownButton_Click);

            scrollDownButton.onEnter.AddListener(delegate
            {
                NormalButtonSelect("adv_backlog_down");
            });

            scrollDownButton.onUp.AddListener(delegate
            {
                ButtonClick("adv_backlog_down");
            });

            scrollDownButton.onLongPress.AddListener(ScrollDownButton_LongPress);

            // ================================================
            // 一番下へスクロールボタン
            // ================================================
            scrollUnderButton.onUp.AddListener(ScrollUnderButton_Click);

            scrollUnderButton.onEnter.AddListener(delegate
            {
                NormalButtonSelect("adv_backlog_bottom");
            });

            scrollUnderButton.onUp.AddListener(delegate
            {
                ButtonClick("adv_backlog_bottom");
            });
        }

        /// <summary>
        /// ページ追加処理
        /// </summary>
        /// <param name="data">バックログデータ</param>
        public void AddLogPanel(BackLogData data)
        { 
            // The name passed is this object's name plus the current count, so the third entry of
            // an object named LogView gets LogView2. Content is looked up again here instead of
            // read from the content field.
            LogPanelController obj = UIManager.Create<LogPanelController>(transform.Find("Content").gameObject, name + logPanelList.Count, string.Empty, false);

            int wid = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("adv_area_backlog_plate").uigisareawidth;
            int hei = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("adv_area_backlog_plate").uigisareaheight;
            
            // Every panel gets the same size from the adv_area_backlog_plate row, which is looked
            // up once for width and once for height.
            obj.GetComponent<RectTransform>().sizeDelta = new Vector2((float)wid, (float)hei);

            obj.SetLogData(data);
            // The list keeps insertion order, so index k is the k-th panel added, the index
            // LogPanel_Delete expects.
            logPanelList.Add(obj);
        }
        
        /// <summary>
        /// ページ移動処理
        /// </summary>
        public void SetNormalizePosition(float value)
        {
            // ScrollRect uses 0 for the bottom and 1 for the top of the vertical range. This
            // writes the ScrollRect directly, while the buttons move the Scrollbar.
            scrollRect.verticalNormalizedPosition = value;
        }

        /// <summary>
        /// ページクリア処理
        /// </summary>
        public void LogPanel_Clear()
        {
            // This only drops the references. Panel GameObjects stay under Content unless
            // LogPanel_Delete destroyed them, and new panels are named again from count 0.
            logPanelList.Clear();
        }

        /// <summary>
        /// ページ削除処理
        /// </summary>
        public void LogPanel_Delete(int index)
        {
            // Destroy removes the GameObject at the end of the frame but leaves its list entry, so
            // other indices stay valid. Afterwards the entry compares equal to null under Unity's
            // object equality.
            Destroy(logPanelList[index].gameObject);
        }
        #endregion バックログ

        #region 各種ボタンの操作
        /// <summary>
        /// ボタンが選択されたときの処理
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string sceneStr = buttonUigisStr;
            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse dataSourse = dataBaseHolder.GetUigis(sceneStr);
             
            AudioManager.Instance.TestSysSeSetUp(dataSourse.uigissndcursorfilename, 0);
            AudioManager.Instance.PlaySysSE(0);
        }
        #endregion

        #region スクロールバー操作
        /// <summary>
        /// ボタンが選択されたときの処理
        /// </summary>
        /// <remarks>
        /// スクロールバーのノブが選択されたときに選択音を鳴らすメソッド
        /// </remarks>
        /// <param name="buttonUigisStr">ボタンUIGISの文字列</param>
        private void ScrollButtonSelect(string buttonUigisStr)
        {
            // The first enter plays the sound and sets the flag; further enters stay silent until
            // onExit clears it.
            if (scrollFlag)
                return;
            
            scrollFlag = true;

            string sceneStr = buttonUigisStr;
            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse dataSourse = dataBaseHolder.GetUigis(sceneStr);

            AudioManager.Instance.TestSysSeSetUp(dataSourse.uigissndcursorfilename, 0);
            AudioManager.Instance.PlaySysSE(0);
        }
        #endregion
        #region 各種ボタンの操作
        /// <summary>
        /// ボタン選択音
        /// </summary>
        private void ButtonClick(string buttonUigisStr)
        {
            string sceneStr = buttonUigisStr;
            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse dataSourse = dataBaseHolder.GetUigis(sceneStr);

            AudioManager.Instance.TestSysSeSetUp(dataSourse.uigissndclickfileName, 0);
            // The click and cursor sounds share SE slot 0; this one uses the row's click sound
            // file.
            AudioManager.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// 戻るボタン処理
        /// </summary>
        private void BackButton_Click()
        {
            // デフォルトセリフ送りの許可
            StatusManager.isNotUserAction = false;

            // バックログ確認時の戻るボタンの時のみ
            if (StatusManager.isShowBacklog)
                SystemUtility.GetInstance().BackButton_Click(AdvSystem.SceneManager.FadeType.None);
        }
        #endregion

        #region リピートボタンの操作
        /// <summary>
        /// スクロールアップ(トップボタン)
        /// </summary>
        void ScrollTopButton_Click()
        {
            // Scrollbar.value is clamped to the range 0 to 1, so 1 is one end of the bar; the
            // under button uses 0 for the other end.
            scrollbar.value = 1f;
        }

        /// <summary>
        /// スクロールアップ
        /// </summary>
        void ScrollUpButton_Click()
        {
            // The Sysconf step is added and Unity clamps the result: 0.95 plus a step of 0.1 gives
            // 1, not 1.05.
            scrollbar.value += Sysconf.Instance.BACKLOG_VIEW_SCROLL_VALUE;
        }

        /// <summary>
        /// スクロールアップ(長押し時)
        /// </summary>
        void ScrollUpButton_LongPress()
        {
            // The repeat button calls this repeatedly while held, each call moving by the same
            // step as a click.
            scrollbar.value += Sysconf.Instance.BACKLOG_VIEW_SCROLL_VALUE;
        }

        /// <summary>
        /// スクロールダウン
        /// </summary>
        void ScrollDownButton_Click()
        {
            // Subtracting past 0 clamps to 0: 0.05 minus a step of 0.1 gives 0.
            scrollbar.value -= Sysconf.Instance.BACKLOG_VIEW_SCROLL_VALUE;
        }

        /// <summary>
        /// スクロールダウン(長押し時)
        /// </summary>
        void ScrollDownButton_LongPress()
        {
            scrollbar.value -= Sysconf.Instance.BACKLOG_VIEW_SCROLL_VALUE;
        }

        /// <summary>
        /// 一番下までスクロール(アンダーボタン)
        /// </summary>
        void ScrollUnderButton_Click()
        {
            scrollbar.value = 0f;
        }
        #endregion
    }
    /// @endcond
}

/*
 * Drives the combined save and load screen. Initialize finds the shared UI under the CommonSystem
 * child and picks the save or load child controller from the scene type the scene manager reports.
 * It then hooks that controller's file panels and builds page buttons for both tabs. The child
 * controllers and the two page-button groups are kept in lists indexed 0 for save and 1 for load,
 * the same numbering as PageType, so (int)pageType picks entries directly. Tab toggles go to
 * PageTab_ValueChange, which swaps the visible page view and carries the current page over from
 * the other controller; page toggles go to PageView_Change, which plays a click sound and tells
 * the active controller to change page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace CaltaDex.UI
{
    /// <summary>
    /// セーブ、ロードの制御
    /// </summary>
    public class SaveLoadController : UIBaseObjectController
    {
        //ページタイプ
        public enum PageType
        {
            /// <summary>
            /// These values match the list positions in saveloadController and pageView, so
            /// (int)pageType is used directly as an index there.
            /// </summary>
            Save = 0,
            Load,
        }
        /// <summary>
        /// Tab currently shown. Initialize sets it from the scene type, and PageTab_ValueChange
        /// updates it.
        /// </summary>
        private PageType pageType;
        /// <summary>
        /// After Initialize this holds the SaveController at 0 and the LoadController at 1.
        /// Initialize replaces the list.
        /// </summary>
        private List<SaveLoadBase> saveloadController = new List<SaveLoadBase>();
        /// <summary>
        /// Page count of the controller handled by the last Init_PageButton call. Initialize calls
        /// it for the current tab last, so it ends as that tab's count.
        /// </summary>
        public int PageMax;

        private Transform commonSystem;
        private RadioButtonController pageTab;   //タブ
        /// <summary>
        /// Page-button groups for save (0) and load (1), filled by Init_PageButton.
        /// </summary>
        private List<RadioButtonController> pageView;
        private SystemCommonUI systemCommonUI;

        //参照するディレクトリ名
        const string LastDirectryName = "file/";

        //クラスの破棄
        override protected void OnDestroy()
        {
            // Clears the shared status flag so it does not stay set after this screen is
            // destroyed.
            StatusManager.isNotAdvSceneBack = false;

            pageTab = null;
            pageView.Clear();
            pageView = null;

            saveloadController.Clear();
            saveloadController = null;

            systemCommonUI = null;
            commonSystem = null;
        }

        //初期化
        public void Initialize()
        {
            //common
            commonSystem = this.transform.Find("CommonSystem").transform;
            systemCommonUI = commonSystem.Find("SystemCommonUI").GetComponent<SystemCommonUI>();
            // The shared header and back UI use the same directory prefix as the rest of this
            // screen.
            systemCommonUI.Initialize(LastDirectryName, "sl");
            //戻るボタン説明用ウィンドウのテキスト
            if (StatusManager.isGameDisplay == false)//ゲーム画面に遷移している場合は下記処理を行わない
                systemCommonUI.BackButton.onUp.AddListener(() =>
                {
                    //コマンド操作禁止である場合は下記処理を行わない
                    if (StatusManager.isNotUserAction == true)
                        return;

                    // The back button shows the adventure scene's message window again; if no
                    // AdventureSceneController exists, the press does nothing here. This listener
                    // is only added when isGameDisplay was false at Initialize time.
                    GameObject ADVSystemObj = GameObject.Find("AdventureSceneController");
                    if (ADVSystemObj == null)
                        return;

                    //メッセージウィンドウを表示
                    Transform UIObj = ADVSystemObj.transform.Find("MessageWindowObject").Find("UIObject");
                    UIObj.gameObject.SetActive(true);
                    // Keeps the shared flag in line with the window just made visible.
                    StatusManager.isShowMessageWindow = true;
                });

            //カレントのページタイプから各コントローラーを初期化
            int index = -1;
            // index stays -1 unless the scene type is Save or Load, and the list access below
            // needs 0 or 1, so Initialize expects to run only for those two scene types.
            if (SingletonMonoBehaviour<AdvSystem.SceneManager>.Instance.GetSceneType() == AdvSystem.SceneManager.TabType.Save)
            {
                index = 0;
                pageType = PageType.Save;
            }
            else if (SingletonMonoBehaviour<AdvSystem.SceneManager>.Instance.GetSceneType() == AdvSystem.SceneManager.TabType.Load)
            {
                index = 1;
                pageType = PageType.Load;
            }

            // The order of these adds fixes the mapping 0 = save, 1 = load; only the controller
            // for the current tab gets Initialize here.
            saveloadController = new List<SaveLoadBase>();
            saveloadController.Add(GetComponentInChildren<SaveController>());
            saveloadController.Add(GetComponentInChildren<LoadController>());
            saveloadController[index].Initialize();

            //タブの親設定
            pageTab = commonSystem.Find("PageTab").GetComponent<RadioButtonController>();
            //UIテキスト初期化
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(pageTab, LastDirectryName, new string[] { "sl_btn_save", "sl_btn_load" });
            //タブ切り替えイベント関数追加
            pageTab.SetAddListener(PageTab_ValueChange);
            //ロード画面からセーブ画面を開こうとすると、いつのまにか開いている処理への対策
            if (StatusManager.isSceneFromTitle == true)
                pageTab.GetToggleButton(0).SetInteractive(false);

            //ファイルパネルの初期化
            Init_FilePanel(index);
            saveloadController[index].UpdateNewIcon();

            //ページ切り替えボタンの初期化
            pageView = new List<RadioButtonController>() { new RadioButtonController(), new RadioButtonController() };
            // The other tab's buttons are built first and the current tab's last, so PageMax ends
            // with the current tab's page count. Example: on the load screen index is 1, so
            // Init_PageButton(0) runs before Init_PageButton(1).
            Init_PageButton(1 - index);
            Init_PageButton(index);
            // Turns on the page button that matches the current tab's current page.
            Init_PageView(index);

            //背景画像
            var backGround = commonSystem.Find("BackGround").GetComponent<ImageController>();
            //カレントシーンから起動するタブを切り替える
            switch (SingletonMonoBehaviour<AdvSystem.SceneManager>.Instance.GetSceneType())
            {
                // Starting on save hides the load controller, turns on the save tab toggle, and
                // shows only the save page view and save tab name image.
                case AdvSystem.SceneManager.TabType.Save:
                    CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(backGround, LastDirectryName, "sl_main_bg_save");
                    saveloadController[1].gameObject.SetActive(false);
                    saveloadController[1].gameObject.SetActive(false);
                    pageType = PageType.Save;
                    // If the listener added through SetAddListener fires here, PageTab_ValueChange
                    // returns early, because pageType was already set to Save on the line before.
                    pageTab.GetToggleButton(0).ToggleComponent.isOn = true;
                    commonSystem.Find("PageViewSave").gameObject.SetActive(true);
                    commonSystem.Find("PageViewLoad").gameObject.SetActive(false);
                    commonSystem.Find("PageTabSaveName").gameObject.SetActive(true);
                    commonSystem.Find("PageTabLoadName").gameObject.SetActive(false);
                    var saveBackGround = commonSystem.Find("PageTabSaveName").GetComponent<ImageController>();
                    CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(saveBackGround, LastDirectryName, "tab_bg_save");
                break;

                // Starting on load mirrors the save case: it hides the save controller and shows
                // only the load page view and load tab name image.
                case AdvSystem.SceneManager.TabType.Load:
                    CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(backGround, LastDirectryName, "sl_main_bg_load");
                    saveloadController[0].gameObject.SetActive(false);
                    saveloadController[0].gameObject.SetActive(false);
                    pageType = PageType.Load;
                    // As in the save case, pageType is already Load, so a tab listener raised by
                    // this change returns early.
                    pageTab.GetToggleButton(1).ToggleComponent.isOn = true;
                    commonSystem.Find("PageViewSave").gameObject.SetActive(false);
                    commonSystem.Find("PageViewLoad").gameObject.SetActive(true);
                    commonSystem.Find("PageTabSaveName").gameObject.SetActive(false);
                    commonSystem.Find("PageTabLoadName").gameObject.SetActive(true);
                    var loadBackGround = commonSystem.Find("PageTabLoadName").GetComponent<ImageController>();
                    CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(loadBackGround, LastDirectryName, "tab_bg_load");
                    break;
            }
            //クリック許可
            StatusManager.isCanNotClick = false;
        }

        //ファイルパネルの初期化
        private void Init_FilePanel(int index)
        {
            //ファイルを選択している場合の表示情報
            for (int i = 0; i < saveloadController[index].GetFilePanelViewList().Count; ++i)
            {
                // Walks every file panel on every page of the chosen controller; only that
                // controller's panels get these hooks.
                for (int j = 0; j < saveloadController[index].GetFilePanelViewList()[i].FilePanelList.Count; ++j)
                {
                    //セーブパネルの選択時処理
                    saveloadController[index].GetFilePanelViewList()[i].FilePanelList[j].onPanelCursor.AddListener(() =>
                    {
                        // Hovering a panel shows the save or load plate help text.
                        PanelSelect();
                    });

                    //セーブパネルの外れた時の処理
                    saveloadController[index].GetFilePanelViewList()[i].FilePanelList[j].onPanelExit.AddListener(() =>
                    {
                        // Leaving a panel clears the help text.
                        PanelExit();
                    });

                    //削除アイコンの選択時処理
                    var DeleteButton = saveloadController[index].GetFilePanelViewList()[i].FilePanelList[j].transform.Find("ForePanel").Find("DeleteIcon").GetComponent<RepeatButtonController>();
                    // Sets the hover help for the delete icon. Whether the icon is shown comes
                    // from the visible flag of the sl_btn_trush entry.
                    systemCommonUI.HelpWindow.SetEnterShowText("データを削除します。", DeleteButton);
                    var DataBase1 = GameManager.Instance.AdvSystemCore.DatabaseHolder;
                    UiDataSourse DataSource1 = DataBase1.GetUigis("sl_btn_trush");
                    DeleteButton.SetActive(DataSource1.uigisvisible);
                    //データ交換アイコンの選択時処理
                    var DataChangeButton = saveloadController[index].GetFilePanelViewList()[i].FilePanelList[j].transform.Find("ForePanel").Find("DataChangeIcon").GetComponent<RepeatButtonController>();
                    // The exchange icon gets the same treatment, with its visibility taken from
                    // sl_btn_move.
                    systemCommonUI.HelpWindow.SetEnterShowText("データを交換します", DataChangeButton);
                    var DataBase2 = GameManager.Instance.AdvSystemCore.DatabaseHolder;
                    UiDataSourse DataSource2 = DataBase2.GetUigis("sl_btn_move");
                    DataChangeButton.SetActive(DataSource2.uigisvisible);
                    //データロックアイコンの選択時処理
                    var DataLockButton = saveloadController[index].GetFilePanelViewList()[i].FilePanelList[j].transform.Find("ForePanel").Find("DataLockIcon").GetComponent<ToggleButtonController>();
                    // The lock icon is a toggle rather than a repeat button, and its visibility is
                    // taken from sl_btn_lock.
                    systemCommonUI.HelpWindow.SetEnterShowText("データをロック、またはロック解除をします（ロック中はデータの上書き、交換、削除ができません）。", DataLockButton);
                    var DataBase3 = GameManager.Instance.AdvSystemCore.DatabaseHolder;
                    UiDataSourse DataSource3 = DataBase3.GetUigis("sl_btn_lock");
                    DataLockButton.SetActive(DataSource3.uigisvisible);
                }
            }
        }

        //ページ切り替えボタンの初期化
        private void Init_PageButton(int index)
        {
            //現在タブのページ切り替えボタン変数を確定させる
            string buttonParent = string.Empty;
            // Index 0 maps to the PageViewSave object and 1 to PageViewLoad.
            if (index == 0)
                buttonParent = "Save";
            else if (index == 1)
                buttonParent = "Load";

            //CahceしたAsset、GameobjectのUIPageView変数を使用する
            var pageTabButton = commonSystem.Find("PageView" + buttonParent).GetComponent<RadioButtonController>();

            //現在タブのページ数そのものを作る
            PageMax = saveloadController[index].PageNum;
            // DB keys are added in the same order the buttons are created below.
            List<string> PageNamesFromDB = new List<string>();

            //各ページボタン登録
            for (int i = 0; i < PageMax; ++i)
            {
                ToggleButtonController button = null;

                var resultIndex = i + 1;
                // The last slot is the quick-save panel, and the earlier slots are numbered from
                // 1. Example: PageNum 5 gives Panel1 to Panel4 and QuickPanel, with keys
                // sl_btn_pageno1 to sl_btn_pageno4 and sl_btn_quick.
                if (resultIndex == PageMax)//プレハブ名を先に作る
                {
                    button = UIManager.Create<ToggleButtonController>(pageTabButton.gameObject, "QuickPanel");
                    PageNamesFromDB.Add("sl_btn_quick");

                    //ページ切り替えボタン説明用UI表示（onEnter)
                    button.onEnter.AddListener(() => ButtonSelect("sl_btn_quick"));
                }
                else
                {
                    button = UIManager.Create<ToggleButtonController>(pageTabButton.gameObject, "Panel" + resultIndex);
                    //dbテキスト登録
                    int buttonIndex = resultIndex;
                    // buttonIndex is a per-iteration copy, so each hover listener shows the help
                    // for its own page number.
                    button.onEnter.AddListener(() => ButtonSelect("sl_btn_pageno" + buttonIndex));
                    PageNamesFromDB.Add("sl_btn_pageno" + resultIndex);
                }
            }
            //プレハブから作成してdbの参照先をディレクトリ数分取得する
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(pageTabButton, LastDirectryName, PageNamesFromDB.ToArray());
            //タブ切り替え時のイベント関数追加
            pageTabButton.SetAddListener(PageView_Change);
            // Stores the group so PageView_Change and PageTab_ValueChange can find it by tab
            // index.
            pageView[index] = pageTabButton;
        }

        //ページ切り替えボタンの初期化
        private void Init_PageView(int index)
        {
            // The toggle list order is expected to match page numbers: the active toggle is turned
            // off, then the toggle at the controller's current page is turned on.
            int currentPage = saveloadController[index].GetCurrentPage();
            FilePanelViewController pageView = saveloadController[index].GetFilePanelViewList()[currentPage];

            var AllPageButton = this.pageView[index];
            //一括解除
            var test = AllPageButton.GetActiveToggleComponent();
            this.pageView[index].GetActiveToggleComponent().SetIsOn(false);
            this.pageView[index].ToggleButtonList[currentPage].SetIsOn(true);
        }

        //毎フレーム更新
        public void UpdateScene()
        {
            //右クリックでメインに戻る処理
            //コマンド操作禁止である場合は下記処理を行わない
            if (StatusManager.isGameDisplay == false && StatusManager.isNotUserAction == false)
                if (Input.GetMouseButtonDown(1)) // 0で左クリック、1で右クリック、2でホイールクリック
                {
                    //ゲーム画面に遷移している場合の処理は別で行う
                    if (StatusManager.isGameDisplay == false)
                    {
                        // The right mouse button acts like the back button and brings back the
                        // adventure scene's message window. This only happens outside the game
                        // display and while user actions are allowed.
                        GameObject ADVSystemObj = GameObject.Find("AdventureSceneController");
                        if (ADVSystemObj == null)
                            return;

                        //メッセージウィンドウを表示
                        Transform UIObj = ADVSystemObj.transform.Find("MessageWindowObject").Find("UIObject");
                        UIObj.gameObject.SetActive(true);
                        StatusManager.isShowMessageWindow = true;
                    }
                    else
                    {
                        SystemUtility.GetInstance().BackButton_Click(AdvSystem.SceneManager.FadeType.Black);
                    }
                }
        }

        //パネル選択時処理
        private void PanelSelect()
        {
            // Picks the plate help text from the scene type the scene manager reports: Save gives
            // sl_btn_saveplate, and any other type gives sl_btn_loadplate.
            if (SingletonMonoBehaviour<AdvSystem.SceneManager>.Instance.GetSceneType() == AdvSystem.SceneManager.TabType.Save)
            {
                var DataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder;
                UiDataSourse DataSource = DataBase.GetUigis("sl_btn_saveplate");

                systemCommonUI.HelpWindow.helpWindowText.SetText(DataSource.uigishelptext);
            }
            else
            {
                var DataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder;
                UiDataSourse DataSource = DataBase.GetUigis("sl_btn_loadplate");

                systemCommonUI.HelpWindow.helpWindowText.SetText(DataSource.uigishelptext);
            }
        }

        //パネル外れた時の処理
        private void PanelExit()
        {
            systemCommonUI.HelpWindow.helpWindowText.SetText(string.Empty);
        }

        //ボタン選択時のセット処理(onEnter)
        private void ButtonSelect(string buttonUigisStr)
        {
            // Hover feedback for page buttons: shows the entry's help text and plays its cursor
            // sound.
            var DataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse DataSource = DataBase.GetUigis(buttonUigisStr);

            systemCommonUI.HelpWindow.helpWindowText.SetText(DataSource.uigishelptext);
            AudioManager.Instance.TestSysSeSetUp(DataSource.uigissndcursorfilename);
            AudioManager.Instance.PlaySysSE();
        }

        //フォいる保存時のボタンクリック処理(onUp)
        private void ButtonClick(string buttonUigisStr)
        {
            var DataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse DataSource = DataBase.GetUigis(buttonUigisStr);

            AudioManager.Instance.TestSysSeSetUp(DataSource.uigissndclickfileName);
            AudioManager.Instance.PlaySysSE();
        }

        //ページ切り替えボタン押下時処理
        public void PageView_Change(bool value)
        {
            // Calls with false are ignored, so only a toggle turning on leads to a page change.
            if (value == false)
                return;

            // pageType picks the button group of the visible tab.
            int assetIndex = pageView[(int)pageType].GetActiveToggleIndex();

            int num = pageView[(int)pageType].ToggleButtonList.Count;
            int index = assetIndex + 1;

            var DataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            // The last toggle is the quick panel. Example: with 5 toggles, active index 4 gives
            // index 5, which equals num, so the quick entry's click sound is used; active index 1
            // gives sl_btn_pageno2.
            if (num != index)
            {
                // During a fade this returns before the sound and before ChangePage at the end, so
                // the page also stays as it was.
                UiDataSourse DataSource = DataBase.GetUigis("sl_btn_pageno" + index);

                //フェード中はクリックサウンドはならない
                if (AdvSystem.SceneManager.Instance.IsFading == true)
                    return;

                AudioManager.Instance.TestSysSeSetUp(DataSource.uigissndclickfileName);
                AudioManager.Instance.PlaySysSE();
            }
            else
            {
                UiDataSourse DataSource = DataBase.GetUigis("sl_btn_quick");

                //フェード中はクリックサウンドはならない
                if (AdvSystem.SceneManager.Instance.IsFading == true)
                    return;

                AudioManager.Instance.TestSysSeSetUp(DataSource.uigissndclickfileName);
                AudioManager.Instance.PlaySysSE();
            }
            // Passes the zero-based toggle index straight through as the page number.
            saveloadController[(int)pageType].ChangePage(assetIndex);
         }

        //セーブ、ロード画面切り替え時処理
        private void PageTab_ValueChange(bool value)
        {
            // Only the tab being turned on is handled.
            if (value == false)
                return;

            // Toggle 0 is save and 1 is load; picking the tab already shown returns without
            // changes.
            int index = pageTab.GetActiveToggleIndex();
            switch (index)
            {
                case 0://セーブ
                    {
                        if (pageType == PageType.Save)
                            return;

                        pageType = PageType.Save;
                        commonSystem.Find("PageViewSave").gameObject.SetActive(true);
                        commonSystem.Find("PageViewLoad").gameObject.SetActive(false);
                        systemCommonUI.HelpWindow.SetShowText("ロード画面に切り替えます。");
                        // Sets the help text shown when the pointer leaves the tab to the save
                        // plate text.
                        systemCommonUI.HelpWindow.SetExitShowText(GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("sl_btn_saveplate").uigishelptext, pageTab.GetToggleButton(index));
                        systemCommonUI.HelpWindow.ExitText = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("sl_btn_saveplate").uigishelptext;
                        // The save controller takes over the page shown by the load controller,
                        // and the save page buttons are reset so that only that page's button is
                        // on. Example: load on page 2, then switching to save turns on save button
                        // 2.
                        saveloadController[0].ChangeViewPage(saveloadController[1]);                        
                        foreach (var item in pageView[0].ToggleButtonList)
                            item.SetIsOn(false);
                        pageView[0].ToggleButtonList[saveloadController[1].GetCurrentPage()].SetIsOn(true);
                        break;
                    }
                case 1://ロード
                    {
                        if (pageType == PageType.Load)
                            return;

                        pageType = PageType.Load;
                        commonSystem.Find("PageViewSave").gameObject.SetActive(false);
                        commonSystem.Find("PageViewLoad").gameObject.SetActive(true);
                        systemCommonUI.HelpWindow.SetShowText("セーブ画面に切り替えます。");
                        systemCommonUI.HelpWindow.SetExitShowText(GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("sl_btn_loadplate").uigishelptext, pageTab.GetToggleButton(index));
                        systemCommonUI.HelpWindow.ExitText = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("sl_btn_loadplate").uigishelptext;
                        // Mirror of the save case: the load controller takes over the save
                        // controller's page, and the load buttons follow it.
                        saveloadController[1].ChangeViewPage(saveloadController[0]);
                        foreach (var item in pageView[1].ToggleButtonList)
                            item.SetIsOn(false);
                        pageView[1].ToggleButtonList[saveloadController[0].GetCurrentPage()].SetIsOn(true);
                        break;
                    }
            }
        }
    }
}

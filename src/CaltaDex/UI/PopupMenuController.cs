/*
 * Builds and runs the in-game popup menu. Initialize styles the background from the UI database,
 * moves this object to the background's position while zeroing the background's own offset, and
 * collects the child ButtonControllers in hierarchy order. It then gives each index an action, a
 * hover sound and a click sound, and sizes a black panel to cover the screen. UpdateScene closes
 * the menu on right-click once the caller runs it each frame. Close only resets StatusManager
 * flags. The buttons under "UI" must number at least nine, ordered to match indices 0 to 8.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using CaltaDex.AdvSystem;
using CaltaDex.System;

namespace CaltaDex.UI
{
    /// <summary>ポップアップメニューコントローラー</summary>
    public class PopupMenuController : UIBaseObjectController
    {
        /// <summary>
        /// The order matches the button indices used in Initialize: Save at 0, Load 1, QSave 2,
        /// QLoad 3, Config 4, Title 5, End 6, Back 7 and Help 8.
        /// </summary>
        private enum MenuType
        {
            Save,
            Load,
            QSave,
            QLoad,
            Config,
            Title,
            End,
            Back,
            Help,
        }

        /// <summary>
        /// Screen-sized panel placed in Initialize so it covers the view no matter where the menu
        /// sits.
        /// </summary>
        private ImageController blackpanel;
        private List<ButtonController> menuButton;                // ポップアップメニューの各ボタン
        private const string LastDirectoryName = "popupmenu/";      // ポップアップメニュー画像用の親ディレクトリ

        /// <summary> /// 初期化 /// </summary>
        public void Initialize()
        {
            ImageController imageController = null; // 汎用パーツ

            // The record's position moves to this controller and the background is reset to zero.
            // For example, a record at (300, -100) puts the menu at (300, -100) and the background
            // at (0, 0) inside it.
            imageController = FindChild(base.gameObject, "UI/bg").GetComponent<ImageController>();
            DBUtility.GetInstance().UISetupFromDB(imageController, LastDirectoryName, "adv_area_popupmenu");
            this.SetPosition(new Vector3(imageController.GetPosition().x, imageController.GetPosition().y));
            imageController.SetPosition(Vector3.zero);

            // ポップアップメニューのボタン
            menuButton = new List<ButtonController>();
            // Hierarchy order decides which button gets which action. With fewer than nine
            // buttons, indexing menuButton further down throws an ArgumentOutOfRangeException.
            ButtonController[] uiButton = transform.Find("UI").GetComponentsInChildren<ButtonController>();
            int i = 0;
            foreach (ButtonController control in uiButton)
            {
                // Both branches append the control and advance i, so every button is kept in its
                // hierarchy order.
                if (i == 5 || i == 6)
                {
                    menuButton.Add(control);
                    i += 1;
                }
                else
                {
                    menuButton.Add(control);
                    i += 1;
                }
            }

            // 保存は最初がいいとおもう
            //----------------------------------------------------------------------
            // セーブ
            DBUtility.GetInstance().UISetupFromDB(menuButton[0], LastDirectoryName, "adv_btn_popupmenu_save");
            // Save blocks clicks, flags the scene change as coming from the popup menu, hides this
            // menu, then opens the save screen. A second onUp listener below plays the click
            // sound.
            menuButton[0].onUp.AddListener(() =>
            {
                StatusManager.isCanNotClick = true;
                StatusManager.isSceneGotoPopupMenu = true;
                SetActive(false);
                AdvSystemUtility.GetInstance().SaveButton_Click();
            });
            // マウスオーバー
            menuButton[0].onEnter.AddListener
                (
                    () => { this.NormalButtonSelect("adv_btn_popupmenu_save"); }
                );
            // クリック
            menuButton[0].onUp.AddListener
                (
                    () => { this.ButtonClick("adv_btn_popupmenu_save"); }
                );
            //----------------------------------------------------------------------
            // ロード
            DBUtility.GetInstance().UISetupFromDB(menuButton[1], LastDirectoryName, "adv_btn_popupmenu_load");
            menuButton[1].onUp.AddListener(() =>
            {
                StatusManager.isCanNotClick = true;
                StatusManager.isSceneGotoPopupMenu = true;
                SetActive(false);
                AdvSystemUtility.GetInstance().LoadButton_Click();
            });
            // マウスオーバー
            menuButton[1].onEnter.AddListener
                (
                    () => { this.NormalButtonSelect("adv_btn_popupmenu_load"); }
                );
            // クリック
            menuButton[1].onUp.AddListener
                (
                    () => { this.ButtonClick("adv_btn_popupmenu_load"); }
                );
            //----------------------------------------------------------------------
            // クイックセーブ
            DBUtility.GetInstance().UISetupFromDB(menuButton[2], LastDirectoryName, "adv_btn_popupmenu_qsave");
            // Quick save sets no flags and leaves the menu visible.
            menuButton[2].onUp.AddListener(() =>
            {
                AdvSystemUtility.GetInstance().QuickSaveButton_Click();
            });
            // マウスオーバー
            menuButton[2].onEnter.AddListener
                (
                    () => { this.NormalButtonSelect("adv_btn_popupmenu_qsave"); }
                );
            // クリック
            menuButton[2].onUp.AddListener
                (
                    () => { this.ButtonClick("adv_btn_popupmenu_qsave"); }
                );
            //----------------------------------------------------------------------
            // クイックロード
            DBUtility.GetInstance().UISetupFromDB(menuButton[3], LastDirectoryName, "adv_btn_popupmenu_qload");
            menuButton[3].onUp.AddListener(() =>
            {
                // Any pending user-action wait and the choice menu are cleared before the quick
                // load runs.
                GameManager.Instance.WrapperManager.WaitWrapper.StopUserActionWait();
                GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();
                AdvSystemUtility.GetInstance().QuickLoadButton_Click();
            });
            // マウスオーバー
            menuButton[3].onEnter.AddListener
                (
                    () => { this.NormalButtonSelect("adv_btn_popupmenu_qload"); }
                );
            // クリック
            menuButton[3].onUp.AddListener
                (
                    () => { this.ButtonClick("adv_btn_popupmenu_qload"); }
                );
            //----------------------------------------------------------------------
            // コンフィグ
            DBUtility.GetInstance().UISetupFromDB(menuButton[4], LastDirectoryName, "adv_btn_popupmenu_config");
            // A method group bound to the utility instance returned at Initialize time, with no
            // flag changes before it runs.
            menuButton[4].onUp.AddListener(AdvSystemUtility.GetInstance().ConfigButton_Click);
            // マウスオーバー
            menuButton[4].onEnter.AddListener
                (
                    () => { this.NormalButtonSelect("adv_btn_popupmenu_config"); }
                );
            // クリック
            menuButton[4].onUp.AddListener
                (
                    () => { this.ButtonClick("adv_btn_popupmenu_config"); }
                );
            //----------------------------------------------------------------------
            // タイトルへ
            DBUtility.GetInstance().UISetupFromDB(menuButton[5], LastDirectoryName, "adv_btn_popupmenu_title");
            menuButton[5].onUp.AddListener(AdvSystemUtility.GetInstance().TitleButton_Click);
            // マウスオーバー
            menuButton[5].onEnter.AddListener
                (
                    () => { this.NormalButtonSelect("adv_btn_popupmenu_title"); }
                );
            // クリック
            menuButton[5].onUp.AddListener
                (
                    () => { this.ButtonClick("adv_btn_popupmenu_title"); }
                );
            //----------------------------------------------------------------------
            // シナリオ終了
            DBUtility.GetInstance().UISetupFromDB(menuButton[6], LastDirectoryName, "adv_btn_popupmenu_exit");
            menuButton[6].onUp.AddListener(AdvSystemUtility.GetInstance().EndButton_Click);
            // マウスオーバー
            menuButton[6].onEnter.AddListener
                (
                    () => { this.NormalButtonSelect("adv_btn_popupmenu_exit"); }
                );
            // クリック
            menuButton[6].onUp.AddListener
                (
                    () => { this.ButtonClick("adv_btn_popupmenu_exit"); }
                );
            //----------------------------------------------------------------------
            // 戻る
            DBUtility.GetInstance().UISetupFromDB(menuButton[7], LastDirectoryName, "adv_btn_popupmenu_back");
            menuButton[7].onUp.AddListener(AdvSystemUtility.GetInstance().BackButton_Click);
            // マウスオーバー
            menuButton[7].onEnter.AddListener
                (
                    () => { this.NormalButtonSelect("adv_btn_popupmenu_back"); }
                );
            // クリック
            menuButton[7].onUp.AddListener
                (
                    () => { this.ButtonClick("adv_btn_popupmenu_back"); }
                );
            //----------------------------------------------------------------------
            // ヘルプ
            DBUtility.GetInstance().UISetupFromDB(menuButton[8], LastDirectoryName, "adv_btn_popupmenu_help");
            // Help sets the same two flags as Save and Load but does not hide this menu.
            menuButton[8].onUp.AddListener(() =>
            {
                StatusManager.isCanNotClick = true;
                StatusManager.isSceneGotoPopupMenu = true;
                AdvSystemUtility.GetInstance().HelpButton_Click();
            });
            // マウスオーバー
            menuButton[8].onEnter.AddListener
                (
                    () => { this.NormalButtonSelect("adv_btn_popupmenu_help"); }
                );
            // クリック
            menuButton[8].onUp.AddListener
                (
                    () => { this.ButtonClick("adv_btn_popupmenu_help"); }
                );

            blackpanel = FindChild(base.gameObject, "blackpanel").GetComponent<ImageController>();
            // The negated menu position puts the panel at the parent's origin. With the menu at
            // (300, -100), the panel sits at local (-300, 100) and is fixed at 1280×720.
            blackpanel.SetPosition(new Vector3(-GetPosition().x, -GetPosition().y));
            blackpanel.SetSize(new Vector2(1280, 720));
        }

        /// <summary>毎フレーム更新</summary>
        public void UpdateScene()
        {
            //右クリック→メニューを隠す
            //ポップアップメニュー動作中の右クリックはもっと特殊
            if (SingletonMonoBehaviour<SceneManager>.Instance.IsFading)
            {
                return;
            }

            // Right mouse button is 1 in Input; the menu closes only when no dialog is open and
            // the popup menu is flagged as shown.
            if (Input.GetMouseButtonDown(1) && !StatusManager.isShowDialog && StatusManager.isShowPopupmenu)
            {
                // Resets the flags first, then runs the system back action with no fade.
                Close();
                SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.None);
            }
        }

        /// <summary>汎用ボタンを選択</summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            // カーソル音
            string buttonUigis = buttonUigisStr;
            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            // Each button's sounds are looked up from the same record key that styled it in
            // Initialize.
            UiDataSourse uigisData = dataBaseHolder.GetUigis(buttonUigis);

            // ボタンのSEをセットアップ（キャンセルはSceneControllerUIのAudioManagerを使用するのでセットアップしない)
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigisData.uigissndcursorfilename, 0);
            // ボタンのSEを再生
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);

        }
        /// <summary>汎用ボタンをクリック</summary>
        private void ButtonClick(string buttonUigisStr)
        {
            // クリック音
            string buttonUigis = buttonUigisStr;
            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse uigisData = dataBaseHolder.GetUigis(buttonUigis);

            // ボタンのSEをセットアップ（キャンセルはSceneControllerUIのAudioManagerを使用するのでセットアップしない)
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigisData.uigissndclickfileName, 0);
            // ボタンのSEを再生
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);

        }

        /// <summary>ポップアップ画面を閉じて適正なステータスにする</summary>
        public void Close()
        {
            // Only clears flags; hiding the menu object is left to the caller.
            StatusManager.isCanNotClick = false;
            StatusManager.isNotUserAction = false;

            // ポップアップメニュ再表示可状態
            StatusManager.isShowPopupmenu = false;
        }

        /// <summary>オブジェクト破棄時に呼び出される関数</summary>
        protected override void OnDestroy()
        {
            // メニュー自体もとに戻す
            Close();

            //「Destroy」ゲームオブジェクト＞自身を破棄
            Destroy(base.gameObject);
            // Frees assets that are no longer referenced; Unity runs this as an asynchronous
            // operation.
            Resources.UnloadUnusedAssets();
        }
    }
}

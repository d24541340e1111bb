/*
 * Builds and runs the side-quest order screen. Initialize first handles a party coming back from a
 * side-quest dispatch. It then sets up images, buttons and texts from database records looked up
 * by enum names, places the skill area and the scroll view, and fills the scroll view with one
 * SideQuestOrderParts per quest, padded out to whole pages. Hovering a part fills the detail panel
 * through SetParam, pressing it stores its id in LoadSceneParam.selectSideQuestNumber, and leaving
 * the part restores the panel for that stored id. UpdateScene, driven by the scene controller,
 * keeps the order button's interactivity in step with the selection and handles right-click return
 * to the guild.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

namespace GuildMaster
{
    public class SideQuestController : CaltaDex.UIBaseObjectController
    {
        /// <summary>
        /// Filled in hierarchy order under Canvas/Image, and indexed by UIImageType, so the child
        /// order must match that enum's order.
        /// </summary>
        private List<CaltaDex.UI.ImageController> uiimageList = new List<CaltaDex.UI.ImageController>();
        /// <summary>
        /// Filled from Canvas/Button and indexed by ButtonType; Initialize indexes entries 0 to 2
        /// directly, so at least three buttons must be found.
        /// </summary>
        private List<CaltaDex.UI.ButtonController> buttonList = new List<CaltaDex.UI.ButtonController>();
        /// <summary>
        /// Indexed by TextType; OnExit clears every entry and SetParam writes the first three.
        /// </summary>
        private List<TMPro.TextMeshProUGUI> textmeshList = new List<TMPro.TextMeshProUGUI>();
        private CaltaDex.UI.ScrollViewController scrollView;
        /// <summary>
        /// Parent for the IconSkill objects; SetParam destroys its children before adding new ones.
        /// </summary>
        private CaltaDex.UIBaseObjectController sidequest_area;
        private string directory = "quest/";
        /// <summary>
        /// Toggle group on the scroll content. Only parts with a real quest id are registered, and
        /// UpdateScene reads its active index.
        /// </summary>
        private CaltaDex.UI.RadioButtonController radioButton;

        /// <summary>
        /// Values are list indexes, and their names double as database keys and sound keys.
        /// </summary>
        private enum ButtonType : int
        {
            sidequest_btn_order = 0, // 依頼ボタン
            sidequest_scroll_top = 1, //スクロールボタン上
            sidequest_scroll_bottom = 2 // スクロールボタン下
        }

        private enum TextType : int
        {           
            sidequest_area_description = 0, // サイドクエスト解説
            sidequest_area_info_name = 1, // 名前
            sidequest_area_reward = 2, // 報酬
        }

        private enum UIImageType : int
        {
            infometion_image_sidequest = 0,
            sidequest_list_bg = 1,
            sidequest_tab_quest01 = 2,
            sidequest_bg_reward = 3,
            sidequest_bg_info_name = 4,
            sidequest_bg_info_value = 5,
            sidequest_area_info_icon01 = 6,
            sidequest_area_info_icon03 = 7
        }

        public SideQuestController()
        {
        }

        public void Initialize()
        {


            //dispathFlagが2だったら(サイドクエスト用に要求して帰ってきたら)
            var targetsqParty = PartySettingManager.Instance.s_dispatchParty.Find(x => x.dispathFlag == 2);
            if (targetsqParty != null)
            {
                string setName = "";
                SideQuest setSideQuest = GuildMaster.DataBaseHolder_GuildMaster.Instance.GetSideQuest(LoadSceneParam.Instance.selectSideQuestNumber);
                if (setSideQuest != null)
                {
                    setName = setSideQuest.showname;
                }

                //全部の遠征パーティを待機に戻す
                for (int i = 0; i < PartySettingManager.Instance.s_dispatchParty.Count; i++)
                {
                    // Every dispatch party is reset to -1, not just the one found, so the notice
                    // below can't be raised again on the next Initialize.
                    PartySettingManager.Instance.s_dispatchParty[i].dispathFlag = -1;
                }

                //名前が空じゃなかったら表示
                if (setName != "")
                {
                    var dialogManager = new CaltaDex.UI.DialogManager();
                    CaltaDex.UI.NoticeWindowController noticeWindow = dialogManager.NoticeCreate("mes_sidequest_order_02");
                    if (noticeWindow != null)
                    {
                        noticeWindow.ChangeMessageText("%sq", setName);
                    }
                }
            }

            // The stored selection is cleared after it has been read for the notice, so the screen
            // opens with no quest selected.
            LoadSceneParam.Instance.selectSideQuestNumber = -1;

            // サイドクエスト表示
            var sideQuestFloorIcon = this.FindChild(this.gameObject, "Canvas/SideQuestFloorIcon").GetComponent<SideQuestFloorIcon>();

            var commonUI = this.FindChild(this.gameObject, "Canvas/CommonUI").GetComponent<CommonUI>();
            CaltaDex.LoadDatabase loadDataBase = CaltaDex.GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase;
            var dialog = loadDataBase.GetDialogMsg("info_sidequest");
            // Leaving the back button puts the screen's own info message back in the common UI.
            commonUI.GetBackButton().onExit.AddListener(() => commonUI.SetMessageText(dialog.message));
            commonUI.SetMessageText(dialog.message);

            // UIコントローラ一括取得
            this.FindChild(this.gameObject, "Canvas/Image").GetComponentsInChildren<CaltaDex.UI.ImageController>(this.uiimageList);
            // UIコントローラのSetup
            for (int i = 0; i < this.uiimageList.Count; i++)
            {
                // Enum.GetName returns null for an index past the last UIImageType member, so
                // extra children get a null key.
                DBUtility_GuildMaster.Instance.UISetupFromDB(this.uiimageList[i], directory, System.Enum.GetName(typeof(UIImageType), i));
            }

            // ボタンコントローラ一括取得
            this.FindChild(this.gameObject, "Canvas/Button").GetComponentsInChildren<CaltaDex.UI.ButtonController>(this.buttonList);
            // ボタンコントローラのSetup
            for (int i = 0; i < this.buttonList.Count; i++)
            {
                DBUtility_GuildMaster.Instance.UISetupFromDB(this.buttonList[i], directory, System.Enum.GetName(typeof(ButtonType), i));

                // Each pass declares a new se, so each lambda captures its own button's name for
                // the sound lookup.
                string se = System.Enum.GetName(typeof(ButtonType), i);
                this.buttonList[i].onEnter.AddListener(() => NormalButtonSelect(se));

                se = System.Enum.GetName(typeof(ButtonType), i);
                this.buttonList[i].onUp.AddListener(() => NormalButtonClick(se));
            }
            // These handlers are added after the sound listeners in the loop, so they run after
            // the click sound is set up.
            this.buttonList[(int)ButtonType.sidequest_btn_order].onUp.AddListener(OrderButton_Click);
            this.buttonList[(int)ButtonType.sidequest_scroll_top].onUp.AddListener(ScrollTopButton_Click);
            this.buttonList[(int)ButtonType.sidequest_scroll_bottom].onUp.AddListener(ScrollBottomButton_Click);

            // テキストコントローラ一括取得
            this.FindChild(this.gameObject, "Canvas/Text").GetComponentsInChildren<TMPro.TextMeshProUGUI>(textmeshList);
            for (int i = 0; i < this.textmeshList.Count; i++)
            {
                DBUtility_GuildMaster.Instance.UISetupFromDB(this.textmeshList[i], System.Enum.GetName(typeof(TextType), i));
            }

            this.sidequest_area = this.FindChild(this.gameObject, "Canvas/sidequest_area_skill").GetComponent<CaltaDex.UIBaseObjectController>();
            // The skill area's position comes from the sidequest_area_requiredskill record.
            double x = GuildMaster.DataBaseHolder_GuildMaster.Instance.GetGUigis("sidequest_area_requiredskill").disp_x;
            double y = GuildMaster.DataBaseHolder_GuildMaster.Instance.GetGUigis("sidequest_area_requiredskill").disp_y;
            this.sidequest_area.SetPosition(x, y);

            // ScrollViewController
            this.scrollView = this.FindChild(this.gameObject, "Canvas/sidequest_area_order_list").GetComponent<CaltaDex.UI.ScrollViewController>();

            // 一度紹介
            string objectName = "quest_area_order_list";
            // initial_value is used as the number of slots per page and max_value as the starting
            // page count.
            int WindowUisAmount = DataBaseHolder_GuildMaster.Instance.GetGUigis(objectName).initial_value;
            int WindowMaxPage = DataBaseHolder_GuildMaster.Instance.GetGUigis(objectName).max_value;

            this.scrollView.SetupComponent("common/", "slidebar_nob", "bg_slidebar_s");

            int pd = 0;
            // The slot count is passed together with a zero Vector2.
            scrollView.SetParam(WindowUisAmount, new Vector2(pd, pd));

            DBUtility_GuildMaster.Instance.UISetupFromDB(scrollView.ButtonList[(int)CaltaDex.UI.ScrollViewController.ButtonType.SCROLL_UP], "common/", "sidequest_bar_up");
            DBUtility_GuildMaster.Instance.UISetupFromDB(scrollView.ButtonList[(int)CaltaDex.UI.ScrollViewController.ButtonType.SCROLL_DOWN], "common/", "sidequest_bar_down");

            // スクロールバーの位置調整
            scrollView.GetComponentInChildren<CaltaDex.UI.ScrollbarController>().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis(("quest_area_scroll")).disp_x,
                DataBaseHolder_GuildMaster.Instance.GetGUigis(("quest_area_scroll")).disp_y);

            //　背景移動
            scrollView.GetViewPort().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis(objectName).disp_x,
                DataBaseHolder_GuildMaster.Instance.GetGUigis(objectName).disp_y);


            // Snapshot of the quest set as key/value pairs in the set's enumeration order; parts
            // are built in that order.
            var questDic = QuestManager.Instance.s_sideQuestSet.ToList();
            radioButton = scrollView.GetContent().GetComponent<CaltaDex.UI.RadioButtonController>();


            //ボタンイベント追加
            scrollView.ScrollbarController.onEnter.AddListener(() => { if (scrollView.ScrollbarController.DragFlag == false) { NormalButtonSelect("shop_bar_nob"); } });
            scrollView.ButtonList[(int)CaltaDex.UI.ScrollViewController.ButtonType.SCROLL_UP].onEnter.AddListener(() => NormalButtonSelect("shop_bar_up"));
            scrollView.ButtonList[(int)CaltaDex.UI.ScrollViewController.ButtonType.SCROLL_UP].onUp.AddListener(() => NormalButtonClick("shop_bar_up"));
            scrollView.ButtonList[(int)CaltaDex.UI.ScrollViewController.ButtonType.SCROLL_DOWN].onEnter.AddListener(() => NormalButtonSelect("shop_bar_down"));
            scrollView.ButtonList[(int)CaltaDex.UI.ScrollViewController.ButtonType.SCROLL_DOWN].onUp.AddListener(() => NormalButtonClick("shop_bar_down"));


            //nコテンツレンダリング
            int n = WindowUisAmount * WindowMaxPage;

            if (questDic.Count > WindowUisAmount * WindowMaxPage)
            {
                while (questDic.Count > n)
                {
                    WindowMaxPage++;
                    n = WindowUisAmount * WindowMaxPage;
                }
            }
            for (int i = 0; i < n; i++)
            {

                // Slots past the last quest keep the id -1: they are created empty, get no
                // listeners and are not put in the toggle group.
                int questid = -1;
                if (questDic.Count > i)
                {
                    questid = questDic[i].Value.sideQuestId;
                }

                // SideQuestOrderParts個々に設定し ScrollView の Contentへ登録
                var sidequestOrderParts = UIManager.Create<SideQuestOrderParts>(scrollView.GetContent().gameObject, "parts");
                sidequestOrderParts.Initialize(questid);
                if (questid != -1)
                {
                    // The lambdas read sidequestOrderParts.questid when they fire, not when they
                    // are added.
                    sidequestOrderParts.buttonList[0].onDown.AddListener(() => OnDown(sidequestOrderParts.questid));
                    sidequestOrderParts.onEnter.AddListener(() => OnEnter(sidequestOrderParts.questid));
                    sidequestOrderParts.onExit.AddListener(OnExit);
                    // Quests already in the order set are marked on their part at build time.
                    if (QuestManager.Instance.s_sideQuestOrder.ContainsKey(sidequestOrderParts.questid))
                    {
                        sidequestOrderParts.OrderAlready();
                    }
                    radioButton.RegisterButtonToggleGroup(sidequestOrderParts.buttonList[0]);
                }
                // Each item is placed with a fixed 32 by 32 margin and a spacing taken from the
                // sidequest_area_order_list record's area width and height.
                var margin2 = new Vector2(32f, 32f);
                var intervalPos2 = new Vector2(DataBaseHolder_GuildMaster.Instance.GetGUigis("sidequest_area_order_list").areawidth,
                    DataBaseHolder_GuildMaster.Instance.GetGUigis("sidequest_area_order_list").areaheight);
                scrollView.AddItem(sidequestOrderParts, intervalPos2, margin2);
            }
        }

        /// <summary>
        /// Looks up the key's record, loads its cursor sound into system sound slot 0 and plays it.
        /// An unknown key gives no sound.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            var uigis = GuildMaster.DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonUigisStr);
            if (uigis == null) { return; }
            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SysSeSetUp_ForGame(uigis.snd_cursor, 0);
            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Same as NormalButtonSelect but uses the record's click sound; both share slot 0, so each
        /// call replaces what the other loaded.
        /// </summary>
        private void NormalButtonClick(string buttonUigisStr)
        {
            var uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonUigisStr);
            if (uigis == null) { return; }
            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SysSeSetUp_ForGame(uigis.snd_click, 0);
            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// ボタン スクロール上 : Click
        /// </summary>
        private void ScrollTopButton_Click()
        {
            // Moves by a fixed 0.1 per click, in the opposite direction from
            // ScrollBottomButton_Click.
            scrollView.ScrollbarController.ScrollbarComponent.value += 0.1f;
        }

        /// <summary>
        /// ボタン スクロール下 : Click
        /// </summary>
        private void ScrollBottomButton_Click()
        {
            scrollView.ScrollbarController.ScrollbarComponent.value -= 0.1f;
        }

        private void OrderButton_Click()
        {
            // Opens the dispatch scene; the quest it is for is the one OnDown last stored in
            // selectSideQuestNumber.
            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new DispatchSceneController());
        }

        private void OnDown(int questid)
        {
            NormalButtonSelect("sidequest_btn_order_onmouse");
            // The stored id is what OnExit restores, what UpdateScene checks for a clear, and what
            // Initialize reads on return from dispatch.
            LoadSceneParam.Instance.selectSideQuestNumber = questid;
        }

        private void OnEnter(int questid)
        {
            if (questid != -1)
            {
                NormalButtonSelect("sidequest_btn_order_onmouse");
            }

            // An id not in the quest set, such as the -1 of an empty slot, disables the order
            // button and leaves the panel as it is.
            if (!QuestManager.Instance.s_sideQuestSet.ContainsKey(questid))
            {
                this.buttonList[(int)ButtonType.sidequest_btn_order].SetInteractive(false);
                return;
            }

            SetParam(questid);
        }

        /// <summary>
        /// Clears the detail panel, then redraws it for the quest last pressed, if any. Leaving a
        /// hovered part thus brings back the pressed quest, or an empty panel when nothing was
        /// pressed.
        /// </summary>
        private void OnExit()
        {
            foreach (var i in textmeshList)
            {
                i.text = string.Empty;
            }
            if (this.uiimageList[(int)UIImageType.sidequest_area_info_icon01] != null)
            {
                this.uiimageList[(int)UIImageType.sidequest_area_info_icon01].SetActive(false);
            }
            if (this.uiimageList[(int)UIImageType.sidequest_area_info_icon03] != null)
            {
                this.uiimageList[(int)UIImageType.sidequest_area_info_icon03].SetActive(false);
            }
            if (!QuestManager.Instance.s_sideQuestSet.ContainsKey(LoadSceneParam.Instance.selectSideQuestNumber))
            {
                return;
            }
            SetParam(LoadSceneParam.Instance.selectSideQuestNumber);
        }

        /// <summary>
        /// Both callers check s_sideQuestSet.ContainsKey first; the details themselves are read
        /// from d_sideQuestList with the same id.
        /// </summary>
        private void SetParam(int questid)
        {
            foreach (Transform child in this.sidequest_area.transform)
            {
                // Removes the previous quest's skill icons so repeated hovers don't stack them.
                Destroy(child.gameObject);
            }
            this.textmeshList[(int)TextType.sidequest_area_info_name].text = QuestManager.Instance.d_sideQuestList[questid].sideQuestShowName;
            this.textmeshList[(int)TextType.sidequest_area_description].text = QuestManager.Instance.d_sideQuestList[questid].sideQuestText;
            this.textmeshList[(int)TextType.sidequest_area_reward].text = QuestManager.Instance.d_sideQuestList[questid].sideQuestRewardValue.ToString();

            string icon1 = QuestManager.Instance.d_sideQuestList[questid].sideQuestIconImage1;
            string icon2 = QuestManager.Instance.d_sideQuestList[questid].sideQuestIconImage2;
            // Icon names from the quest data are loaded under the common/ folder.
            this.uiimageList[(int)UIImageType.sidequest_area_info_icon01].ChangeSprite("common/" + icon1);
            this.uiimageList[(int)UIImageType.sidequest_area_info_icon03].ChangeSprite("common/" + icon2);
            this.uiimageList[(int)UIImageType.sidequest_area_info_icon01].SetActive(true);
            this.uiimageList[(int)UIImageType.sidequest_area_info_icon03].SetActive(true);

            string skill1 = QuestManager.Instance.d_sideQuestList[questid].sideQuestSkill1Icon;
            string skill2 = QuestManager.Instance.d_sideQuestList[questid].sideQuestSkill2Icon;
            string skill3 = QuestManager.Instance.d_sideQuestList[questid].sideQuestSkill3Icon;
            int skill1CheckValue = QuestManager.Instance.d_sideQuestList[questid].sideQuestLevel1Value;
            int skill2CheckValue = QuestManager.Instance.d_sideQuestList[questid].sideQuestLevel2Value;
            int skill3CheckValue = QuestManager.Instance.d_sideQuestList[questid].sideQuestLevel3Value;

            var uiname = "sidequest_area_skilllevel";
            // Three skill icons are made, each named after its skill icon string, with slot
            // indexes 0, 1 and 2.
            var confirmStatus1 = UIManager.Create<IconSkill>(this.sidequest_area.gameObject, skill1.ToString());
            confirmStatus1.Initialize("icon/", "common/", skill1, string.Empty, uiname, skill1CheckValue, 0);
            // Once a zero level clears uiname it stays empty. For example, levels 3, 0 and 2 give
            // the label key to the first icon only, and the third gets none despite its level 2.
            if (skill2CheckValue == 0) { uiname = ""; }
            var confirmStatus2 = UIManager.Create<IconSkill>(this.sidequest_area.gameObject, skill2.ToString());
            confirmStatus2.Initialize("icon/", "common/", skill2, string.Empty, uiname, skill2CheckValue, 1);
            if (skill3CheckValue == 0) { uiname = ""; }
            var confirmStatus3 = UIManager.Create<IconSkill>(this.sidequest_area.gameObject, skill3.ToString());
            confirmStatus3.Initialize("icon/", "common/", skill3, string.Empty, uiname, skill3CheckValue, 2);

            int flag = QuestManager.Instance.s_sideQuestSet[questid].sideQuestClearFlag;
            // A cleared quest can't be ordered again.
            if (flag == 1)
            {
                this.buttonList[(int)ButtonType.sidequest_btn_order].SetInteractive(false);
            }
            else
            {
                int dispatchpartyNow = QuestManager.Instance.s_sideQuestOrder.Count;
                int maxdispatchparty = GuildStatusManager.Instance.s_guildNowStatus.gildSideQuestValue;
                // For example, 2 current orders against a cap of 3 enable the button; at 3 of 3
                // the button is left as it was.
                if (dispatchpartyNow < maxdispatchparty)
                {
                    this.buttonList[(int)ButtonType.sidequest_btn_order].SetInteractive(true);
                }
            }
        }

        public void UpdateScene()
        {
            // With no part toggled on, ordering is off whatever was hovered.
            if (this.radioButton.GetActiveToggleIndex() == -1) { this.buttonList[(int)ButtonType.sidequest_btn_order].SetInteractive(false); }
            else
            {
                int dispatchpartyNow = QuestManager.Instance.s_sideQuestOrder.Count;
                int maxdispatchparty = GuildStatusManager.Instance.s_guildNowStatus.gildSideQuestValue;
                int selected = LoadSceneParam.Instance.selectSideQuestNumber;
                // A stored id that is not in the quest set counts as not cleared.
                bool cleared = QuestManager.Instance.s_sideQuestSet.ContainsKey(selected) && QuestManager.Instance.s_sideQuestSet[selected].sideQuestClearFlag == 1;
                if (dispatchpartyNow < maxdispatchparty && !cleared)
                {
                    this.buttonList[(int)ButtonType.sidequest_btn_order].SetInteractive(true);
                }
            }

            // Right-click returns to the guild only when none of the StatusManager waiting,
            // dialog, popup, window, backpack or backlog flags is set and no scene fade is
            // running.
            if (Input.GetMouseButtonDown(1))
            {
                if (CaltaDex.StatusManager.isWaiting)
                {
                    return;
                }

                if (SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.IsFading)
                {
                    return;
                }
                //クエストダイアログ表示中は終了しない。
                if (CaltaDex.StatusManager.isShowDialog)
                {
                    return;
                }
                //遺跡メニューが表示されている場合はメニューを閉じる
                if (CaltaDex.StatusManager.isShowPopupmenu)
                {
                    return;
                }
                //Windowが表示されている場合はメニューを閉じる
                if (CaltaDex.StatusManager.isShowDetailWindow)
                {
                    return;
                }
                //Backpackが表示されている場合はメニューを閉じる
                if (CaltaDex.StatusManager.isShowBackpack)
                {
                    return;
                }
                //Backlogが表示されている場合はメニューを閉じる
                if (CaltaDex.StatusManager.isShowBacklog)
                {
                    return;
                }

                // Set before going back so the guild scene is flagged for an update.
                LoadSceneParam.Instance.isGuildUpdate = true;
                // ギルドに戻る
                CaltaDex.SystemUtility.GetInstance().BackButton_Click(CaltaDex.AdvSystem.SceneManager.FadeType.Black);
                CaltaDex.StatusManager.isRightClickReturnScene = false;
            }
        }
    }
}

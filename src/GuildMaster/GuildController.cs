/*
 * Builds and runs the guild hub screen. Initialize finds each child panel under Canvas,
 * initializes it and places several of them from database layout rows, handing the detail windows
 * to the panels that open them. It then wires button handlers, sets the pickup icons, queues and
 * shows notice dialogs, starts BGM and recovers dead members. UpdateScene resizes the canvas,
 * calls ParamUpdate whenever LoadSceneParam.isGuildUpdate is set, and forwards right-clicks to the
 * guild structure. Notices pass through GuildStatusManager's dialog list: ResetGuildNotice
 * rebuilds it from two in-game variables, and Guild_Notice shows its entries one after another
 * before clearing it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;

namespace GuildMaster
{
    /// <summary>
    /// ギルドコントローラークラス
    /// </summary>
    public class GuildController : UIBaseObjectController
    {
        /// <summary>
        /// Camera found among the children in Initialize; its starting orthographic size is kept in
        /// oldOrthographicSize.
        /// </summary>
        private Camera mainCamera;

        private List<QuestPanel> questPanelList = new List<QuestPanel>();

        private GuildStructureUI guildStructure;

        private DetailWindowCommon detailWindow;

        private DetailWindowQuest detailWindow_quest;

        private DetailWindowSidequest detailWindow_sidequest;

        private PartyOrganization partyOrganization;

        private GuildPopupMenu popupMenu;

        private GuildDatePanel datePanel;

        private GuildHeldResource heldResource;

        private GuildCharacterWindow characterWindow;

        private GuildQuestPanel guildQuestPanel;

        private GuildSideMenuPanel guildSideMenuPanel;

        private GuildEventButton guildEventButton;

        private UIBaseObjectController gild_area_sidequestpanel;

        /// <summary>
        /// One panel per side quest; each panel's questid matches a key of
        /// QuestManager.s_sideQuestOrder, which ParamUpdate uses to add and drop panels.
        /// </summary>
        private List<SideQuestPanel> sideQuestPanelList = new List<SideQuestPanel>(); 

        private ButtonController hireButton;

        //!「雇用」ボタンに表示するピックアップアイコン
        private ImageController newHireIcon;

        //!メニューボタンの背景（メインイメージ）
        private ImageController menuMainImage;
        //!コンフィグボタン
        private ButtonController configButton;
        //!メニューボトン
        private ButtonController menuButton;


        private float oldOrthographicSize = 0.0f;

        /// <summary>
        /// Index of the next entry of GuildStatusManager.t_guildDialogMsg to show in Guild_Notice;
        /// set back to 0 once all entries have been shown.
        /// </summary>
        private int noticeCount = 0;

        #region クラスのデストラクタ
        /// <summary>
        /// 破棄
        /// </summary>
        protected override void OnDestroy()
        {
            // Drops every reference to child components when this object is destroyed.
            this.mainCamera = null;
            this.questPanelList = null;
            this.sideQuestPanelList = null;

            this.guildStructure = null;
            this.detailWindow = null;
            this.detailWindow_quest = null;
            this.detailWindow_sidequest = null;
            this.partyOrganization = null;
            this.popupMenu = null;
            this.datePanel = null;
            this.heldResource = null;
            this.characterWindow = null;
            this.guildQuestPanel = null;
            this.guildSideMenuPanel = null;
            this.guildEventButton = null;
            this.gild_area_sidequestpanel = null;
            this.hireButton = null;
            this.newHireIcon = null;
            this.menuMainImage = null;
            this.configButton = null;
            this.menuButton = null;
        }           
        #endregion

        public void Initialize()
        {
            BattleSettingManager.Instance.s_edgarSkill = null;

            // ゲーム開始時にアクティブになっている場合があるため、非アクティブにしておく
            GameManager.Instance.AdvSystemCore.mainCamera.gameObject.SetActive(false);

            // ギルド画面描画
            StatusManager.isGameDisplay = true;

            LoadSceneParam.Instance.PartySetChangeSceneFlag = false;

            // The camera must exist as a child, since its size is read on the next line.
            this.mainCamera = this.GetComponentInChildren<Camera>();
            this.oldOrthographicSize = this.mainCamera.orthographicSize;

            // The detail windows are initialized first because the structure, side quest and quest
            // panels below receive them as arguments.
            this.detailWindow = FindChild(this.gameObject, "Canvas/DetailWindowCommon").GetComponent<DetailWindowCommon>();
            this.detailWindow.Initialize();


            // Layout rows are looked up by name, and their disp_x and disp_y give the panel
            // position.
            G_Uigis quest_panel_data = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_quest");
            this.detailWindow_quest = FindChild(this.gameObject, "Canvas/DetailWindowQuest").GetComponent<DetailWindowQuest>();
            this.detailWindow_quest.Initialize();
            this.detailWindow_quest.SetPosition(quest_panel_data.disp_x, quest_panel_data.disp_y);

            G_Uigis up_panel_data = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_sidequest");
            this.detailWindow_sidequest = FindChild(this.gameObject, "Canvas/DetailWindowSidequest").GetComponent<DetailWindowSidequest>();
            this.detailWindow_sidequest.Initialize();
            this.detailWindow_sidequest.SetPosition(up_panel_data.disp_x, up_panel_data.disp_y);

            
            this.datePanel = FindChild(this.gameObject, "Canvas/GuildDataPanel").GetComponent<GuildDatePanel>();
            this.datePanel.Initialize();

            this.guildStructure = FindChild(this.gameObject, "Canvas/GuildStructure").GetComponent<GuildStructureUI>();
            this.guildStructure.Initialize(this.detailWindow);
            this.guildStructure.SetOnUpButtonPanelDisplay(this.detailWindow);


            // サイドクエストパネル
            this.gild_area_sidequestpanel = FindChild(this.gameObject, "Canvas/gild_area_sidequestpanel").GetComponent<UIBaseObjectController>();
            // The side quest container is positioned before any side quest panels are created
            // inside it.
            double x = DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_sidequestpanel").disp_x;
            double y = DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_sidequestpanel").disp_y;
            this.gild_area_sidequestpanel.SetPosition(x, y);

            // One SideQuestPanel is created for each entry of s_sideQuestOrder, in enumeration
            // order; the loop index becomes the panel's slot and the entry's sideQuestId becomes
            // its quest id.
            for(int i = 0; i < QuestManager.Instance.s_sideQuestOrder.Count; i++)
            {
                this.sideQuestPanelList.Add(UIManager.Create<SideQuestPanel>(this.gild_area_sidequestpanel.gameObject, "SideQuestPanel"));
                int questid = QuestManager.Instance.s_sideQuestOrder.ToList()[i].Value.sideQuestId;
                this.sideQuestPanelList[i].Initialize(this.detailWindow_sidequest, i, questid);
            }
            //ギルドメインメニュー
            this.popupMenu = FindChild(this.gameObject, "Canvas/GuildPopupMenu").GetComponent<GuildPopupMenu>();
            // The popup menu starts hidden; the menu button below toggles it.
            this.popupMenu.Initialize();
            this.popupMenu.SetActive(false);

            this.guildSideMenuPanel = FindChild(this.gameObject, "Canvas/SideMenuPanel").GetComponent<GuildSideMenuPanel>();
            // The side menu receives this object's CanvasGroup rather than its own.
            this.guildSideMenuPanel.Initialize(this.GetComponent<CanvasGroup>());

            this.heldResource = FindChild(this.gameObject, "Canvas/GuildHeldResource").GetComponent<GuildHeldResource>();
            this.heldResource.Initialize();

            // キャラクター
            this.characterWindow = FindChild(this.gameObject, "Canvas/CharacterWindow").GetComponent<GuildCharacterWindow>();
            // The character window is initialized before the event button is handed it, so its
            // component lists are filled by then.
            this.characterWindow.Initialize();

            // パーティ編成
            this.partyOrganization = FindChild(this.gameObject, "Canvas/PartyOrganization").GetComponent<PartyOrganization>();
            this.partyOrganization.Initialize();

            //クエスト画面描画
            double guild_area_questpanel_x = 
                DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_questpanel").disp_x;
            double guild_area_questpanel_y =
                DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_questpanel").disp_y;

            this.guildQuestPanel = FindChild(this.gameObject, "Canvas/GuildQuestPanel").GetComponent<GuildQuestPanel>();
            this.guildQuestPanel.Initialize();
            this.guildQuestPanel.SetPanelInfo(this.detailWindow_quest);
            this.guildQuestPanel.SetPosition(guild_area_questpanel_x, guild_area_questpanel_y);

            this.guildEventButton = FindChild(this.gameObject, "Canvas/EventButton").GetComponent<GuildEventButton>();
            this.guildEventButton.Initialize();
            this.guildEventButton.ParamSet(this.characterWindow);

            //採用ボタン描画
            this.hireButton = FindChild(this.gameObject, "Canvas/HireIcon/gild_btn_hire").GetComponent<ButtonController>();
            DBUtility_GuildMaster.Instance.UISetupFromDB(this.hireButton,"gild/","glid_btn_hire");
            // Enter plays the cursor sound. The two onUp listeners run in the order they were
            // added, so the click sound is started before the employ scene is added.
            this.hireButton.onEnter.AddListener(() =>
            {
                this.NormalButtonSelect("glid_btn_hire");
            });
            this.hireButton.onUp.AddListener(() =>
            {
                this.NormalButtonClick("glid_btn_hire");
            });
            this.hireButton.onUp.AddListener(() =>
            {
                SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new EmploySceneController(), true, true);
            });
            
            //採用中　ピックアップアイコン描画
            this.newHireIcon = FindChild(this.gameObject, "Canvas/HireIcon/gild_area_hire_added").GetComponent<ImageController>();
            DBUtility_GuildMaster.Instance.UISetupFromDB(this.newHireIcon, "common/", "glid_area_hire_added");
            
            // The hire pickup icon shows when any hired character still has hireNewFlag equal to
            // 1. Example: three hires with flags 0, 1 and 0 show it.
            var hireData = CharaStatusManager.Instance.s_hireCharaDic.ToList().FindAll(
                a => a.Value.hireNewFlag == 1);
            if (hireData.Count != 0)
            {
                this.newHireIcon.SetActive(true);
            }
            else
            {
                this.newHireIcon.SetActive(false);
            }

            //ショップ追加品　ピックアップアイコン描画
            if (ItemListManager.Instance.s_addShopList.Count != 0)
            {
                var shopAddData = ItemListManager.Instance.s_addShopList.ToList().FindAll(
                 x => x.Value.newItemFlag == true);
                if (shopAddData.Count != 0)
                {
                    guildSideMenuPanel.SetActiveNewAddItemIcon(true);
                }
                else
                {
                    guildSideMenuPanel.SetActiveNewAddItemIcon(false);
                }
            }

            //メニューボタン描画ここから
            this.menuMainImage = FindChild(this.gameObject, "Canvas/MainMenu/Image/bottom_menu_bg").GetComponent<ImageController>();
            DBUtility_GuildMaster.Instance.UISetupFromDB(this.menuMainImage, "common/","bottom_menu_bg");

            this.configButton = FindChild(this.gameObject, "Canvas/MainMenu/Button/bottom_menu_config").GetComponent<ButtonController>();
            DBUtility_GuildMaster.Instance.UISetupFromDB(this.configButton,"common/","bottom_menu_config");
            this.configButton.onEnter.AddListener(() =>
            {
                this.NormalButtonSelect("bottom_menu_config");
            });
            this.configButton.onUp.AddListener(() =>
            {
                this.NormalButtonClick("bottom_menu_config");
                // The config scene is added after the click sound, in the same listener.
                SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new ConfigSceneController(),true,false);
            });

            this.menuButton = FindChild(this.gameObject, "Canvas/MainMenu/Button/bottom_menu_sub").GetComponent<ButtonController>();
            DBUtility_GuildMaster.Instance.UISetupFromDB(this.menuButton, "common/","bottom_menu_sub");
            this.menuButton.onEnter.AddListener(() =>
            {
                this.NormalButtonSelect("bottom_menu_sub");
            });
            this.menuButton.onUp.AddListener(() =>
            {
                // メニューボタンを押したら
                this.NormalButtonClick("bottom_menu_sub");

                
                // The same button opens the popup when it is hidden and closes it when it is
                // shown.
                if ( this.popupMenu.IsActive() ) {
                    this.popupMenu.Close();
                } else {
                    this.popupMenu.Open();
                }
                
            });
            //メニューボタン描画ここまで

            this.ResetGuildNotice();

            //通知系処理
            Guild_Notice();

            // Each BgmMode row whose title_call is 2 sets the game BGM and starts its loop; rows
            // with any other value are skipped.
            BgmMode[] entitys = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase.LoadBgmMode;
            foreach (BgmMode dat in entitys)
            {
                if (dat.title_call != 2)
                    continue;

                // 再生するBGM設定
                SingletonMonoBehaviour<AudioManager>.
                    Instance.
                    SetBgmData_ForGame(dat.name, true);

                // BGM再生再開
                SingletonMonoBehaviour<AudioManager>.
                    Instance.
                    PlayLoopBGM_ForGame();
            }

			// ギルド画面再描画時死亡メンバー復活
			GuildStatusManager.Instance.DeathCharaRecover();

            ResourceManager manager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

        }

        #region ボタンイベント

        /// <summary>
        /// ボタンを押したときのイベント
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            // Looks up the button's layout row by its key, and no sound plays when there is no
            // row. Otherwise the row's cursor sound is loaded into system SE slot 0 and played
            // from that slot.
            string key = buttonUigisStr;
            G_Uigis data = DataBaseHolder_GuildMaster.Instance.GetGUigis(key);
            if (data == null)
            {
                return;
            }
            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SysSeSetUp_ForGame(data.snd_cursor,0);
            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// ボタンを押したときのイベント
        /// </summary>
        private void NormalButtonClick(string buttonUigisStr)
        {
            // Works like NormalButtonSelect but plays the row's click sound, also through system
            // SE slot 0.
            string key = buttonUigisStr;
            G_Uigis data = DataBaseHolder_GuildMaster.Instance.GetGUigis(key);
            if (data == null)
            {
                return;
            }
            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SysSeSetUp_ForGame(data.snd_click,0);
            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.PlaySysSE(0);
        }

        #endregion

        #region ギルド通知系

        /// <summary>
        ///   通知リストをリセットする。 
        /// </summary>
        /// <returns> null </returns>
        private void ResetGuildNotice()
        {
            // If the list already holds any of the five known notices, the matching in-game
            // variables are set to "0" and the method returns early. The prologue variable covers
            // the four guild growth notices, and the chapter variable covers the floor notice.
            if (GuildStatusManager.Instance.t_guildDialogMsg.Count > 0)
            {
                var temp1 = GuildStatusManager.Instance.t_guildDialogMsg.Find(
                       x => x.dialogDefineName == "mes_return_guildlevelup");
                var temp2 = GuildStatusManager.Instance.t_guildDialogMsg.Find(
                       x => x.dialogDefineName == "mes_return_increasemember");
                var temp3 = GuildStatusManager.Instance.t_guildDialogMsg.Find(
                       x => x.dialogDefineName == "mes_return_dispatchmaxup");
                var temp4 = GuildStatusManager.Instance.t_guildDialogMsg.Find(
                       x => x.dialogDefineName == "mes_return_facilitymaxup");

                //通知メッセージリストにレベルアップなどの通知があれば
                if (temp1 != null || temp2 != null || temp3 != null || temp4 != null)
                {
                    //フラグを０へ
                    SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(
                        "$VAR_00_プロローグ", "0");
                }

                var temp5 = GuildStatusManager.Instance.t_guildDialogMsg.Find(
                       x => x.dialogDefineName == "mes_dungeon_addflor");
                if (temp5 != null)
                {
                    SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(
                        "$VAR_01_第１章", "0");
                }

                //通知リストに該当する通知が存在していたら
                if (temp1 != null || temp2 != null || temp3 != null || temp4 != null || temp5 != null)
                {
                    // Returning here skips the re-queueing below, so notices already in the list
                    // are never queued a second time.
                    return;
                }
            }

            // Otherwise the variables decide what is queued. A prologue value that parses to any
            // nonzero number queues all four growth notices, while the chapter value must be
            // exactly 1 to queue the floor notice. Example: "2" and "1" queue five notices, "2"
            // and "2" queue four, and a non-numeric value queues nothing.
            string flag = SingletonMonoBehaviour<GlobalManager>.Instance.GetIngameVal("$VAR_00_プロローグ");
            int val = 0;
            if (int.TryParse(flag, out val) == true &&
                val != 0)
            {
                //通知メッセージリストに
                GuildStatus.T_GuildDialogMsg temp1 = new GuildStatus.T_GuildDialogMsg("mes_return_guildlevelup");
                GuildStatusManager.Instance.t_guildDialogMsg.Add(temp1);

                GuildStatus.T_GuildDialogMsg temp2 = new GuildStatus.T_GuildDialogMsg("mes_return_increasemember");
                GuildStatusManager.Instance.t_guildDialogMsg.Add(temp2);

                GuildStatus.T_GuildDialogMsg temp3 = new GuildStatus.T_GuildDialogMsg("mes_return_dispatchmaxup");
                GuildStatusManager.Instance.t_guildDialogMsg.Add(temp3);

                GuildStatus.T_GuildDialogMsg temp4 = new GuildStatus.T_GuildDialogMsg("mes_return_facilitymaxup");
                GuildStatusManager.Instance.t_guildDialogMsg.Add(temp4);

            }

            flag = SingletonMonoBehaviour<GlobalManager>.Instance.GetIngameVal("$VAR_01_第１章");
            val = 0;
            if (int.TryParse(flag, out val) == true &&
                val == 1)
            {
                GuildStatus.T_GuildDialogMsg temp5 = new GuildStatus.T_GuildDialogMsg("mes_dungeon_addflor");
                GuildStatusManager.Instance.t_guildDialogMsg.Add(temp5);
            }

            //更新
            SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(
                "$VAR_00_プロローグ", "0");
            // Both variables are cleared after being read, so the same notices are not queued
            // again on the next Initialize.
            SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(
                "$VAR_01_第１章", "0");
        }

        /// <summary>
        ///  サブクエストクリアした場合の通知を表示する。 
        /// </summary>
        private void Guild_Notice()
        {
            // Forms a recursive chain in which each notice's end event advances noticeCount and
            // shows the next entry; once noticeCount reaches the list size, the list is cleared
            // and the counter reset. Example: with two entries, entry 0 shows, on close entry 1
            // shows, and on its close 2 >= 2 clears the list. An empty list is cleared at once.
            if (GuildStatusManager.Instance.t_guildDialogMsg.Count <= this.noticeCount)
            {
                this.noticeCount = 0;
                GuildStatusManager.Instance.t_guildDialogMsg.Clear();
                return;
            }

            GuildStatus.T_GuildDialogMsg temp = GuildStatusManager.Instance.t_guildDialogMsg[this.noticeCount];

            // The notice window is created under the scene object named Canvas, found by name at
            // call time.
            DialogManager dialogManager = new DialogManager();
            NoticeWindowController noticeWindowController = dialogManager.NoticeCreate(temp.dialogDefineName, GameObject.Find("Canvas"));
            // When no window is created for an entry, that entry is skipped at once by advancing
            // and recursing without waiting.
            if (noticeWindowController != null)
            {
                noticeWindowController.SetEndEvent(() =>
                {
                    this.noticeCount++;
                    this.Guild_Notice();
                });
            }
            else
            {
                this.noticeCount++;
                this.Guild_Notice();
            }         
        }

        #endregion

        /// <summary>
        /// パラメータ更新
        /// </summary>
        private void ParamUpdate()
        {
            // Refreshes every panel from the current manager state, then syncs the side quest
            // panels with s_sideQuestOrder: a panel is added for each quest id not yet shown, and
            // panels whose id is no longer a key are destroyed.
            if (QuestManager.Instance.s_sideQuestOrder.Count != 0)
            {
                foreach (var questPanel in sideQuestPanelList)
                {
                    questPanel.SetParam();
                }
            }

            this.datePanel.SetParam();
            this.partyOrganization.ParamSet();
            this.heldResource.SetParam();
            this.guildQuestPanel.SetPanelInfo(this.detailWindow_quest);
            this.guildEventButton.ParamSet(this.characterWindow);
            // The portrait and texts are cleared on every refresh, right after the event button is
            // given the window again.
            this.characterWindow.ReSetParam();



            //サイドクエストパネル
            for (int i = 0; i < QuestManager.Instance.s_sideQuestOrder.Count; i++)
            {
                int questid = QuestManager.Instance.s_sideQuestOrder.ToList()[i].Value.sideQuestId;

                //IDが被らなければ追加する
                SideQuestPanel temp = sideQuestPanelList.Find(p => p.questid == questid);

                // A new panel gets the quest's position i in s_sideQuestOrder as its slot, not its
                // position in sideQuestPanelList. Example: with ids 10 and 20 shown and the order
                // now 10 and 30, a panel for 30 is added with slot 1, and the panel for 20 is
                // removed below.
                if (temp == null)
                {
                    this.sideQuestPanelList.Add(UIManager.Create<SideQuestPanel>(this.gild_area_sidequestpanel.gameObject, "SideQuestPanel"));
                    // The panel just added is the last one in the list, so it is initialized
                    // through Count - 1.
                    this.sideQuestPanelList[this.sideQuestPanelList.Count - 1].Initialize(this.detailWindow_sidequest, i, questid);
                }
            }

            //新規アイテム追加通知更新
            var tempItem = ItemListManager.Instance.s_addShopList.ToList().FindAll(
                x => x.Value.newItemFlag == true);
            if (tempItem.Count != 0)
            {
                guildSideMenuPanel.SetActiveNewAddItemIcon(true);
            }
            else
            {
                guildSideMenuPanel.SetActiveNewAddItemIcon(false);
            }

            //新規採用通知更新
            var tempUpdate = CharaStatusManager.Instance.s_hireCharaDic.ToList().FindAll(
                x => x.Value.hireNewFlag == 1);
            if (tempUpdate.Count != 0)
            {
                newHireIcon.SetActive(true);
            }
            else
            {
                newHireIcon.SetActive(false);
            }
            
            // Panels to remove are collected first because removing from sideQuestPanelList inside
            // its own foreach would throw InvalidOperationException; Unity destroys their
            // GameObjects at the end of the frame.
            List<SideQuestPanel> clearList = new List<SideQuestPanel>();

            foreach (var sidequestpanel in sideQuestPanelList)
            {
                if (!QuestManager.Instance.s_sideQuestOrder.ContainsKey(sidequestpanel.questid))
                {
                    Destroy(sidequestpanel.gameObject);
                    clearList.Add(sidequestpanel);
                }
            }
            foreach (var cleardata in clearList)
            {
                sideQuestPanelList.Remove(cleardata);
            }
        }

        #region ギルド画面制御
        /// <summary>
        /// ギルド画面制御
        /// </summary>
        public void UpdateScene()
        {
            //カメラのサイズ変更
            GameManager.Instance.CanvasManager.SetCanvas();

            // Each request causes one refresh, because the flag is cleared right after
            // ParamUpdate.
            if (LoadSceneParam.Instance.isGuildUpdate)
            {
                this.ParamUpdate();
                LoadSceneParam.Instance.isGuildUpdate = false;
            }

            // This flag is not cleared here, so the icon removal is called on each UpdateScene
            // while it stays set.
            if (LoadSceneParam.Instance.isGuildEventCharaIconUpdata)
            {
                this.guildEventButton.RemoveEventCharaIcon();
            }

            // Mouse button 1 is the right button in Unity; the click goes to the guild structure
            // along with the common detail window.
            if (Input.GetMouseButtonDown(1))
            {
                //ギルド画面の右クリック処理
                this.guildStructure.MouseRightButtonClick(this.detailWindow);
            }
        }
        #endregion
    }
}

/*
 * Runs the sorting screen for the backpack list held in BattleSettingManager. Initialize binds the
 * image and button children by enum order, wires the hover and click handlers, and hides whichever
 * of the two buttons does not apply. Pressing go sets isJudge, and only after that does hovering a
 * backpack slot open the detail window. Pressing ok moves every backpack item into the guild's
 * held items through HoldItemIntoItem, empties the backpack, and picks the next scene by a fixed
 * priority. audioDelayFlag links the click and hover sound paths, so a click silences the next
 * hover sound once.
 */
namespace GuildMaster
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CaltaDex;
    using CaltaDex.UI;
    using CaltaDex.AdvSystem;

    /// <summary>
    /// 選別画面コントローラー.
    /// </summary>
    public class JudgeController : UIBaseObjectController
    {
        /// <summary>
        /// Each member name is both the child object name under Canvas/Image and the DB key passed
        /// to UISetupFromDB, and each member's value is its index in uiList.
        /// </summary>
        private enum UIImageType
        {
            judge_item_bg,
            judge_backpack_bg,
            infometion_tab_judge,
            infometion_tab_judge2,
        }

        /// <summary>
        /// Same index mapping as the images. Initialize wires judge_btn_go to Judge_Action and
        /// judge_btn_ok to Judge_AfterAction.
        /// </summary>
        private enum ButtonType
        {
            /// <summary>
            /// Index 0 in buttonList; at start it is visible only when the backpack holds at least
            /// one item.
            /// </summary>
            judge_btn_go,
            /// <summary>
            /// Index 1 in buttonList; at start it is visible only when the backpack is empty, and
            /// it is shown again by Judge_Action.
            /// </summary>
            judge_btn_ok,
        }

        /// <summary>
        /// Filled in Initialize in UIImageType order, so uiList[i] matches the enum member whose
        /// value is i.
        /// </summary>
        private List<ImageController> uiList = new List<ImageController>();

        private List<TMPro.TextMeshProUGUI> textMeshList = new List<TMPro.TextMeshProUGUI>();

        /// <summary>
        /// Filled in ButtonType order; the code indexes it with (int)ButtonType values.
        /// </summary>
        private List<ButtonController> buttonList = new List<ButtonController>();

        /// <summary>
        /// Passed to DetailWindowManager, which opens it when a slot is hovered and closes it when
        /// the pointer leaves.
        /// </summary>
        private DetailWindowCommon detailWindow;

        /// <summary>
        /// Supplies the slot images; each slot's GetNumber() is used as an index into the backpack
        /// list.
        /// </summary>
        private BackpackView packView;

        /// <summary>
        /// Prefix passed to UISetupFromDB for both the images and the buttons of this screen.
        /// </summary>
        private const string directory = "item/";

        /// <summary>
        /// 選別フラグ.
        /// </summary>
        private bool isJudge = false;

        /// <summary>
        /// 音を鳴らす処理がおかしくならないように.
        /// </summary>
        private bool audioDelayFlag = false;

        /// <summary>
        /// 初期化.
        /// </summary>
        public void Initialize()
        {
            // シーン上表示中にする.
            StatusManager.isGameDisplay = true;

            // The shared UI's message image and back button are hidden while this screen is shown.
            CommonUI commonUI = FindChild(gameObject, "Canvas/CommonUI").GetComponent<CommonUI>();
            commonUI.SetImageActive(CommonUI.UIImageType.cmd_common_message, false);
            commonUI.SetButtonActive(CommonUI.ButtonType.cmd_btn_back, false);

            // Children are matched by position: child i is looked up by the enum name whose value
            // is i, and Enum.GetName gives null for a position past the last member.
            var image = FindChild(gameObject, "Canvas/Image");
            for (int i = 0; i < image.childCount; i++)
            {
                this.uiList.Add(FindChild(image.gameObject, Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(this.uiList[i], directory, Enum.GetName(typeof(UIImageType), i));
            }

            var button = FindChild(gameObject, "Canvas/Button");
            for (int i = 0; i < button.childCount; i++)
            {
                this.buttonList.Add(FindChild(button.gameObject, Enum.GetName(typeof(ButtonType), i)).GetComponent<ButtonController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(this.buttonList[i], directory, Enum.GetName(typeof(ButtonType), i));
                // The name is copied into a local inside the loop so each lambda keeps its own
                // button's name; capturing i instead would give every listener the loop's final
                // value.
                var enterSe = Enum.GetName(typeof(ButtonType), i);
                this.buttonList[i].onEnter.AddListener(() => { this.NormalButtonSelect(enterSe); });
            }

            this.packView = FindChild(gameObject, "Canvas/BackpackView").GetComponent<BackpackView>();
            this.packView.Initialize("judge_area_pack_view");

            this.detailWindow = FindChild(gameObject, "Canvas/DetailWindowCommon").GetComponent<DetailWindowCommon>();
            this.detailWindow.Initialize();
            // The detail window is placed at the disp_x and disp_y of the moredetail_area_item3 UI
            // entry.
            this.detailWindow.SetPosition(new UnityEngine.Vector3((float)DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_item3").disp_x, (float)DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_item3").disp_y));

            // Both handlers fire on button release (onUp).
            this.buttonList[(int)ButtonType.judge_btn_go].onUp.AddListener(this.Judge_Action);
            this.buttonList[(int)ButtonType.judge_btn_ok].onUp.AddListener(this.Judge_AfterAction);

            // Exactly one button is visible at start. With items in the backpack only go shows;
            // with an empty backpack only ok shows, and pressing it runs Judge_AfterAction with
            // nothing to move.
            if (BattleSettingManager.Instance.s_backpackList.Count > 0)
            {
                this.buttonList[(int)ButtonType.judge_btn_ok].SetActive(false);
            }
            else
            {
                this.buttonList[(int)ButtonType.judge_btn_go].SetActive(false);
            }

            foreach (var item in this.packView.GetItemList())
            {
                // Every slot's on-mouse highlight is switched off.
                item.GetOnMouse().SetActive(false);
                // In C# 5 and later the foreach variable is new on each iteration, so each lambda
                // reads its own slot's number. Hovering does nothing until isJudge is set.
                item.onEnter.AddListener(() => { this.ItemEnter_Action(item.GetNumber()); });
                // Leaving a slot closes the window whether or not isJudge is set.
                item.onExit.AddListener(() => { DetailWindowManager.WindowClose(this.detailWindow); });
            }

            // 選別用の音楽を再生.
            var bgmModes = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase.LoadBgmMode;
            // Each BGM mode whose title_call equals 2 is loaded and started as a loop; if none
            // matches, no music is started here.
            foreach (var m in bgmModes)
            {
                if (m.title_call == 2)
                {
                    AudioManager.Instance.SetBgmData_ForGame(m.name, false);
                    AudioManager.Instance.PlayLoopBGM_ForGame();
                }
            }
        }

        /// <summary>
        /// ノーマルボタンの選択された時の挙動まとめ.
        /// </summary>
        /// <param name="buttonUigisStr">ボタンのUiGisの名前.</param>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            // A click sets this flag, and the first hover after it plays nothing and clears the
            // flag. Example: click ok, and the next enter event is silent while the one after
            // plays snd_cursor.
            if (this.audioDelayFlag)
            {
                this.audioDelayFlag = false;
                return;
            }

            var buttonUigis = buttonUigisStr;

            var uiGis = DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonUigis);
            // A name with no UI entry plays no hover sound.
            if (uiGis == null)
            {
                return;
            }

            // Sound slot 0 is set up and played, the same slot that NormalButtonClick uses.
            AudioManager.Instance.SysSeSetUp_ForGame(uiGis.snd_cursor, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// ノーマルボタンがクリックされた時の挙動まとめ.
        /// </summary>
        /// <param name="buttonUigisStr">ボタンのUiGisの名前.</param>
        private void NormalButtonClick(string buttonUigisStr)
        {
            // The flag is set before any lookup, so even a click that finds no sound still
            // silences the next hover sound.
            this.audioDelayFlag = true;

            var buttonUigis = buttonUigisStr;

            var uiGis = DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonUigis);

            // When the name has no UI entry it is tried as a system sound name; if neither exists,
            // nothing plays.
            if (uiGis == null)
            {
                var db = GameManager.Instance.AdvSystemCore.DatabaseHolder;

                var dbItem = db.GetSysSEDB(buttonUigisStr);
                if (dbItem == null)
                {
                    return;
                }

                AudioManager.Instance.SysSeSetUp_ForGame(dbItem.file_name, 0);
                AudioManager.Instance.PlaySysSE(0);
                return;
            }

            // A UI entry plays its snd_click here, not the snd_cursor used on hover.
            AudioManager.Instance.SysSeSetUp_ForGame(uiGis.snd_click, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// 持ち物アイテムにマウスが乗ったときの詳細.
        /// </summary>
        /// <param name="index">インデックス.</param>
        private void ItemEnter_Action(int index)
        {
            // Details appear only after the go button has been pressed.
            if (this.isJudge)
            {
                // Slots numbered at or past the backpack count hold nothing; with 3 items, slots 3
                // and up return here without a sound.
                if (BattleSettingManager.Instance.s_backpackList.Count <= index)
                {
                    return;
                }

                this.NormalButtonSelect("judge_item_image_onmouse");

                // The slot number selects the backpack entry, and that entry's packitemid is shown
                // in the judge-type detail window.
                int setItemId = BattleSettingManager.Instance.s_backpackList[index].packitemid;

                DetailWindowManager.SetItem(DetailWindowCommon.WindowType.Judge_Item, this.detailWindow, 0, setItemId, 1);
            }
        }

        /// <summary>
        /// Adds one item to the guild's held items. It builds a key from a new hold number and the
        /// item id, stores an S_HoldItem and a matching S_HoldItemStatus under that same key, then
        /// raises the over-capacity flag if needed.
        /// </summary>
        private void HoldItemIntoItem(int _itemId)
        {
            int holdNumber = 1;

            // 番号＋Id.
            string sHoldKey = string.Empty;                                    // ハッシュkeyの文字.
            int sHoldEquipedMember = 0;                                        // 所持している装備キャラ.
            int sHoldEquipedFlag = 0;                                          // 所持している装備キャラ.
            int sHoldEquipFlag = 1;                                            // 装備フラグ　初期はオン.
            int sHoldMemberId = 0;                                             // 個別キャラID.
            int sHoldEquip1 = 0;                                               // 装備可能フラグ1　シリアルから.
            int sHoldEquip2 = 0;                                               // 装備可能フラグ2　シリアルから.
            int sHoldEquip3 = 0;                                               // 装備可能フラグ3　シリアルから.
            int sHoldEquip4 = 0;                                               // 装備可能フラグ4　シリアルから.
            int sHoldEquip5 = 0;                                               // 装備可能フラグ5　シリアルから.
            int sHoldEquip6 = 0;                                               // 装備可能フラグ6　シリアルから.
            int sHoldEquip7 = 0;                                               // 装備可能フラグ7　シリアルから.
            int sHoldEquip8 = 0;                                               // 装備可能フラグ8　シリアルから.
            int sEquipSellMoney = 0;                                           // 売却価格.
            int sEquipAtk = 0;                                                 // 物理攻撃値.
            int sEquipDef = 0;                                                 // 物理防御値.
            int sMaterialName1 = 0;                                            // 消費素材1.
            int sPayvalue1 = 0;                                                // 消費素材数1.
            int sMaterialName2 = 0;                                            // 消費素材2.
            int sPayvalue2 = 0;                                                // 消費素材数2.
            int sGroupId = 0;                                                  // グループID.

            int sHold1Hp = 0;                                                  // ステータス1 HP.
            int sHold1Sp = 0;                                                  // ステータス1 SP.
            int sHold1Atk = 0;                                                 // ステータス1 物理攻撃値.
            int sHold1Def = 0;                                                 // ステータス1 物理防御値.
            int sHold1Spd = 0;                                                 // ステータス1 移動力.
            int sHold1Cri = 0;                                                 // ステータス1 クリティカル.
            int sHold1Avo = 0;                                                 // ステータス1 回避.
            int sHold1TolFir = 0;                                              // ステータス1 炎耐性.
            int sHold1TolWat = 0;                                              // ステータス1 水耐性.
            int sHold1TolThu = 0;                                              // ステータス1 雷耐性.
            int sHold1TolLig = 0;                                              // ステータス1 光耐性.
            int sHold1TolDrk = 0;                                              // ステータス1 闇耐性.
            int sHold1TolRes = 0;                                              // ステータス1 精神耐性.
            int sHold1TolProt = 0;                                             // ステータス1 物理状態異常耐性.
            int sHold1TolMgus = 0;										       // ステータス1 魔法状態異常耐性.

            if (ItemListManager.Instance.s_holdItem.Count != 0)
            {
                // The new hold number is one more than the highest one in use, or 1 when nothing
                // is held. Example: held numbers 1, 2 and 5 give 6; gaps are not reused.
                holdNumber = ItemListManager.Instance.s_holdItem.ToList().Max(x => x.Value.holdNumber) + 1;
            }

            // This is string concatenation, not addition: id 105 becomes the key "1051", and the
            // rank suffix is always 1.
            string sKey = _itemId.ToString() + "1"; // アイテムのランクは固定値.

            var dataItemList = DataBaseHolder_GuildMaster.Instance.GetItemDataList(sKey);

            // The list entry's definename points to the base item record, which supplies the group
            // and equip flags; the sell price, stats and materials come from the list entry.
            var dataItem = DataBaseHolder_GuildMaster.Instance.GetItem(dataItemList.definename);

            // ハッシュキーのアイテム名から、アイテムの情報をとってくる.
            sHoldKey = holdNumber.ToString() + "_" + _itemId.ToString(); // ホールドナンバー、アイテムID.
            sHoldEquipedMember = 0;
            sHoldEquipedFlag = 0;
            // A new item starts with no equipping member and with the equip flag on.
            sHoldEquipFlag = 1;
            sHoldMemberId = 0;
            sGroupId = dataItem.groupid;
            sHoldEquip1 = dataItem.equippossible1;
            sHoldEquip2 = dataItem.equippossible2;
            sHoldEquip3 = dataItem.equippossible3;
            sHoldEquip4 = dataItem.equippossible4;
            sHoldEquip5 = dataItem.equippossible5;
            sHoldEquip6 = dataItem.equippossible6;
            sHoldEquip7 = dataItem.equippossible7;
            sHoldEquip8 = dataItem.equippossible8;
            sEquipSellMoney = dataItemList.sellmoney;
            sEquipAtk = dataItemList.atk;
            sEquipDef = dataItemList.def;
            sMaterialName1 = dataItemList.materialname1;
            sPayvalue1 = dataItemList.payvalue1;
            sMaterialName2 = dataItemList.materialname2;
            sPayvalue2 = dataItemList.payvalue2;

            ItemList.S_HoldItem addItemKey = new ItemList.S_HoldItem(holdNumber,
                _itemId,
                sHoldEquipedMember,
                sHoldEquipedFlag,
                sHoldMemberId,
                sHoldEquipFlag,
                sEquipSellMoney,
                sEquipAtk,
                sEquipDef,
                sGroupId,
                sHoldEquip1,
                sHoldEquip2,
                sHoldEquip3,
                sHoldEquip4,
                sHoldEquip5,
                sHoldEquip6,
                sHoldEquip7,
                sHoldEquip8,
                sMaterialName1,
                sPayvalue1,
                sMaterialName2,
                sPayvalue2);

            ItemListManager.Instance.s_holdItem.Add(sHoldKey, addItemKey);

            // ハッシュキーのアイテム名から、アイテムステータスの情報をとってくる.
            sHold1Hp = dataItemList.hp_max;
            sHold1Sp = dataItemList.sp_max;
            sHold1Atk = dataItemList.atk;
            sHold1Def = dataItemList.def;
            sHold1Spd = dataItemList.spd;
            sHold1Cri = dataItemList.critical;
            sHold1Avo = dataItemList.avoide;
            sHold1TolFir = dataItemList.tol_fire;
            sHold1TolWat = dataItemList.tol_water;
            sHold1TolThu = dataItemList.tol_thunder;
            sHold1TolLig = dataItemList.tol_light;
            sHold1TolDrk = dataItemList.tol_dark;
            sHold1TolRes = dataItemList.tol_res;
            sHold1TolProt = dataItemList.tol_prs;
            sHold1TolMgus = dataItemList.tol_mrs;

            ItemList.S_HoldItemStatus itemKeyHoldItemStatus = new ItemList.S_HoldItemStatus(holdNumber,
                _itemId,
                sHold1Hp,
                sHold1Sp,
                sHold1Atk,
                sHold1Def,
                sHold1Spd,
                sHold1Cri,
                sHold1Avo,
                sHold1TolFir,
                sHold1TolWat,
                sHold1TolThu,
                sHold1TolLig,
                sHold1TolDrk,
                sHold1TolRes,
                sHold1TolProt,
                sHold1TolMgus);

            ItemListManager.Instance.s_holdItemStatus.Add(sHoldKey, itemKeyHoldItemStatus);

            int itemMax = GuildStatusManager.Instance.s_guildNowStatus.gildMaxItemValue;
            // Capacity is checked after the add: with a maximum of 50, the flag turns on when the
            // 51st item is added. The flag is only ever set here, and Judge_AfterAction reads it
            // to choose the shop scene.
            if (itemMax < ItemListManager.Instance.s_holdItem.Count)
            {
                GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag = true;
            }
        }

        /// <summary>
        /// 選択後アクション関数.
        /// </summary>
        private void Judge_AfterAction()
        {
            // The click sound comes from the judge_item_image_onmouse UI entry.
            this.NormalButtonClick("judge_item_image_onmouse");

            // Each slot's number selects the backpack entry to move; slots past the backpack count
            // are skipped.
            for (int i = 0; i < this.packView.GetItemList().Count; i++) // 持ち物の数分回す.
            {
                BackpackItemImage backpackItemIamge = this.packView.GetItemList()[i];

                int sPackNumber = this.packView.GetItemList()[i].GetNumber();
                if (BattleSettingManager.Instance.s_backpackList.Count <= sPackNumber)
                {
                    continue; // 持ち物の数以上に回らない.
                }

                int setItemId = BattleSettingManager.Instance.s_backpackList[sPackNumber].packitemid;

                // アイテム情報を持ち物→アイテムに入れる.
                this.HoldItemIntoItem(setItemId);
            }

            // The list is cleared only after the loop, because the loop reads packitemid from it.
            BattleSettingManager.Instance.s_backpackList.Clear(); // 持ち物を空にする.

            // クエクリアのクリアフラグを落とす.
            QuestManager.Instance.SetQuestClear();

            // A list copy of s_questClear is enumerated rather than the live collection.
            List<KeyValuePair<int, QuestSaveData.S_QuestClear>> copyQuestClear = QuestManager.Instance.s_questClear.ToList();

            foreach (KeyValuePair<int, QuestSaveData.S_QuestClear> s_quest in copyQuestClear)
            {
                // The first cleared quest that is still in s_questOrder sends the player to the
                // quest report, and the method ends there.
                if (s_quest.Value.isClearFlag == 1 && QuestManager.Instance.s_questOrder.ContainsKey(s_quest.Value.questId))
                {
                    SceneManager.Instance.SetScene(new QuestReportSceneController(), SceneManager.FadeType.Black);
                    return;
                }
            }

            // Side quest reports come second, and only when no ordered quest is cleared.
            if (QuestManager.Instance.d_sideQuestReport.Count > 0)
            {
                // サイドクエスト報告に行く.
                SceneManager.Instance.SetScene(new SidequestReportSceneController(), SceneManager.FadeType.Black);
                return;
            }

            // Third priority: after a battle whose result flag is 1, with a stored bad-end label
            // and name, the adventure scene runs that script if the parser accepts the label.
            // Otherwise control falls through to the checks below.
            if (LoadSceneParam.Instance.battleResultFlag == 1 && DungeonManager.Instance.d_batendlist.scriptLabel != string.Empty && DungeonManager.Instance.d_batendlist.scriptName != string.Empty) // バトル戦敗北時の処理.
            {
                ScriptCheckParser checkScriptParser = new ScriptCheckParser();
                if (checkScriptParser.CheckScriptParser(DungeonManager.Instance.d_batendlist.scriptLabel))
                {
                    string badEndScriptLabel = DungeonManager.Instance.d_batendlist.scriptLabel;
                    string badEndScriptName = DungeonManager.Instance.d_batendlist.scriptName;
                    GuildStatusManager.Instance.ChangeSceneAdventure(badEndScriptName, badEndScriptLabel, false);
                    // The stored bad-end label and name are then set to empty strings.
                    DungeonManager.Instance.ReSet_BadEndScript(string.Empty, string.Empty);
                    return;
                }
            }

            // From here on, every destination first calls IncreaseMoney and RecoverMemberDamage,
            // which the three earlier exits skip.
            if (GuildStatusManager.Instance.s_guildNowDate.gildGoLabel != string.Empty)
            {
                // スクリプトラベルチェック.
                ScriptCheckParser checkScriptParser = new ScriptCheckParser();
                // If the parser accepts the label, the game switches to the adventure scene with
                // an empty script name and label. If it rejects the label, it falls back to the
                // same shop-or-guild choice used when there is no label.
                if (checkScriptParser.CheckScriptParser(GuildStatusManager.Instance.s_guildNowDate.gildGoLabel))
                {
                    GuildStatusManager.Instance.IncreaseMoney();
                    GuildStatusManager.Instance.RecoverMemberDamage();
                    GuildStatusManager.Instance.ChangeSceneAdventure(string.Empty, string.Empty, false);
                }
                else
                {
                    if (GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag)
                    {
                        GuildStatusManager.Instance.IncreaseMoney();
                        GuildStatusManager.Instance.RecoverMemberDamage();
                        SceneManager.Instance.SetScene(new ShopSceneController(), SceneManager.FadeType.Black);
                    }
                    else
                    {
                        GuildStatusManager.Instance.IncreaseMoney();
                        GuildStatusManager.Instance.RecoverMemberDamage();
                        SceneManager.Instance.SetScene(new GuildSceneController(), SceneManager.FadeType.Black);
                    }
                }
            }
            else if (GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag)
            {
                GuildStatusManager.Instance.IncreaseMoney();
                GuildStatusManager.Instance.RecoverMemberDamage();
                SceneManager.Instance.SetScene(new ShopSceneController(), SceneManager.FadeType.Black);
            }
            else
            {
                GuildStatusManager.Instance.IncreaseMoney();
                GuildStatusManager.Instance.RecoverMemberDamage();
                SceneManager.Instance.SetScene(new GuildSceneController(), SceneManager.FadeType.Black);
            }
        }

        /// <summary>
        /// 選別ボタン選択後アクション関数.
        /// </summary>
        private void Judge_Action()
        {
            // From now on, hovering a slot shows its details.
            this.isJudge = true;

            // Swaps the buttons so ok replaces go.
            this.buttonList[(int)ButtonType.judge_btn_go].SetActive(false);
            this.buttonList[(int)ButtonType.judge_btn_ok].SetActive(true);

            // "judgment" is tried first as a UI entry and then as a system sound name.
            this.NormalButtonClick("judgment");

            // Hides the surface image of every slot's flip image.
            for (int i = 0; i < this.packView.GetItemList().Count; i++)
            {
                BackpackItemImage backpackItemIamge = this.packView.GetItemList()[i];
                backpackItemIamge.GetFlipImage().SurfaceImage.SetActive(false);
            }
        }

        /// <summary>
        /// 更新.
        /// </summary>
        public void UpdateScene()
        {
        }
    }
}

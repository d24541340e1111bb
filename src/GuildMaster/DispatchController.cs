/*
 * Drives the side-quest dispatch screen. Initialize wires the back button and guide text, builds
 * the advanced-skill icons, the image and text lists, the go button and a scroll list of character
 * thumbnails, then initializes member selection and party registration and calls SetParam to show
 * the quest chosen in LoadSceneParam. UpdateScene reads the shared PartySettingManager and
 * CharaStatusManager state to decide whether the go button is enabled, refresh the advanced-skill
 * levels and gray out thumbnails of characters already in the party or already out on dispatch.
 * OnDown registers the side-quest order, empties the dispatch party and returns to the previous
 * scene. Initialize must run before UpdateScene or OnDown, since both use the lists and controls
 * it fills.
 */
using CaltaDex;
using CaltaDex.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace GuildMaster
{
    public class DispatchController : UIBaseObjectController
    {
        /// <summary>
        /// テキストメッシュプロ
        /// </summary>
        private enum TextMeshType
        {
            /// <summary>
            /// Member order matters. Initialize stores the text child named after member i at
            /// textmeshList[i], and SetParam reads textmeshList[(int)member], so reordering members
            /// without matching scene children would fill the wrong text.
            /// </summary>
            dispatch_area_select_max,
            dispatch_area_select_min,
            dispatch_area_order_name,
            dispatch_area_week,
            dispatch_area_reward,
            dispatch_area_requireskill_level,
            dispatch_area_description,
        }

        /// <summary>
        /// 画像
        /// </summary>
        private enum UIImageType
        {
            /// <summary>
            /// Same ordering rule as TextMeshType: uiList[i] holds the image named after member i,
            /// and SetParam indexes uiList by casting a member to int.
            /// </summary>
            dispatch_bg_sidequest,
            infometion_tab_dispatch,
            dispatch_bg_detail,
            dispatch_bg_partyset,
            dispatch_tab_member,
            dispatch_bg_member,
            dispatch_bg_select_member,
            dispatch_area_info_icon01,
            dispatch_area_info_icon02,//適性アイコン
        }

        // クエスト出撃ボタン
        private ButtonController dispatch_btn_go;

        // 画像
        private List<ImageController> uiList = new List<ImageController>();

        // テキストメッシュ
        private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();

        // キャラ一覧スクロールビュー
        private ItemScrollView scrollView;

        // キャラスキル用
        private CharaSkillIcon charaSkillIcon;

        /// <summary>
        /// Both sub-controllers are set up at the end of Initialize, after the thumbnail list
        /// exists.
        /// </summary>
        private DispatchRegisterParty dispatchRegisterParty;
        private DispatchSelectMember dispatchSelectMember;


        /// <summary>
        /// サイドクエストの適正スキル
        /// </summary>
        private Dictionary<int, IconSkill> area_advskillList = new Dictionary<int, IconSkill>();
        /// <summary>
        /// Parent of the three required-skill icons that SetParam creates.
        /// </summary>
        private UIBaseObjectController dispatch_area_info_skill;
        /// <summary>
        /// Parent of one icon per advanced skill, each found under a child named "skillid" followed
        /// by that skill's id.
        /// </summary>
        private UIBaseObjectController dispatch_area_advicon;

        /// <summary>
        /// クエストID
        /// </summary>
        private int questid = -1;

        /// <summary>
        /// Folder prefix passed with each image name when the image list is set up from the
        /// database.
        /// </summary>
        private string directory = "quest/";

        /// <summary>
        /// Each call appends to uiList, textmeshList and area_advskillList. A second call would
        /// therefore add duplicate entries, and Dictionary.Add would throw on the repeated skill
        /// id.
        /// </summary>
        public void Initialize()
        {
            var commonUI = GetComponentInChildren<CommonUI>();

            // 戻るボタンのイベント追加
            commonUI.GetBackButton().onUp.RemoveAllListeners();
            // All listeners are cleared first, so only this handler runs on back. Input is ignored
            // while StatusManager.isNotUserAction is set.
            commonUI.GetBackButton().onUp.AddListener(() =>
            {
                if (CaltaDex.StatusManager.isNotUserAction)
                {
                    return;
                }

                NormalButtonClick("cmd_btn_back");

                // 戻る
                CaltaDex.SystemUtility.GetInstance().BackButton_Click(CaltaDex.AdvSystem.SceneManager.FadeType.Cross);
            });

            // 案内メッセージ取得
            var loaddata = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase;
            // The same guide message is written now and again each time the pointer leaves the
            // back button.
            var guidMessage = loaddata.GetDialogMsg("info_sidequestorder");

            commonUI.GetBackButton().onExit.AddListener(() =>
            {
                // ガイドメッセージ
                commonUI.SetMessageText(guidMessage.message);
            });
            // ガイドメッセージ
            commonUI.SetMessageText(guidMessage.message);

            // サイドクエストID取得
            questid = LoadSceneParam.Instance.selectSideQuestNumber;

            //サイドクエストの適正スキルの初期化
            dispatch_area_advicon = FindChild(gameObject, "Canvas/dispatch_area_advicon").GetComponent<UIBaseObjectController>();
            // The panel position comes from the UI record with the panel's own name.
            dispatch_area_advicon.SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("dispatch_area_advicon").disp_x,DataBaseHolder_GuildMaster.Instance.GetGUigis("dispatch_area_advicon").disp_y);
            var skillcount = DataBaseHolder_GuildMaster.Instance.GetAdvSkillList();
            // Creates one icon per advanced skill in the database, keyed by skill id so
            // UpdateScene can reach it from the party's skill ids. Every icon starts hidden and is
            // shown only when UpdateScene sees a nonzero count for it.
            for (int i = 0; i < skillcount.Count; i++)
            {
                //データベースのアドバンススキルの数分繰り返し
                var tmpAdvskillPanel = FindChild(dispatch_area_advicon.gameObject, "skillid" + skillcount[i].id).GetComponent<UIBaseObjectController>();
                var skillIcon = UIManager.Create<IconSkill>(tmpAdvskillPanel.gameObject, "AdvIcon"); //Icon作成
                var advskilldata = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(i);
                var spriteFileNameStrIcon = skillcount[i].icon_image_small;
                skillIcon.Initialize("icon/", "common/", spriteFileNameStrIcon, string.Empty, "dispatch_area_advlevel", 1, i);
                skillIcon.SetActive(false);
                area_advskillList.Add(skillcount[i].id, skillIcon);
            }

            // 依頼情報スキルの初期化
            dispatch_area_info_skill = FindChild(gameObject, "Canvas/dispatch_area_info_skill").GetComponent<UIBaseObjectController>();
            dispatch_area_info_skill.SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("dispatch_area_info_skill").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("dispatch_area_info_skill").disp_y);

            // 画像表示
            var imageView = FindChild(gameObject, "Canvas/Image");
            // The loop count comes from the scene's child count, while the name comes from the
            // enum member at the same position. This keeps uiList[i] aligned with UIImageType
            // member i.
            for (int i = 0; i < imageView.childCount; i++)
            {
                uiList.Add(FindChild(imageView.gameObject, Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, Enum.GetName(typeof(UIImageType), i));
            }

            // テキスト表示
            var textmeshView = FindChild(gameObject, "Canvas/Text");
            for (int i = 0; i < textmeshView.childCount; i++)
            {
                // Same pairing as the image loop, so textmeshList[i] matches TextMeshType member
                // i.
                textmeshList.Add(FindChild(textmeshView.gameObject, Enum.GetName(typeof(TextMeshType), i)).GetComponent<TextMeshProUGUI>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], Enum.GetName(typeof(TextMeshType), i));
            }

            // クエスト出撃ボタン
            dispatch_btn_go = FindChild(gameObject, "Canvas/Button/dispatch_btn_go").GetComponent<ButtonController>();
            DBUtility_GuildMaster.Instance.UISetupFromDB(dispatch_btn_go, "quest/", "dispatch_btn_go");
            dispatch_btn_go.onEnter.AddListener(() =>
            {
                NormalButtonSelect("dispatch_btn_go");
            });
            dispatch_btn_go.onUp.AddListener(OnDown);
            // Starts disabled; within this class only UpdateScene turns it on, once the party
            // passes its checks.
            dispatch_btn_go.SetInteractive(false);

            // ItemScrollView
            scrollView = FindChild(gameObject, "Canvas/ItemScrollView").GetComponent<ItemScrollView>();
            var param = new ItemScrollView.ItemScrollViewParam(
                "common/",
                "quest/",
                "dispatch_area_charalist_view",
                "dispatch_area_chara_thum",
                "slidebar_nob",
                "bg_slidebar_ss",
                "dispatch_bar_up",
                "dispatch_bar_down",
                "dispatch_area_scroll",
                "dispatch_scroll_top",
                "dispatch_scroll_bottom"
                );
            scrollView.Initialize(param);
            // The cursor sound plays on hovering the scrollbar only while it is not being dragged.
            scrollView.GetScrollView().ScrollbarController.onEnter.AddListener(() =>
            {
                if (!scrollView.GetScrollView().ScrollbarController.DragFlag)
                {
                    NormalButtonSelect("dispatch_bar_nob");
                }
            });

            // 生成数（プレファブ）
            var copy_per_part = DataBaseHolder_GuildMaster.Instance.GetGUigis("dispatch_area_charalist_view").initial_value;
            var copy_part = DataBaseHolder_GuildMaster.Instance.GetGUigis("dispatch_area_charalist_view").max_value;

            // キャラListをCharaStatus.Status から取得
            var charaStatusList = CharaStatusManager.Instance.s_memberCharaDic.ToList();

            // キャラスキル用
            GameObject canvasObj = FindChild(gameObject, "Canvas/CharaSkill").gameObject;
            charaSkillIcon = UIManager.Create<CharaSkillIcon>(canvasObj, "CharaSkillIcon");

            // If there are more non-dismissed characters than slots, whole blocks are added until
            // they fit. For example, 5 per block and 2 blocks give 10 slots, and 12 active
            // characters raise it to 3 blocks, or 15 slots. Any surplus slots become empty
            // placeholders.
            var total_copy = copy_per_part * copy_part;
            var whot_chara = charaStatusList.FindAll(p => p.Value.dismissFlag == 0).Count;
            if (whot_chara > total_copy)
            {
                while (whot_chara > total_copy)
                {
                    copy_part += 1;
                    total_copy = copy_per_part * copy_part;
                }
            }

            int index = 0;
            // index walks charaStatusList while i counts filled slots; the two drift apart
            // whenever dismissed characters are skipped.
            for (int i = 0; i < total_copy; i++)
            {
                // チャラベースのImage生成
                var item = UIManager.Create<CharaItemImage>(scrollView.GetScrollView().GetContent().gameObject, "CharaItemImage" + i);

                int charaId = -1;
                int memberId = -1;
                string playerIcon = string.Empty;
                string spriteCharaFileNameStr = string.Empty;

                // Past the end of the character list the slot becomes a placeholder with ids of -1
                // and no icon, which keeps the slot count fixed.
                if (charaStatusList.Count <= index)
                {
                    // 固定枚数の表示用
                    playerIcon = string.Empty;
                    memberId = -1;
                    charaId = -1;
                }
                else
                {
                    // A dismissed character gets no slot. Its item is destroyed, index moves on
                    // and i is stepped back so the same slot number goes to the next character.
                    // For example, with A, B (dismissed) and C, slot 0 gets A, slot 1 first meets
                    // B and is discarded, then gets C.
                    if (charaStatusList[index].Value.dismissFlag == 1)
                    {
                        index += 1;
                        i -= 1;
                        GameObject.Destroy(item.gameObject);
                        continue;
                    }

                    // キャラID取得
                    charaId = charaStatusList[index].Value.memberCharaId;

                    // Member取得
                    memberId = charaStatusList[index].Value.memberId;
                    var id = memberId.ToString() + charaId.ToString();

                    // 種別・レアリティに合わせたバインダー名取得
                    playerIcon = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(charaId).icon_chara_select;

                    // 遅延付きでイメージ読み込み
                    ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
                    // When the packed sprite bin is in use, the icon's bytes are taken from the
                    // "gameui.bin" set; otherwise the PNG is loaded from StreamingAssets. The bin
                    // must hold an entry with exactly this path.
                    if (resourceManager.CheckGameUigisSpriteBinFile())
                    {
                        // Bin化対応
                        spriteCharaFileNameStr = "/gameui/chara/" + playerIcon + ".png";
                        resourceManager.SetupSpriteData(
                            "gameui.bin",
                            "/gameui/chara/",
                            spriteCharaFileNameStr);
                        var bindata = resourceManager.spriteDataDic["/gameui/chara/"];
                        var data = bindata.ToList().Find(x => x.fileName == spriteCharaFileNameStr);
                        resourceManager.LoadBinSprite(data.fileName, data.fileData, -10);
                    }
                    else
                    {
                        spriteCharaFileNameStr = Application.streamingAssetsPath + "/gameui/chara/" + playerIcon + ".png";
                        resourceManager.Load(spriteCharaFileNameStr, -10);
                    }

                    index += 1;
                }

                // Dragを使う時必要
                DragEvent dragEvent = item.GetComponentInChildren<ViewItemParts>().gameObject.AddComponent<DragEvent>();
                GameObject canvas = FindChild(gameObject, "Canvas").GetComponent<Canvas>().gameObject;
                dragEvent.Setup(canvas, item.gameObject, playerIcon, scrollView.GetScrollView().GetViewPort().GetPosition());

                item.Set("quest/", "dispatch_chara_thum_bg", playerIcon, charaId, "dispatch_chara_image_onmouse");
                var onmouse = item.GetItem(ViewItemParts.PartsType.item_image_onmouse).GetComponent<ButtonController>();
                // On hover, the thumbnail's character id is mapped back to its member entry to
                // rebuild the member-plus-character key CharaSkillIcon takes; member 3 and
                // character 12 give "312". ToDictionary keys by memberCharaId, so those ids must
                // be unique or it throws.
                onmouse.onEnter.AddListener(() =>
                {
                    var chara = CharaStatusManager.Instance.s_memberCharaDic.ToDictionary(a => a.Value.memberCharaId);
                    var memberIdNum = chara[item.id].Value.memberId;
                    var idMyChara = memberIdNum.ToString() + item.id.ToString();

                    charaSkillIcon.Initialize(idMyChara);
                    charaSkillIcon.Show(true);
                });
                onmouse.onExit.AddListener(() =>
                {
                    charaSkillIcon.Show(false);
                });

                // ボタンイベントはこっちで設定する
                scrollView.AddItem(param, item);
            }

            // 出撃メンバー選択
            dispatchSelectMember = FindChild(gameObject, "Canvas/SelectMember").GetComponent<DispatchSelectMember>();
            dispatchSelectMember.Initialize();

            // 出撃パーティー設定
            dispatchRegisterParty = FindChild(gameObject, "Canvas/RegisterParty").GetComponent<DispatchRegisterParty>();
            dispatchRegisterParty.Initialize();

            // Needs textmeshList and uiList filled above, because it indexes them by enum value.
            SetParam();           
        }

        /// <summary>
        /// Plays the cursor sound from the UI record with this key; an unknown key plays nothing.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string key = buttonUigisStr;
            var dbData = DataBaseHolder_GuildMaster.Instance.GetGUigis(key);

            if (dbData == null)
            {
                return;
            }
            AudioManager.Instance.SysSeSetUp_ForGame(dbData.snd_cursor);
            AudioManager.Instance.PlaySysSE();
        }

        /// <summary>
        /// Same lookup as NormalButtonSelect, but plays the record's click sound.
        /// </summary>
        private void NormalButtonClick(string buttonUigisStr)
        {
            string key = buttonUigisStr;
            var dbData = DataBaseHolder_GuildMaster.Instance.GetGUigis(key);

            if (dbData == null)
            {
                return;
            }
            AudioManager.Instance.SysSeSetUp_ForGame(dbData.snd_click);
            AudioManager.Instance.PlaySysSE();
        }

        /// <summary>
        /// クエスト出撃ボタン
        /// </summary>
        private void OnDown()
        {
            // Clicks are ignored while user input is blocked.
            if (CaltaDex.StatusManager.isNotUserAction)
            {
                return;
            }

            NormalButtonClick("dispatch_btn_go");

            string message = string.Empty;
            // The quest's display name replaces the "%sq" placeholder in the confirmation text.
            var dicData = DataBaseHolder_GuildMaster.Instance.GetSideQuest(LoadSceneParam.Instance.selectSideQuestNumber);
            message = dicData.showname;

            // ダイアログ
            DialogManager dialog = new DialogManager();
            // With confirmation dialogs on, the order, the party reset and the return all wait for
            // Yes; otherwise they run at once. Both paths perform the same steps.
            if (CaltaDex.System.UserSaveData.UserConfig.System.isShowDialog)
            {
                dialog.Create("mes_sidequest_order_01");
                dialog.ChangeMessageText("%sq", message);
                dialog.SetYesButtonEvent(() =>
                {
                    QuestManager.Instance.SetSideQuestOrder(LoadSceneParam.Instance.selectSideQuestNumber);

                    // Party＆DispatchParty_allの情報をリセット
                    var container = PartySettingManager.Instance.s_dispatchParty;
                    // Each slot holding a member is emptied to -1 and its flag set to 2. Slots
                    // whose memberId is already -1 are left untouched.
                    for (int i = 0; i < container.Count; i++)
                    {
                        if (container[i].memberId != -1)
                        {
                            PartySettingManager.Instance.s_dispatchParty[i].memberId = -1;
                            PartySettingManager.Instance.s_dispatchParty[i].partyCharaId = -1;
                            PartySettingManager.Instance.s_dispatchParty[i].dispathFlag = 2;
                        }
                    }

                    SystemUtility.GetInstance().BackButton_Click(CaltaDex.AdvSystem.SceneManager.FadeType.Cross);
                });
            }
            else
            {
                QuestManager.Instance.SetSideQuestOrder(LoadSceneParam.Instance.selectSideQuestNumber);

                // Party＆DispatchParty_allの情報をリセット
                var container = PartySettingManager.Instance.s_dispatchParty;
                for (int i = 0; i < container.Count; i++)
                {
                    if (container[i].memberId != -1)
                    {
                        PartySettingManager.Instance.s_dispatchParty[i].memberId = -1;
                        PartySettingManager.Instance.s_dispatchParty[i].partyCharaId = -1;
                        PartySettingManager.Instance.s_dispatchParty[i].dispathFlag = 2;
                    }
                }

                SystemUtility.GetInstance().BackButton_Click(CaltaDex.AdvSystem.SceneManager.FadeType.Cross);
            }
        }

        private void SetParam()
        {
            // Reads LoadSceneParam directly rather than the questid field; both come from
            // selectSideQuestNumber.
            int target = LoadSceneParam.Instance.selectSideQuestNumber;

            //選択中の知らせボードを参照
            textmeshList[(int)TextMeshType.dispatch_area_week].text = QuestManager.Instance.d_sideQuestList[target].sideQuestWeekValue.ToString();
            textmeshList[(int)TextMeshType.dispatch_area_select_min].text = QuestManager.Instance.d_sideQuestList[target].sideQuestMinValue.ToString();
            textmeshList[(int)TextMeshType.dispatch_area_select_max].text = QuestManager.Instance.d_sideQuestList[target].sideQuestMaxValue.ToString();

            textmeshList[(int)TextMeshType.dispatch_area_order_name].text = QuestManager.Instance.d_sideQuestList[target].sideQuestShowName;
            textmeshList[(int)TextMeshType.dispatch_area_description].text = QuestManager.Instance.d_sideQuestList[target].sideQuestText;
            textmeshList[(int)TextMeshType.dispatch_area_reward].text = QuestManager.Instance.d_sideQuestList[target].sideQuestRewardValue.ToString();
            // Both info icons are looked up under the "common/" folder.
            uiList[(int)UIImageType.dispatch_area_info_icon01].ChangeSprite("common/" + QuestManager.Instance.d_sideQuestList[target].sideQuestIconImage1);
            uiList[(int)UIImageType.dispatch_area_info_icon02].ChangeSprite("common/" + QuestManager.Instance.d_sideQuestList[target].sideQuestIconImage2);

            // 左下スキル生成
            string skillid1 = QuestManager.Instance.d_sideQuestList[target].sideQuestSkill1Icon;
            string skillid2 = QuestManager.Instance.d_sideQuestList[target].sideQuestSkill2Icon;
            string skillid3 = QuestManager.Instance.d_sideQuestList[target].sideQuestSkill3Icon;
            int skillvalue1 = QuestManager.Instance.d_sideQuestList[target].sideQuestLevel1Value;
            int skillvalue2 = QuestManager.Instance.d_sideQuestList[target].sideQuestLevel2Value;
            int skillvalue3 = QuestManager.Instance.d_sideQuestList[target].sideQuestLevel3Value;

            //左下スキル必要値の文字列生成
            string i_text1 = "dispatch_area_requireskill_level";
            // Three icons are always created, each named after its skill id. The level key i_text1
            // is cleared when skill 2 has level 0 and is never restored, so skill 3's label also
            // stays empty. For example, levels 3, 0, 2 show a level label only on skill 1.
            var skill1 = UIManager.Create<IconSkill>(dispatch_area_info_skill.gameObject, skillid1.ToString());
            skill1.Initialize("icon/", "common/", skillid1, string.Empty, i_text1, skillvalue1, 0);
            if (skillvalue2 == 0)
            {
                i_text1 = string.Empty;
            }
            var skill2 = UIManager.Create<IconSkill>(dispatch_area_info_skill.gameObject, skillid2.ToString());
            skill2.Initialize("icon/", "common/", skillid2, string.Empty, i_text1, skillvalue2, 1);
            if (skillvalue3 == 0)
            {
                i_text1 = string.Empty;
            }
            var skill3 = UIManager.Create<IconSkill>(dispatch_area_info_skill.gameObject, skillid3.ToString());
            skill3.Initialize("icon/", "common/", skillid3, string.Empty, i_text1, skillvalue3, 2);
        }

        // クエスト周りまとめて計算
        private bool CheckSkillLevel()
        {
            // Requirements are checked as a chain. Skill 1 must be met; a zero id for skill 2 or
            // skill 3 ends the chain as passed. A requirement is met when its id is among the
            // party skills and that skill's count is at least the required level. For example,
            // requiring id 4 at level 2 and id 7 at level 1 against a party of {4: 3, 7: 0}: 2 <=
            // 3 passes, 1 <= 0 fails, so the result is false.
            int skillvalue1 = QuestManager.Instance.d_sideQuestList[questid].sideQuestSkill1Id;
            int skillvalue2 = QuestManager.Instance.d_sideQuestList[questid].sideQuestSkill2Id;
            int skillvalue3 = QuestManager.Instance.d_sideQuestList[questid].sideQuestSkill3Id;
            int skillvalue1_min = QuestManager.Instance.d_sideQuestList[questid].sideQuestLevel1Value;
            int skillvalue2_min = QuestManager.Instance.d_sideQuestList[questid].sideQuestLevel2Value;
            int skillvalue3_min = QuestManager.Instance.d_sideQuestList[questid].sideQuestLevel3Value;

            // The party skill dictionary is copied into parallel id and count arrays in
            // enumeration order; IndexOf then picks the first matching id.
            int[] skillIds = new int[PartySettingManager.Instance.s_dispatchSkill.Count];
            int[] skillCounts = new int[PartySettingManager.Instance.s_dispatchSkill.Count];
            var list = PartySettingManager.Instance.s_dispatchSkill.ToList();
            int count = 0;
            foreach (var item in list)
            {
                skillIds[count] = item.Value.dispatchSkillId;
                skillCounts[count] = item.Value.dispatchSkillCount;
                count++;
            }
            int n = 0;
            // Skill 1 has no zero shortcut, so its id must appear among the party skills or the
            // result is false.
            if (skillIds.Contains(skillvalue1))
            {
                n = Array.IndexOf(skillIds, skillvalue1);
                if (skillvalue1_min <= skillCounts[n])
                {
                    if (skillvalue2 == 0)
                    {
                        return true;
                    }
                    if (skillIds.Contains(skillvalue2))
                    {
                        n = Array.IndexOf(skillIds, skillvalue2);
                        if (skillvalue2_min <= skillCounts[n])
                        {
                            if (skillvalue3 == 0)
                            {
                                return true;
                            }
                            if (skillIds.Contains(skillvalue3))
                            {
                                n = Array.IndexOf(skillIds, skillvalue3);
                                if (skillvalue3_min <= skillCounts[n])
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 戦闘中にキャラクターが来てないかチェック
        /// </summary>
        /// <returns></returns>
        private bool CheckDispatchMember(List<PartySetting.S_DispatchParty> charaCount)
        {
            // Returns true at the first filled slot whose character has isDispatch set to 1; an
            // empty list gives false. Each key is the member id followed by the character id, both
            // as strings, and it must exist in s_memberCharaDic.
            for (int i = 0; i < charaCount.Count; i++)
            {
                var dispChara = charaCount[i].memberId.ToString() + charaCount[i].partyCharaId.ToString();
                if (CharaStatusManager.Instance.s_memberCharaDic[dispChara].isDispatch == 1)//戦闘中はtrue
                {
                    return true;
                }
            }
            return false;
        }

        #region CheckCharaData
        /// <summary>
        /// Scrollで表示されているCharaImageをPartySettingManager.Instance.s_dispatchPartyに合わせて再表示する
        /// </summary>
        /// <returns></returns>
        public void UpdateScene()
        {
            // Only the thumbnails' interactivity changes here; the go button and skill icons are
            // refreshed from the current party slots.
            int target = LoadSceneParam.Instance.selectSideQuestNumber;

            //敢えてScrollviewItemは更新しない
            var charaCount = PartySettingManager.Instance.s_dispatchParty.FindAll(a => a.partyCharaId != Constant.DATABASE_INIT_MINUS_1);
            //その部屋に出撃用のパーティー枠が空いているかのチェック（助っ人システム用）
            var battleFlag = PartySettingManager.Instance.s_dispatchParty.FindAll(a => a.partyId != Constant.DATABASE_INIT_MINUS_1);

            // Checks run in order, and the first failure disables the go button: a party member
            // already out on dispatch, then fewer members than sideQuestMinValue (for example, 2
            // filled slots against a minimum of 3), then unmet skills. If the quest id is missing
            // from the list, the button keeps its previous state.
            if (QuestManager.Instance.d_sideQuestList.ContainsKey(target))
            {
                //出撃中のキャラがいないかチェック
                if (CheckDispatchMember(charaCount))
                {
                    dispatch_btn_go.SetInteractive(false);
                }
                //人数チェックと依頼規定人数を求める
                else if (QuestManager.Instance.d_sideQuestList[target].sideQuestMinValue > charaCount.Count)
                {
                    // 依頼規定数を満たしているか
                    dispatch_btn_go.SetInteractive(false);
                }
                //適正スキルチェック
                else if (!CheckSkillLevel())
                {
                    dispatch_btn_go.SetInteractive(false);
                }
                else
                {
                    dispatch_btn_go.SetInteractive(true);
                }
            }

            // The advanced-skill icons are refreshed only when some slot has a party id. Each
            // party skill that has an icon gets its level text, and is hidden at count 0 and shown
            // otherwise. Skills without an icon in area_advskillList are skipped.
            if (battleFlag.Count > 0)
            {
                var list = PartySettingManager.Instance.s_dispatchSkill.ToList();
                // 適正アドバンススキルの値の更新
                for (int j = 0; j < list.Count; j++)
                {
                    //アドバンススキルの画像をデータベースから呼びだす
                    var spriteFileNameStrIcon = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(list[j].Value.dispatchSkillId).icon_image_small;
                    if (area_advskillList.ContainsKey(list[j].Value.dispatchSkillId))//適性アドバンススキルの数と所持してるスキルの数
                    {
                        area_advskillList[list[j].Value.dispatchSkillId].ChangeLevelText(list[j].Value.dispatchSkillCount);//lvの値を変更
                        if (list[j].Value.dispatchSkillCount == 0)
                        {
                            if (area_advskillList[list[j].Value.dispatchSkillId].IsActive())
                            {
                                area_advskillList[list[j].Value.dispatchSkillId].SetActive(false);//全部がLv0ならフィルターからオブジェクト自体を非アクティブへ
                            }
                        }
                        else
                        {
                            if (!area_advskillList[list[j].Value.dispatchSkillId].IsActive())//Active状態にする
                            {
                                area_advskillList[list[j].Value.dispatchSkillId].SetActive(true);
                            }
                        }
                    }
                }
            }

            // リストに表示されている全キャラにグレーを付ける
            var itemViewList = scrollView.GetScrollView().GetItemList();

            // With members in the party, each thumbnail whose id matches a dispatch slot is
            // disabled and the rest are enabled. A placeholder's id of -1 matches any empty slot,
            // so placeholders are disabled while a slot is free.
            if (charaCount.Count != 0)
            {
                for (int i = 0; i < itemViewList.Count; i++)
                {
                    var charaImage = itemViewList[i].GetComponent<CharaItemImage>();

                    var key = PartySettingManager.Instance.s_dispatchParty.Find(x => x.partyCharaId == charaImage.id);
                    if (key != null)
                    {
                        charaImage.GetItem(ViewItemParts.PartsType.item_image_onmouse).SetInteractive(false);
                    }
                    else
                    {
                        charaImage.GetItem(ViewItemParts.PartsType.item_image_onmouse).SetInteractive(true);
                    }
                }

                // 出撃したキャラにグレーを付ける
                var keyChara = CharaStatusManager.Instance.s_memberCharaDic.ToList().FindAll(x => x.Value.isDispatch == 1);
                // A single pass pairs dispatched characters, taken in s_memberCharaDic order, with
                // thumbnails in list order. index advances only on a match, so this depends on the
                // items having been created in that same order.
                int index = 0;
                for (int i = 0; i < itemViewList.Count; i++)
                {
                    if (keyChara.Count > index)
                    {
                        var item = itemViewList[i].GetComponent<CharaItemImage>();
                        if (item != null)
                        {
                            if (item.id == keyChara[index].Value.memberCharaId)
                            {
                                itemViewList[i].GetComponent<CharaItemImage>().GetItem(ViewItemParts.PartsType.item_image_onmouse).SetInteractive(false);
                                index += 1;
                            }
                        }
                    }
                }
            }
            else
            {
                // With no party members, every thumbnail is first re-enabled. Then each dispatched
                // character's thumbnail is found by id and disabled, one per loop pass, so at most
                // itemViewList.Count characters are handled.
                var keyChara = CharaStatusManager.Instance.s_memberCharaDic.ToList().FindAll(x => x.Value.isDispatch == 1);
                if (keyChara != null)
                {
                    int index = 0;
                    for (int i = 0; i < itemViewList.Count; i++)
                    {
                        var item = itemViewList[i].GetComponent<CharaItemImage>();
                        item.GetItem(ViewItemParts.PartsType.item_image_onmouse).SetInteractive(true);
                    }

                    for (int i = 0; i < itemViewList.Count; i++)
                    {
                        if (keyChara.Count > index)
                        {
                            var charaId = keyChara[index].Value.memberCharaId;
                            CharaItemImage item = itemViewList.Find(x => x.GetComponent<CharaItemImage>().id == charaId).GetComponent<CharaItemImage>();
                            if (item != null)
                            {
                                if (item.id == keyChara[index].Value.memberCharaId)
                                {
                                    item.GetItem(ViewItemParts.PartsType.item_image_onmouse).SetInteractive(false);
                                    index += 1;
                                }
                            }
                        }
                    }
                }
                else
                {
                    //表示してるキャラ分
                    for (int i = 0; i < itemViewList.Count; i++)
                    {
                        // Only thumbnails with a positive id are re-enabled, which leaves
                        // placeholders as they are.
                        var item = itemViewList[i].GetComponent<CharaItemImage>();
                        if (item.id > 0)
                        {
                            item.GetItem(ViewItemParts.PartsType.item_image_onmouse).SetInteractive(true);
                        }
                    }
                }
            }
        }
        #endregion
    }
}

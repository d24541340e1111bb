/*
 * Builds the quest report screen that lists up to three quests from the current order whose clear
 * record is set. Initialize binds the image, button and text children by enum name and sets each
 * up from the UI database. It then walks the first three order entries, marks each cleared one as
 * done in s_questSet and collects its id in questidList. SetParam sums rewards for exactly those
 * ids, so it has to run after that loop. OkButton_Click removes the same ids from the order, calls
 * SetQuestReportResourceItem, and then picks the next scene: side-quest report, bad-end script,
 * guild script, shop, or guild room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GuildMaster
{
    public class QuestReportController : UIBaseObjectController
    {
        /// <summary>
        /// Each list is filled by looking up children by enum name rather than by hierarchy
        /// position, so a list index always equals the matching enum value.
        /// </summary>
        private List<ButtonController> buttonList = new List<ButtonController>();

        private List<ImageController> uiList = new List<ImageController>();

        private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();

        /// <summary>
        /// Holds three slot panels after Initialize, one per slot, whether or not that slot is
        /// shown.
        /// </summary>
        List<QuestReportParts> questReportPartsList = new List<QuestReportParts>();

        /// <summary>
        /// Ids of the quests consumed by this report; SetParam sums their rewards and
        /// OkButton_Click removes them from the quest order.
        /// </summary>
        List<int> questidList = new List<int>();

        /// <summary>
        /// Prefix passed to UISetupFromDB for images and buttons; the text setup call takes no
        /// directory.
        /// </summary>
        readonly string directory = "quest/";

        /// <summary>
        /// Member names are both child object names and UI database keys, and each member's ordinal
        /// is its list index.
        /// </summary>
        private enum UIImageType
        {
            goalquest_bg_report,
            infometion_tab_goalquest,
            goalquest_money_bg,
        }
        private enum TextMeshType
        {
            goalquest_area_money,
            goalquest_area_money_count,
        }
        private enum ButtonType
        {
            goalquest_btn_ok,

        }

        public void Initialize()
        {

            StatusManager.isGameDisplay = true;

            GameManager.Instance.AdvSystemCore.mainCamera.gameObject.SetActive(true);

            //シーンのリスト化
            Transform imageChild = FindChild(gameObject, "Canvas/Image");
            // The loop count comes from the child count while each name comes from the enum, so
            // Canvas/Image must not hold more children than the three UIImageType members.
            for (int i = 0; i < imageChild.childCount; ++i)
            {
                uiList.Add(FindChild(imageChild.gameObject, Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, Enum.GetName(typeof(UIImageType), i));
            }
            //シーンのリスト化
            Transform buttonChild = FindChild(gameObject, "Canvas/Button");
            for (int i = 0; i < buttonChild.childCount; ++i)
            {
                buttonList.Add(FindChild(buttonChild.gameObject, Enum.GetName(typeof(ButtonType), i)).GetComponent<ButtonController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, Enum.GetName(typeof(ButtonType), i));
                // The name is copied into a fresh local on every pass so each lambda captures its
                // own button's key instead of the shared loop variable.
                string enterSe = Enum.GetName(typeof(ButtonType), i);
                buttonList[i].onEnter.AddListener(() =>
                {
                    NormalButtonSelect(enterSe);
                });
                string upSe = Enum.GetName(typeof(ButtonType), i);
                buttonList[i].onUp.AddListener(() =>
                {
                    NormalButtonClick(upSe);
                });
            }
            // This handler is added after goalquest_btn_ok's click-sound listener.
            buttonList[(int)ButtonType.goalquest_btn_ok].onUp.AddListener(OkButton_Click);

            //シーンのリスト化
            Transform textChild = FindChild(gameObject, "Canvas/Text");
            for (int i = 0; i < textChild.childCount; ++i)
            {
                // Text children take their keys from TextMeshType, so Canvas/Text must not hold
                // more than its two members.
                textmeshList.Add(FindChild(textChild.gameObject, Enum.GetName(typeof(TextMeshType), i)).GetComponent<TextMeshProUGUI>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], Enum.GetName(typeof(TextMeshType), i));

            }

            //最大3つまで表示
            List<KeyValuePair<int, QuestSaveData.S_QuestOrder>> QuestList = QuestManager.Instance.s_questOrder.ToList();
            for (int i = 0; i < 3; i++)
            {
                // Slot panels use 1-based names, so i = 0 finds QuestReportParts1; each panel is
                // hidden first so unused slots stay off.
                questReportPartsList.Add(FindChild(gameObject, ("Canvas/QuestReportParts" + (i + 1))).GetComponent<QuestReportParts>());
                questReportPartsList[i].SetActive(false);
                // A slot stays hidden when the order has too few entries, the quest has no clear
                // record, or isClearFlag is not 1. Example: order holds ids 5 and 8, only 5
                // cleared: slot 1 shows 5, slots 2 and 3 stay hidden, questidList becomes [5].
                if (QuestList.Count > i)
                {
                    int questId = QuestList[i].Value.questId;
                    if (QuestManager.Instance.s_questClear.ContainsKey(questId))
                    {
                        if (QuestManager.Instance.s_questClear[questId].isClearFlag == 1)
                        {
                            questReportPartsList[i].SetActive(true);
                            questReportPartsList[i].Initialize(questId);

                            //座標系移動
                            questReportPartsList[i].SetPosition(
                                DataBaseHolder_GuildMaster.Instance.GetGUigis("goalquest_area_list" + (i + 1)).disp_x,
                               DataBaseHolder_GuildMaster.Instance.GetGUigis("goalquest_area_list" + (i + 1)).disp_y
                            );

                            //クエスト消化
                            QuestManager.Instance.s_questSet[questId].questStateFlag = 0;//0はクリア前フラグ
                            QuestManager.Instance.s_questSet[questId].questClearFlag = 1;//1はクリアフラグ
                            QuestManager.Instance.ClearQuestTemporarilySaved(questId);

                            // Adding the id here is what makes SetParam count its reward and
                            // OkButton_Click remove it from the order.
                            questidList.Add(questId);
                        }
                    }
                }
            }

            //パラメータを表示
            SetParam();


            //DBからSEをかける
            DataBaseHolder database = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            System_SE clearSe = database.GetSysSEDB("result_clear");
            if (clearSe != null)
            {
                AudioManager.Instance.SysSeSetUp_ForGame(clearSe.file_name, 0);
                AudioManager.Instance.PlaySysSE(0);
            }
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

        //金銭をセット
        void SetParam()
        {
            // The money currently held, before this report's rewards are paid.
            textmeshList[(int)TextMeshType.goalquest_area_money].text = GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue.ToString();

            int sumQuestReward = 0;
            foreach (int questId in questidList)
            {
                if (QuestManager.Instance.d_questList.ContainsKey(questId))
                {
                    sumQuestReward += QuestManager.Instance.d_questList[questId].questRewardValue;
                }
            }

            textmeshList[(int)TextMeshType.goalquest_area_money_count].text = sumQuestReward.ToString();
        }

        //シーンの更新処理
        public void UpdateScene()
        {
        }

        //OKボタンがクリックされたとき
        private void OkButton_Click()
        {

            foreach (int questId in questidList)
            {
                //削除
                QuestManager.Instance.s_questOrder.Remove(questId);
            }

            QuestManager.Instance.SetQuestReportResourceItem();

            //枝クエストがあるならば、シーンシーケンスの変更
            if (QuestManager.Instance.d_sideQuestReport.Count > 0)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new SidequestReportSceneController(), SceneManager.FadeType.Black);
            }
            else
            {
                //バッドエンドかつ、サインインのスクリプトが両方入っていたら起動してみる
                if (LoadSceneParam.Instance.battleResultFlag == 1 &&
                    DungeonManager.Instance.d_batendlist.scriptLabel != string.Empty &&
                    DungeonManager.Instance.d_batendlist.scriptName != string.Empty)
                {
                    //ファイルの存在チェック
                    ScriptCheckParser scriptCheckParser = new ScriptCheckParser();
                    if (scriptCheckParser.CheckScriptParser(DungeonManager.Instance.d_batendlist.scriptLabel))
                    {
                        SingletonMonoBehaviour<AudioManager>.Instance.ForcedStopBGM();
                        SingletonMonoBehaviour<AudioManager>.Instance.StopAllSysSe();
                        string scriptName = DungeonManager.Instance.d_batendlist.scriptLabel;
                        string scriptLabel = DungeonManager.Instance.d_batendlist.scriptName;
                        GuildStatusManager.Instance.ChangeSceneAdventure(scriptLabel, scriptName, false);
                        // Clearing both fields to empty makes this branch's check fail on later
                        // reports.
                        DungeonManager.Instance.ReSet_BadEndScript(string.Empty, string.Empty);
                        return;
                    }
                }

                // The guild script route runs only when gildGoLabel is non-empty and passes the
                // same script check; ChangeSceneAdventure gets empty names here.
                if (GuildStatusManager.Instance.s_guildNowDate.gildGoLabel != string.Empty)
                {
                    //ファイルの存在チェック
                    ScriptCheckParser scriptCheckParser = new ScriptCheckParser();
                    if (scriptCheckParser.CheckScriptParser(GuildStatusManager.Instance.s_guildNowDate.gildGoLabel))
                    {
                        SingletonMonoBehaviour<AudioManager>.Instance.ForcedStopBGM();
                        SingletonMonoBehaviour<AudioManager>.Instance.StopAllSysSe();
                        GuildStatusManager.Instance.IncreaseMoney();
                        GuildStatusManager.Instance.RecoverMemberDamage();
                        GuildStatusManager.Instance.ChangeSceneAdventure(string.Empty, string.Empty, false);
                        return;
                    }
                }

                //ダンジョン後にショップへ
                if (GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag)
                {
                    //上納金設定
                    GuildStatusManager.Instance.IncreaseMoney();
                    GuildStatusManager.Instance.RecoverMemberDamage();
                    SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new ShopSceneController(), SceneManager.FadeType.Black);
                    return;
                }
                //ギルド長室へ戻る
                else
                {
                    //上納金設定
                    GuildStatusManager.Instance.IncreaseMoney();
                    GuildStatusManager.Instance.RecoverMemberDamage();
                    SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new GuildSceneController(), SceneManager.FadeType.Black);

                }
            }
        }

    }
}

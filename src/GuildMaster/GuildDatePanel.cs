/*
 * Drives the date panel at the top left of the guild screen. It binds its child images, buttons
 * and texts by enum name, styles them from the UI database, sets up the fame gauge, and fills in
 * month, week, member counts and guild level. The next-week button plays its click sound and then,
 * after an optional confirmation, runs a coroutine that advances the guild date, refreshes quests,
 * characters and shop items, and picks the next scene. Initialize must run before SetParam,
 * because SetParam indexes the lists Initialize fills by enum value.
 */
using CaltaDex;
using CaltaDex.UI;
using CaltaDex.AdvSystem;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
namespace GuildMaster
{
    /// <summary>
    /// ギルドトップの左上の日付周りのUI
    /// </summary>
    public class GuildDatePanel : UIBaseObjectController
    {
        /// <summary>
        /// 名誉度ゲージController
        /// </summary>
        SliderController gildLevelGage;

        /// <summary>
        /// Each name is both the child object name under "Button" and the UI database key. The
        /// value is also the index into buttonList, so the order must match the order in which
        /// Initialize adds the buttons.
        /// </summary>
        enum ButtonType
        {
            gild_btn_nextweek,
        }

        /// <summary>
        /// Names match the children under "Text", and values index textmeshList in SetParam.
        /// gild_area_month also appears in UIImageType, which works because the two lookups search
        /// different parent objects.
        /// </summary>
        enum TextMeshType
        {
            gild_area_month,
            gild_area_week,
            gild_area_level,
            gild_area_currentadv,
            gild_area_maxadv,
        }

        /// <summary>
        /// Names match the children under "Image", and values index uiList.
        /// </summary>
        enum UIImageType
        {
            gild_data_bg,
            gild_area_month,
            gild_week_tip,
            gild_maxadv_slash,
        }

        /// <summary>
        /// Filled in child order by Initialize, so list index i holds the object named after enum
        /// value i.
        /// </summary>
        List<ImageController> uiList = new List<ImageController>();
        List<ButtonController> buttonList = new List<ButtonController>();
        List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();

        /// <summary>
        /// Prefix for sprite paths in the image and button database setup and in the GetSprite and
        /// ChangeSprite calls. Texts are set up without it.
        /// </summary>
        private string directory = "gild/";


        /// <summary>
        /// 初期化
        /// </summary>

        public void Initialize()
        {

            //UIの表示
            var trans0 = FindChild(gameObject, "Image");
            // The loop runs over the child count, not the enum size. Each index is cast to
            // UIImageType and its name is used to find the child, so extra children would yield
            // enum values whose ToString is just the number.
            for (int i = 0; i < trans0.childCount; i++)
            {
                uiList.Add(FindChild(trans0.gameObject, ((UIImageType)i).ToString()).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, ((UIImageType)i).ToString());

            }

            var trans1 = FindChild(gameObject, "Button");
            for (int i = 0; i < trans1.childCount; i++)
            {
                buttonList.Add(FindChild(trans1.gameObject, ((ButtonType)i).ToString()).GetComponent<ButtonController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, ((ButtonType)i).ToString());

                // The name is copied into a fresh local on each pass because a for-loop variable
                // is shared across iterations. Capturing i directly would make every listener see
                // its value after the loop ends.
                string enterSe = ((ButtonType)i).ToString();
                buttonList[i].onEnter.AddListener(() => { NormalButtonSelect(enterSe); });

                string upSe = ((ButtonType)i).ToString();
                buttonList[i].onUp.AddListener(() => { NormalButtonClick(upSe); });
            }
               
                // This listener is added on top of the click sound
                // registered in the loop.
                buttonList[(int)ButtonType.gild_btn_nextweek].onUp.AddListener(() => { ShowDialogNextWkkeMessage(); });


            // Text objects pass only their name as the database key, with no sprite directory.
            var trans3 = FindChild(gameObject, "Text");
            for (int i = 0; i < trans3.childCount; i++)
            {
                textmeshList.Add(FindChild(trans3.gameObject, ((TextMeshType)i).ToString()).GetComponent<TextMeshProUGUI>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], ((TextMeshType)i).ToString());

            }

            // SetupComponent gets an empty string. The gauge position comes from the database
            // entry gild_area_levelgage rather than from the scene layout.
            gildLevelGage = GetComponentInChildren<SliderController>();
            gildLevelGage.SetupComponent(string.Empty);
            double gageposx = DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_levelgage").disp_x;
            double gageposy = DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_levelgage").disp_y;
            gildLevelGage.SetPosition(gageposx, gageposy);

            //今のスプライトのモジュール番号からデータベースからモジュール名を引いて、画像を取得する
            string bg_str = DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_levelgage_bar").modulename;
            // ResourceManager is found by object name each time Initialize runs. Both gauge
            // sprites below are loaded through it with the gild/ prefix.
            ResourceManager rm = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
            Image im = gildLevelGage.transform.Find("Slider/Background").GetComponent<Image>();
            im.sprite = rm.GetSprite(directory + bg_str);

            string knob_str = DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_levelgage_knob").modulename;
            // Fill Area/Fill is the part of a Unity Slider that grows with the value. The knob
            // module image therefore becomes the filled portion, and the bar image is the
            // background.
            Image im2 = gildLevelGage.transform.Find("Slider/Fill Area/Fill").GetComponent<Image>();
            im2.sprite = rm.GetSprite(directory + knob_str);
            GuildStatus.S_GuildNowStatus gnstatus = GuildStatusManager.Instance.s_guildNowStatus;
            // Integer math: with 45 fame now and 120 needed, 45*100/120 = 37 (37.5 truncated).
            // Multiplying before dividing keeps the result from collapsing to 0, which is what
            // 45/120*100 would give.
            int valuePer = (gnstatus.gildNowFameValue * 100) / gnstatus.gildNextFameValue;
            gildLevelGage.SetValue(valuePer);



            // SetParam writes the date and member texts after the gauge is set. It is public, so
            // it can also be called later to refresh them.
            SetParam();


        }
        /// <summary>
        /// Hover sound. It looks up the button's database entry by name; if the entry is found, it
        /// loads the cursor sound into system SE slot 0 and plays it. An unknown name makes no
        /// sound.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string uigisStr = buttonUigisStr;

            G_Uigis uigis1 = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigisStr);
            if (uigis1 == null)
            {
                return;
            }

            AudioManager.Instance.SysSeSetUp_ForGame(uigis1.snd_cursor, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Same lookup as NormalButtonSelect, but it uses the click sound. Both methods load their
        /// sound into system SE slot 0.
        /// </summary>
        private void NormalButtonClick(string buttonUigisStr)
        {
            string uigisStr = buttonUigisStr;


            G_Uigis uigis1 = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigisStr);
            if (uigis1 == null)
            {
                return;
            }

            AudioManager.Instance.SysSeSetUp_ForGame(uigis1.snd_click, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

         /// <summary>
        /// 翌週へ進む確認ダイアログを表示する
        /// </summary>
        void ShowDialogNextWkkeMessage()
        {
            // When the user config turns dialogs off, the coroutine starts right away without
            // asking. Otherwise it starts only from the yes button of the mes_guild_nextweek
            // dialog.
            var dialog = new DialogManager();
            if (CaltaDex.System.UserSaveData.UserConfig.System.isShowDialog)
            {
                dialog.Create("mes_guild_nextweek", null, null);
                dialog.SetYesButtonEvent(() =>
                {
                    StartCoroutine(NextWeek_Click());
                });
            }
            else
            {
                StartCoroutine(NextWeek_Click());
            }
        }

        IEnumerator NextWeek_Click()
        {
            // Polls once per frame until GameManager's DialogManager reports no dialog created, so
            // the week advances only after any dialog is gone. The body then runs once and breaks.
            while (true)
            {
                if (!GameManager.Instance.DialogManager.IsCreateDialog())
                {

                    // The date advances before any of the weekly refreshes below run.
                    GuildStatusManager.Instance.AdvanceGuildNowDate();

                        QuestManager.Instance.SetQuestSet();//この下2つより上のこの行を上に持ってこないと未確認ダイアログが出ない
                        GuildStatusManager.Instance.SetGuildEventChara();//2.5で追加
                        CharaStatusManager.Instance.SetHireChara();//2.6で追加
                        CharaStatusManager.Instance.ResetHireNewFlag();//2.6で追加
                        GuildStatusManager.Instance.ChangeVariableValue();
                        
                        ItemListManager.Instance.ResetItemNewFlag();//2.5で追加
                    ItemListManager.Instance.SetAddShopList();

                    // Runs before the report check below reads s_questClear.
                    QuestManager.Instance.SetQuestClear();//ここにクリア構造体挿入

                    // クエストレポート対象を取得
                    var list = QuestManager.Instance.s_questClear.ToList();
                    // A quest report takes priority over every other outcome. The first entry with
                    // isClearFlag 1 whose questId is still in s_questOrder switches to the quest
                    // report scene, and the coroutine ends without the money and damage steps
                    // below.
                    var isChange = false;

                    // クリアしたクエストがあるか確認する
                    foreach (var v in list)
                    {
                        // 達成状態でスクリプトにクエスト依頼情報があるかで判定
                        if (v.Value.isClearFlag == 1 && QuestManager.Instance.s_questOrder.ContainsKey(v.Value.questId))
                        {
                            // 依頼達成レポートを挿入
                            SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new QuestReportSceneController(), SceneManager.FadeType.Black);
                            isChange = true;
                            break;
                        }
                    }

                    // シーン遷移終了
                    if (isChange)
                    {
                        break;
                    }
                    
                    // Reached only when no quest report was found. Any side quest report entry
                    // also switches scenes and ends the coroutine before the money and damage
                    // steps.
                    if (QuestManager.Instance.d_sideQuestReport.Count > 0)
                    {
                        SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new SidequestReportSceneController(), SceneManager.FadeType.Black);
                        break;
                    }

                    // With no report, the week's label decides the scene. A non-empty label that
                    // passes CheckScriptParser opens the adventure scene; a failing check or an
                    // empty label goes back with SceneBack. All three paths first call
                    // IncreaseMoney and RecoverMemberDamage.
                    if(GuildStatusManager.Instance.s_guildNowDate.gildGoLabel != string.Empty)
                    {
                        ScriptCheckParser s = new ScriptCheckParser();
                        if (s.CheckScriptParser(GuildStatusManager.Instance.s_guildNowDate.gildGoLabel))
                        {
                            GuildStatusManager.Instance.IncreaseMoney();
                            GuildStatusManager.Instance.RecoverMemberDamage();
                            GuildStatusManager.Instance.ChangeSceneAdventure(string.Empty, string.Empty,false);

                        }
                        else
                        {
                            GuildStatusManager.Instance.IncreaseMoney();
                            GuildStatusManager.Instance.RecoverMemberDamage();
                            SystemUtility_GuildMaster.SceneBack();
                        }
                    }
                    else
                    {
                        GuildStatusManager.Instance.IncreaseMoney();
                        GuildStatusManager.Instance.RecoverMemberDamage();
                        SystemUtility_GuildMaster.SceneBack();
                    }
                    break;
                }
                // Reached only while a dialog is still up; the coroutine waits a frame and checks
                // again.
                yield return new WaitForEndOfFrame();

            }
            yield return null;
        }



        /// <summary>
        /// ギルドのデータの情報を取得し、UIを更新する
        /// </summary>
        public void SetParam()
        {
            // Each value is written with plain ToString, so month 4 and week 2 show as "4" and "2"
            // with no padding.
            textmeshList[(int)TextMeshType.gild_area_month].text = GuildStatusManager.Instance.s_guildNowDate.gildNowMonth.ToString();
            textmeshList[(int)TextMeshType.gild_area_week].text = GuildStatusManager.Instance.s_guildNowDate.gildNowWeek.ToString();
            textmeshList[(int)TextMeshType.gild_area_currentadv].text = GuildStatusManager.Instance.s_guildNowStatus.gildNowMemberValue.ToString();
            textmeshList[(int)TextMeshType.gild_area_maxadv].text = GuildStatusManager.Instance.s_guildNowStatus.gildMaxMemberValue.ToString();
            textmeshList[(int)TextMeshType.gild_area_level].text = GuildStatusManager.Instance.s_guildNowStatus.gildLevel.ToString();

            // The month image is swapped by file name: the name comes from the current date record
            // and is prefixed with gild/.
            uiList[(int)UIImageType.gild_area_month].ChangeSprite(directory + GuildStatusManager.Instance.s_guildNowDate.gildNowViewimage);
        }
    }
}

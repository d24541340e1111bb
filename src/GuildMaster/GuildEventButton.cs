/*
 * Runs up to five event character slots on the guild screen, each with an icon button and a story
 * button. Initialize binds the ten buttons by enum name and gives them database styling plus hover
 * and click sounds; it must run before ParamSet or RemoveEventCharaIcon, which index buttonList by
 * enum value. ParamSet reads the first five guild event entries and shows or hides each slot based
 * on event data and, from the second slot on, member state. It wires each icon to ClickCharaIcon,
 * which sends a message to the given GuildCharacterWindow and plays its voice, and each story
 * button to a guarded jump into the adventure scene. RemoveEventCharaIcon later hides slots whose
 * members became unavailable.
 */
using System.Collections.Generic;
using System.Linq;
using CaltaDex;
using CaltaDex.UI;
using CaltaDex.AdvSystem;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace GuildMaster
{

    /// <summary>
    /// Callers hand a GuildCharacterWindow to ParamSet, and the icon buttons send message text,
    /// image and name to that window.
    /// </summary>
    public class GuildEventButton : UIBaseObjectController {

        /// <summary>
        /// Shared by all five story buttons. It is set on the first press, so later presses on any
        /// slot do nothing, and it is cleared only when ParamSet runs again.
        /// </summary>
        private bool onceFlag = false;
        /// <summary>
        /// Values 0 to 4 are the icon buttons and 5 to 9 are the story buttons of the same slots.
        /// Names match the child objects under "Button" and the database keys, and the values index
        /// buttonList.
        /// </summary>
        enum ButtonType
        {
            gild_area_eventchara1,
            gild_area_eventchara2,
            gild_area_eventchara3,
            gild_area_eventchara4,
            gild_area_eventchara5,
            gild_area_eventblowoff1,
            gild_area_eventblowoff2,
            gild_area_eventblowoff3,
            gild_area_eventblowoff4,
            gild_area_eventblowoff5,
        }

        List<ImageController> uiList = new List<ImageController>();
        List<ButtonController> buttonList = new List<ButtonController>();
        List<TextMeshProUGUI> textMeshList = new List<TextMeshProUGUI>();

        /// <summary>
        /// Sprite folder passed to the database setup. The icons set in ParamSet use the chara/
        /// folder instead.
        /// </summary>
        private readonly string directory = "gild/";

        public void Initialize()
        {

            var trans3 = FindChild(gameObject, "Button");
            // Child i is looked up by the name of ButtonType i, so more than ten children would
            // produce numeric names. The name is copied into a local on each pass so each lambda
            // keeps its own rather than the shared loop variable.
            for (int i = 0; i < trans3.childCount; i++)
            {
                buttonList.Add(FindChild(trans3.gameObject, ((ButtonType)i).ToString()).GetComponent<ButtonController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, ((ButtonType)i).ToString());
                string enterSe = ((ButtonType)i).ToString();
                buttonList[i].onEnter.AddListener(() => { NormalButtonSelect(enterSe); });

                string upSe = ((ButtonType)i).ToString();
                buttonList[i].onUp.AddListener(() => { NormalButtonClick(upSe); });
            }
        }

            /// <summary>
            /// Unknown names return silently. Otherwise the cursor sound goes into system SE slot 0
            /// and plays.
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
            /// Same as NormalButtonSelect, but with the database entry's click sound.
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
        /// 全てのイベントボタンの情報をセットされる
        /// </summary>
        /// <param name="obj"></param>
        public void ParamSet(GuildCharacterWindow obj)
        {
            // ToList takes a snapshot of the event entries. The lambdas below capture this list,
            // so later additions or removals in s_guildEventList do not change which entry a slot
            // reads.
            var gildEventList = GuildStatusManager.Instance.s_guildEventList.ToList();

            // ギルドに登録されているイベントボタンを取得
            Dictionary<int, GuildStatus.S_GuildEventChara> m_guildEventChara = GuildStatusManager.Instance.s_guildEventChara;

            // この時点で登録が無ければ一度スコープ抜け
            if ((gildEventList.Count == 0) || (m_guildEventChara.Count == 0))
            {
                // Returning here leaves every button as it was; nothing is hidden when either
                // collection is empty.
                return;
            }

            //ボタンimageのロードを行う
            LoadSceneTexture loadImageClass = new LoadSceneTexture();
            // Icons are loaded before any SetupComponent call below that names a chara/ sprite.
            loadImageClass.GuildEventCharaIcon();
            // Reset on each call so the story buttons work again after a refresh, even if one was
            // pressed before.
            onceFlag = false;
            //===EventChara1Ver===
            if (m_guildEventChara.ContainsKey(gildEventList[0].Value.sortCharaId))
            {
                // Slot 1 checks only that the character has an event entry. Unlike slots 2 to 5,
                // it does not look up the member's dispatch or dismiss state, and
                // RemoveEventCharaIcon never hides it. An eventCharaIcon of icon03 becomes the
                // sprite path chara/icon03.
                buttonList[(int)ButtonType.gild_area_eventchara1].SetupComponent("chara/" + GuildStatusManager.Instance.s_guildEventChara[gildEventList[0].Value.sortCharaId].eventCharaIcon);
                // Clearing first keeps repeated ParamSet calls from stacking handlers. It also
                // drops the click-sound listener Initialize added, so afterward onUp runs only the
                // handler added next, while onEnter keeps its hover sound.
                buttonList[(int)ButtonType.gild_area_eventchara1].onUp.RemoveAllListeners();
                buttonList[(int)ButtonType.gild_area_eventchara1].onUp.AddListener(() =>
                {
                    // On each click the lambda reads entry 0 of the captured snapshot and shows
                    // that character's message.
                    ClickCharaIcon(obj, gildEventList[0].Value.sortCharaId);
                });
                buttonList[(int)ButtonType.gild_area_eventchara1].SetActive(true);

                // For slot 0, the story button shows when a script file is set and eventDispFlag
                // is 1. A flag other than 1 or an empty script file hides it.
                if (m_guildEventChara[gildEventList[0].Value.sortCharaId].eventScriptFile != string.Empty)
                {
                    if (m_guildEventChara[gildEventList[0].Value.sortCharaId].eventDispFlag == 1)
                    {
                        buttonList[(int)ButtonType.gild_area_eventblowoff1].SetActive(true);
                        buttonList[(int)ButtonType.gild_area_eventblowoff1].onUp.RemoveAllListeners();

                        // The story handler is attached only when the story button is shown, and
                        // only after the old handlers are cleared.
                        buttonList[(int)ButtonType.gild_area_eventblowoff1].onUp.AddListener(() =>
                        {
                            if (onceFlag)
                            {
                                return;
                            }
                            onceFlag = true;
                            // サウンドを終了させる
                            SingletonMonoBehaviour<AudioManager>.Instance.StopSE(0, 0);// ギルドマスter2.6修正
                            StatusManager.isGameDisplay = false;
                            StatusManager.isSceneFromGame = true;
                            StatusManager.isShowMessageWindow = true;
                            SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new AdventureSceneController(),
                                SceneManager.FadeType.Black);
                            // The scenario name is the script file plus ".snr": a file value of
                            // ev_guild01 becomes ev_guild01.snr, started at eventScriptLabel.
                            GameManager.Instance.AdvSystemCore.
                                LoadScenarioFile(
                                m_guildEventChara[gildEventList[0].Value.sortCharaId].eventScriptFile + ".snr",
                                m_guildEventChara[gildEventList[0].Value.sortCharaId].eventScriptLabel);
                        });
                    }
                    else
                    {
                        // A script file is set but the flag is not 1, so the story button is
                        // hidden.
                        buttonList[(int)ButtonType.gild_area_eventblowoff1].SetActive(false);
                    }
                }
                else
                {
                    // Index 5 is gild_area_eventblowoff1 by enum order, so this hides slot 1's
                    // story button when no script file is set.
                    buttonList[5].SetActive(false);
                }
            }
            else
            {
                // No event entry for this character, so both buttons of slot 1 are hidden.
                buttonList[(int)ButtonType.gild_area_eventchara1].SetActive(false);
                buttonList[(int)ButtonType.gild_area_eventblowoff1].SetActive(false);
            }
            //========================

            //===EventChara2Ver===
            if (m_guildEventChara.ContainsKey(gildEventList[1].Value.sortCharaId))
            {
                var tem = gildEventList[1].Value;
                // The member key joins the two ids as text instead of adding them: sortMemberId 3
                // and sortCharaId 12 give "312".
                string tempstr = tem.sortMemberId.ToString() + tem.sortCharaId.ToString();
                int isdispatch = CharaStatusManager.Instance.s_memberCharaDic[tempstr].isDispatch;
                int isdismis = CharaStatusManager.Instance.s_memberCharaDic[tempstr].dismissFlag;
                // Both flags must be exactly 0 for the slot to show. Any other value hides the
                // icon and the story button.
                if (isdispatch == 0 && isdismis == 0)
                {
                    buttonList[(int)ButtonType.gild_area_eventchara2].SetupComponent("chara/" + GuildStatusManager.Instance.s_guildEventChara[gildEventList[1].Value.sortCharaId].eventCharaIcon);
                    buttonList[(int)ButtonType.gild_area_eventchara2].onUp.RemoveAllListeners();
                    buttonList[(int)ButtonType.gild_area_eventchara2].onUp.AddListener(() =>
                    {
                        ClickCharaIcon(obj, gildEventList[1].Value.sortCharaId);
                    });
                    buttonList[(int)ButtonType.gild_area_eventchara2].SetActive(true);
                    // The script file check affects only the story button. The icon has already
                    // been activated either way.
                    if (m_guildEventChara[gildEventList[1].Value.sortCharaId].eventScriptFile != string.Empty)
                    {
                        if (m_guildEventChara[gildEventList[1].Value.sortCharaId].eventDispFlag == 1)
                        {
                            buttonList[(int)ButtonType.gild_area_eventblowoff2].SetActive(true);
                            buttonList[(int)ButtonType.gild_area_eventblowoff2].onUp.RemoveAllListeners();

                            buttonList[(int)ButtonType.gild_area_eventblowoff2].onUp.AddListener(() =>
                            {
                                if (onceFlag)
                                {
                                    return;
                                }
                                onceFlag = true;
                                SingletonMonoBehaviour<AudioManager>.Instance.StopSE(0, 0);// ギルドマスter2.6修正
                                StatusManager.isGameDisplay = false;
                                StatusManager.isSceneFromGame = true;
                                StatusManager.isShowMessageWindow = true;
                                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new AdventureSceneController(),
                                    SceneManager.FadeType.Black);
                                GameManager.Instance.AdvSystemCore.LoadScenarioFile(
                                    m_guildEventChara[gildEventList[1].Value.sortCharaId].eventScriptFile + ".snr",
                                    m_guildEventChara[gildEventList[1].Value.sortCharaId].eventScriptLabel);
                            });
                        }
                    }
                    else
                    {
                        // An empty script file hides this slot's story button.
                        buttonList[(int)ButtonType.gild_area_eventblowoff2].SetActive(false);
                    }
                }
                else
                {
                    buttonList[(int)ButtonType.gild_area_eventchara2].SetActive(false);
                    buttonList[(int)ButtonType.gild_area_eventblowoff2].SetActive(false);
                }
            }
            else
            {
                // No event entry for this character, so both buttons of slot 2 are hidden.
                buttonList[(int)ButtonType.gild_area_eventchara2].SetActive(false);
                buttonList[(int)ButtonType.gild_area_eventblowoff2].SetActive(false);
            }
            //============================

            //===EventChara3Ver===
            if (m_guildEventChara.ContainsKey(gildEventList[2].Value.sortCharaId))
            {
                // Same rules as slot 1, for gild_area_eventchara3 and gild_area_eventblowoff3.
                var tem = gildEventList[2].Value;
                // Reads entry 2 of the snapshot and builds the same joined-id member key as slot
                // 2.
                string tempstr = tem.sortMemberId.ToString() + tem.sortCharaId.ToString();
                int isdispatch = CharaStatusManager.Instance.s_memberCharaDic[tempstr].isDispatch;
                int isdismis = CharaStatusManager.Instance.s_memberCharaDic[tempstr].dismissFlag;
                if (isdispatch == 0 && isdismis == 0)
                {
                    // Slot 3 uses ButtonType values 2 and 7 for its icon and story button.
                    buttonList[(int)ButtonType.gild_area_eventchara3].SetupComponent("chara/" + GuildStatusManager.Instance.s_guildEventChara[gildEventList[2].Value.sortCharaId].eventCharaIcon);
                    buttonList[(int)ButtonType.gild_area_eventchara3].onUp.RemoveAllListeners();
                    buttonList[(int)ButtonType.gild_area_eventchara3].onUp.AddListener(() =>
                    {
                        ClickCharaIcon(obj, gildEventList[2].Value.sortCharaId);
                    });
                    buttonList[(int)ButtonType.gild_area_eventchara3].SetActive(true);
                    if (m_guildEventChara[gildEventList[2].Value.sortCharaId].eventScriptFile != string.Empty)
                    {
                        if (m_guildEventChara[gildEventList[2].Value.sortCharaId].eventDispFlag == 1)
                        {
                            buttonList[(int)ButtonType.gild_area_eventblowoff3].SetActive(true);
                            buttonList[(int)ButtonType.gild_area_eventblowoff3].onUp.RemoveAllListeners();

                            buttonList[(int)ButtonType.gild_area_eventblowoff3].onUp.AddListener(() =>
                            {
                                if (onceFlag)
                                {
                                    return;
                                }
                                onceFlag = true;
                                SingletonMonoBehaviour<AudioManager>.Instance.StopSE(0, 0);// ギルドマスter2.6修正
                                StatusManager.isGameDisplay = false;
                                StatusManager.isSceneFromGame = true;
                                StatusManager.isShowMessageWindow = true;
                                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new AdventureSceneController(),
                                   SceneManager.FadeType.Black);
                                GameManager.Instance.AdvSystemCore.LoadScenarioFile(
                                    m_guildEventChara[gildEventList[2].Value.sortCharaId].eventScriptFile + ".snr",
                                    m_guildEventChara[gildEventList[2].Value.sortCharaId].eventScriptLabel);
                            });
                        }
                    }
                    else
                    {
                        // An empty script file hides slot 3's story button.
                        buttonList[(int)ButtonType.gild_area_eventblowoff3].SetActive(false);
                    }
                }
                else
                {
                    buttonList[(int)ButtonType.gild_area_eventchara3].SetActive(false);
                    buttonList[(int)ButtonType.gild_area_eventblowoff3].SetActive(false);
                }
            }
            else
            {
                buttonList[(int)ButtonType.gild_area_eventchara3].SetActive(false);
                buttonList[(int)ButtonType.gild_area_eventblowoff3].SetActive(false);
            }
            //============================

            //===EventChara4Ver===
            if (m_guildEventChara.ContainsKey(gildEventList[3].Value.sortCharaId))
            {
                // Same rules as slot 1, for gild_area_eventchara4 and gild_area_eventblowoff4.
                var tem = gildEventList[3].Value;
                string tempstr = tem.sortMemberId.ToString() + tem.sortCharaId.ToString();
                int isdispatch = CharaStatusManager.Instance.s_memberCharaDic[tempstr].isDispatch;
                int isdismis = CharaStatusManager.Instance.s_memberCharaDic[tempstr].dismissFlag;
                if (isdispatch == 0 && isdismis == 0)
                {
                    // Slot 4 uses ButtonType values 3 and 8 for its icon and story button.
                    buttonList[(int)ButtonType.gild_area_eventchara4].SetupComponent("chara/" + GuildStatusManager.Instance.s_guildEventChara[gildEventList[3].Value.sortCharaId].eventCharaIcon);
                    buttonList[(int)ButtonType.gild_area_eventchara4].onUp.RemoveAllListeners();
                    buttonList[(int)ButtonType.gild_area_eventchara4].onUp.AddListener(() =>
                    {
                        ClickCharaIcon(obj, gildEventList[3].Value.sortCharaId);
                    });
                    buttonList[(int)ButtonType.gild_area_eventchara4].SetActive(true);


                    if (m_guildEventChara[gildEventList[3].Value.sortCharaId].eventScriptFile != string.Empty)
                    {
                        if (m_guildEventChara[gildEventList[3].Value.sortCharaId].eventDispFlag == 1)
                        {
                            buttonList[(int)ButtonType.gild_area_eventblowoff4].SetActive(true);
                            buttonList[(int)ButtonType.gild_area_eventblowoff4].onUp.RemoveAllListeners();

                            buttonList[(int)ButtonType.gild_area_eventblowoff4].onUp.AddListener(() =>
                            {
                                if (onceFlag)
                                {
                                    return;
                                }
                                onceFlag = true;
                                SingletonMonoBehaviour<AudioManager>.Instance.StopSE(0, 0);// ギルドマスter2.6修正
                                StatusManager.isGameDisplay = false;
                                StatusManager.isSceneFromGame = true;
                                StatusManager.isShowMessageWindow = true;
                                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new AdventureSceneController(),
                                   SceneManager.FadeType.Black);
                                GameManager.Instance.AdvSystemCore.LoadScenarioFile(
                                    m_guildEventChara[gildEventList[3].Value.sortCharaId].eventScriptFile + ".snr",
                                    m_guildEventChara[gildEventList[3].Value.sortCharaId].eventScriptLabel);
                            });
                        }
                    }
                    else
                    {
                        // An empty script file hides slot 4's story button.
                        buttonList[(int)ButtonType.gild_area_eventblowoff4].SetActive(false);
                    }
                }
                else
                {
                    buttonList[(int)ButtonType.gild_area_eventchara4].SetActive(false);
                    buttonList[(int)ButtonType.gild_area_eventblowoff4].SetActive(false);
                }
            }
            else
            {
                buttonList[(int)ButtonType.gild_area_eventchara4].SetActive(false);
                buttonList[(int)ButtonType.gild_area_eventblowoff4].SetActive(false);
            }
            //============================

            //===EventChara5Ver===
            if (m_guildEventChara.ContainsKey(gildEventList[4].Value.sortCharaId))
            {
                // Same rules as slot 1, for gild_area_eventchara5 and gild_area_eventblowoff5.
                var tem = gildEventList[4].Value;
                // Slot 5 reads entry 4, the last one read here; event entries past the fifth get
                // no button.
                string tempstr = tem.sortMemberId.ToString() + tem.sortCharaId.ToString();
                int isdispatch = CharaStatusManager.Instance.s_memberCharaDic[tempstr].isDispatch;
                int isdismis = CharaStatusManager.Instance.s_memberCharaDic[tempstr].dismissFlag;
                if (isdispatch == 0 && isdismis == 0)
                {

                    buttonList[(int)ButtonType.gild_area_eventchara5].SetupComponent("chara/" + GuildStatusManager.Instance.s_guildEventChara[gildEventList[4].Value.sortCharaId].eventCharaIcon);
                    buttonList[(int)ButtonType.gild_area_eventchara5].onUp.RemoveAllListeners();
                    buttonList[(int)ButtonType.gild_area_eventchara5].onUp.AddListener(() =>
                    {
                        ClickCharaIcon(obj, gildEventList[4].Value.sortCharaId);
                    });
                    buttonList[(int)ButtonType.gild_area_eventchara5].SetActive(true);
                    if (m_guildEventChara[gildEventList[4].Value.sortCharaId].eventScriptFile != string.Empty)
                    {
                        if (m_guildEventChara[gildEventList[4].Value.sortCharaId].eventDispFlag == 1)
                        {
                            buttonList[(int)ButtonType.gild_area_eventblowoff5].SetActive(true);
                            buttonList[(int)ButtonType.gild_area_eventblowoff5].onUp.RemoveAllListeners();

                            buttonList[(int)ButtonType.gild_area_eventblowoff5].onUp.AddListener(() =>
                            {
                                if (onceFlag)
                                {
                                    return;
                                }
                                onceFlag = true;
                                SingletonMonoBehaviour<AudioManager>.Instance.StopSE(0, 0);// ギルドマスter2.6修正
                                StatusManager.isGameDisplay = false;
                                StatusManager.isSceneFromGame = true;
                                StatusManager.isShowMessageWindow = true;
                                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new AdventureSceneController(),
                                   SceneManager.FadeType.Black);
                                GameManager.Instance.AdvSystemCore.LoadScenarioFile(
                                    m_guildEventChara[gildEventList[4].Value.sortCharaId].eventScriptFile + ".snr",
                                    m_guildEventChara[gildEventList[4].Value.sortCharaId].eventScriptLabel);
                            });
                        }
                    }
                    else
                    {
                        // An empty script file hides slot 5's story button.
                        buttonList[(int)ButtonType.gild_area_eventblowoff5].SetActive(false);
                    }
                }
                else
                {
                    buttonList[(int)ButtonType.gild_area_eventchara5].SetActive(false);
                    buttonList[(int)ButtonType.gild_area_eventblowoff5].SetActive(false);
                }
            }
            else
            {
                buttonList[(int)ButtonType.gild_area_eventchara5].SetActive(false);
                buttonList[(int)ButtonType.gild_area_eventblowoff5].SetActive(false);
            }
            //============================
        }

        /// <summary>
        /// オーダボタン押したらボタンに対応するボイスとメッセージにセットし、ボイスを流す
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="_charaId"></param>
        void ClickCharaIcon(GuildCharacterWindow obj,int _charaId)
        {
            // _charaId must be a key of s_guildEventChara. The icon lambdas pass the same id they
            // checked with ContainsKey in ParamSet.
            var sgec = GuildStatusManager.Instance.s_guildEventChara[_charaId];
            var msgId = sgec.eventMessageId;
            // Takes the first message in d_messageList whose msgId equals the character's
            // eventMessageId; its text, image and name go to the window.
            var _dmsg = GuildStatusManager.Instance.d_messageList.ToList().Find((x) => { return (x.msgId == msgId); });
            var displayText = _dmsg.msgText;
            var image = _dmsg.msgCharaImage;
            var name = _dmsg.msgCharaName;
            obj.ParamSet(displayText, image, name);
            string playerVoiceFile = _dmsg.msgVoiceFile;
            // The voice plays only when the message names a voice file. The window text is updated
            // either way.
            if (playerVoiceFile != string.Empty)
            {
                // Voices go through the game SE path on slot 0, not the system SE path that the
                // button sounds use.
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame(playerVoiceFile, 0);// ギルドマスter2.6修正
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);// ギルドマスter2.6修正
            }
        }

        /// <summary>
        /// ギルドチェンジ後、イベント参加未登録のボタンを消す
        /// </summary>
        public void RemoveEventCharaIcon()
        {
            // Only slots 2 to 5 are checked, using the same member key and flags as ParamSet.
            var gildEventList = GuildStatusManager.Instance.s_guildEventList.ToList();


            // ギルドに登録されているイベントボタンを取得
            Dictionary<int, GuildStatus.S_GuildEventChara> m_guildEventChara = GuildStatusManager.Instance.s_guildEventChara;

            // A slot whose member has neither flag at 1 is left as it is. This method hides
            // buttons but never shows them.
            if (m_guildEventChara.ContainsKey(gildEventList[1].Value.sortCharaId))
            {
                GuildStatus.S_GuildEventList tem = gildEventList[1].Value;
                string tempstr = tem.sortMemberId.ToString() + tem.sortCharaId.ToString();
                int isdispatch = CharaStatusManager.Instance.s_memberCharaDic[tempstr].isDispatch;
                int isdismis = CharaStatusManager.Instance.s_memberCharaDic[tempstr].dismissFlag;
                // Tests for the value 1 rather than for non-zero. A flag holding some other value
                // leaves the slot visible here, though ParamSet would hide it.
                if (isdispatch == 1 ||isdismis == 1)
                {
                    buttonList[(int)ButtonType.gild_area_eventchara2].SetActive(false);
                    buttonList[(int)ButtonType.gild_area_eventblowoff2].SetActive(false);
                }

            }

            if (m_guildEventChara.ContainsKey(gildEventList[2].Value.sortCharaId))
            {
                GuildStatus.S_GuildEventList tem = gildEventList[2].Value;
                string tempstr = tem.sortMemberId.ToString() + tem.sortCharaId.ToString();
                int isdispatch = CharaStatusManager.Instance.s_memberCharaDic[tempstr].isDispatch;
                int isdismis = CharaStatusManager.Instance.s_memberCharaDic[tempstr].dismissFlag;
                if (isdispatch == 1 ||isdismis == 1)
                {
                    buttonList[(int)ButtonType.gild_area_eventchara3].SetActive(false);
                    buttonList[(int)ButtonType.gild_area_eventblowoff3].SetActive(false);
                }

            }

            if (m_guildEventChara.ContainsKey(gildEventList[3].Value.sortCharaId))
            {
                GuildStatus.S_GuildEventList tem = gildEventList[3].Value;
                string tempstr = tem.sortMemberId.ToString() + tem.sortCharaId.ToString();
                int isdispatch = CharaStatusManager.Instance.s_memberCharaDic[tempstr].isDispatch;
                int isdismis = CharaStatusManager.Instance.s_memberCharaDic[tempstr].dismissFlag;
                if (isdispatch == 1 ||isdismis == 1)
                {
                    buttonList[(int)ButtonType.gild_area_eventchara4].SetActive(false);
                    buttonList[(int)ButtonType.gild_area_eventblowoff4].SetActive(false);
                }
            }

            // Slot 5 applies the same check to ButtonType values 4 and 9.
            if (m_guildEventChara.ContainsKey(gildEventList[4].Value.sortCharaId))
            {
                GuildStatus.S_GuildEventList tem = gildEventList[4].Value;
                string tempstr = tem.sortMemberId.ToString() + tem.sortCharaId.ToString();
                int isdispatch = CharaStatusManager.Instance.s_memberCharaDic[tempstr].isDispatch;
                int isdismis = CharaStatusManager.Instance.s_memberCharaDic[tempstr].dismissFlag;
                if (isdispatch == 1 || isdismis == 1)
                {
                    buttonList[(int)ButtonType.gild_area_eventchara5].SetActive(false);
                    buttonList[(int)ButtonType.gild_area_eventblowoff5].SetActive(false);
                }
            }

            //あくまで鐘の解体によって編成できなくなった時の処理だから、鐘を鳴らしていない時にヨルハちゃんが出張や離脱してもアイコンを消したりはしない
            LoadSceneParam.Instance.isGuildEventCharaIconUpdata = false;
        }
    }
}

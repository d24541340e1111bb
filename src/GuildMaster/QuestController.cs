/*
 * Builds and runs a quest board screen. Initialize binds images, buttons and texts to the children
 * of Canvas/Image, Canvas/Button and Canvas/Text by enum member name, attaches sound and click
 * handlers, and fills a scroll grid with one QuestOrderParts cell per entry of QuestManager's
 * s_questSet, padding the grid with empty cells. Hovering a cell shows its details through
 * SetParam, and pressing it stores its id in LoadSceneParam.Instance.selectQuestNumber.
 * Order_Click, Cancel_Click, OnExit and UpdateScene all read that shared selection. UpdateScene,
 * reached through the scene's UpdateScene, turns the order and cancel buttons on or off to match
 * it.
 */
using CaltaDex.UI;
using static CaltaDex.System.UserSaveData;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GuildMaster
{
    public class QuestController : CaltaDex.UIBaseObjectController
    {
        /// <summary>
        /// Position i holds the image whose child name is the UIImageType member with value i, so
        /// SetParam can index this list by enum value.
        /// </summary>
        private List<ImageController> uiList = new List<ImageController>();
        /// <summary>
        /// Indexed by ButtonType value; filled in Initialize in the same order as the enum.
        /// </summary>
        private List<ButtonController> buttonList = new List<ButtonController>();
        /// <summary>
        /// Indexed by TextType value. OnExit blanks every entry before it writes the selected
        /// quest's details again.
        /// </summary>
        private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();
        /// <summary>
        /// Receives the selected quest's floor value from SetParam, and -1 from OnExit when no cell
        /// is toggled on.
        /// </summary>
        private QuestFloorIcon questFloorIcon;
        /// <summary>
        /// Resource folder prefix passed to UISetupFromDB for images and buttons. The text setup
        /// call does not take it.
        /// </summary>
        private string directory = "quest/";
        private ScrollViewController scrollView;
        /// <summary>
        /// Maps a quest id to its grid cell so that Order_Click and Cancel_Click can reach the
        /// selected cell. Only the first cell with a given id is stored, so the padding cells,
        /// which all use id -1, share a single entry.
        /// </summary>
        private Dictionary<int, QuestOrderParts> orderParts = new Dictionary<int, QuestOrderParts>();
        /// <summary>
        /// Toggle group on the scroll content. GetActiveToggleIndex returning -1 is read as "no
        /// cell selected" by OnExit and UpdateScene.
        /// </summary>
        private RadioButtonController radioButton;

        // ボタン、テキスト()内の文字は適当。
        private enum ButtonType
        {
            /// <summary>
            /// Member names are also the child object names under Canvas/Button and the UI database
            /// keys used to look up each button's sounds.
            /// </summary>
            quest_btn_order,           // 依頼に設定する
            quest_btn_cancel,          // 依頼を解除する
            quest_scroll_top,          // 依頼リストを上にスクロール
            quest_scroll_bottom,       // 依頼リストを下にスクロール
        }

        /// <summary>
        /// Names are looked up as children of Canvas/Text and as database keys. The member order
        /// sets textmeshList indexes, so reordering members changes which text SetParam writes
        /// into.
        /// </summary>
        private enum TextType
        {
            quest_area_description,   // 依頼説明文
            quest_area_info_name,     // 依頼名
            quest_area_info_floor,    // フロア階層説明文
            quest_area_info_require,  // 依頼達成条件説明文
            quest_area_reward,        // 報酬
        }

        /// <summary>
        /// Names are looked up as children of Canvas/Image and as database keys. SetParam depends
        /// on the four icon members keeping their values.
        /// </summary>
        private enum UIImageType
        {
            infometion_image_quest,    // おまけ画像
            quest_list_bg,             // 左上画像
            quest_tab_quest01,         // タブ画像
            quest_bg_info_name,        // 依頼の名前に敷かれている画像
            quest_bg_info_value,        // 報酬の値に敷かれている画像
            quest_area_info_icon01,     // フロア階層アイコン
            quest_area_info_icon02,     // フロア階層アイコン
            quest_area_info_icon03,     // フロア階層アイコン
            quest_area_info_icon04,     // フロア階層アイコン
        }

        /// <summary>
        /// Must run before UpdateScene or any click handler, because those index into the lists and
        /// the radio group filled here. Listeners are added without being removed first, so a
        /// second call would register them twice.
        /// </summary>
        public void Initialize()
        {
            QuestFloorIcon objQuestFloorIcon = FindChild(gameObject, "Canvas/QuestFloorIcon").GetComponent<QuestFloorIcon>();
            CommonUI commonUI = FindChild(gameObject, "Canvas/CommonUI").GetComponent<CommonUI>();

            CaltaDex.LoadDatabase loadDataBase = CaltaDex.GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase;
            // Quest-screen message shown at start, and shown again whenever the back button's
            // onExit fires.
            CaltaDex.Dialog_msg dialog_msg1 = loadDataBase.GetDialogMsg("info_quest");

            // 戻るボタンが押されたらメッセージを変える
            commonUI.GetBackButton().onExit.AddListener(() =>
            {
                commonUI.SetMessageText(dialog_msg1.message);
            });

            // 前のシーンからメッセージを設定
            commonUI.SetMessageText(dialog_msg1.message);

            // uiリスト初期化
            var imageCount_ParentType = FindChild(gameObject, "Canvas/Image");
            // The child count sets how many entries are read. Child i is found by the name of the
            // enum member with value i, so list position matches enum value.
            var imageChildCount = imageCount_ParentType.childCount;
            for (int i = 0; i < imageChildCount; i++)
            {
                uiList.Add(FindChild(imageCount_ParentType.gameObject, (UIImageType.GetName(typeof(UIImageType), i))).GetComponent<ImageController>());

                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, (UIImageType.GetName(typeof(UIImageType), i)));
            }

            // ボタンリスト初期化
            var buttonCount_ParentType = FindChild(gameObject, "Canvas/Button");
            var buttonChildCount = buttonCount_ParentType.childCount;
            for (int i = 0; i < buttonChildCount; i++)
            {
                // Same rule as the image list: ButtonType order fixes the buttonList indexes, and
                // OnDown relies on this for quest_btn_order.
                buttonList.Add(FindChild(buttonCount_ParentType.gameObject, (ButtonType.GetName(typeof(ButtonType), i))).GetComponent<ButtonController>());

                // Text entries below are set up the same way, but without the directory prefix.
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, (ButtonType.GetName(typeof(ButtonType), i)));

                // SE登録
                string nameSe = (ButtonType.GetName(typeof(ButtonType), i));
                buttonList[i].onEnter.AddListener(() =>
                {
                    NormalButtonSelect(nameSe);
                });

                // SE登録
                string nameSe2 = (ButtonType.GetName(typeof(ButtonType), i));
                buttonList[i].onUp.AddListener(() =>
                {
                    NormalButtonClick(nameSe2);
                });
            }

            // UnityEvent listeners run in the order they were added, so onUp first plays the click
            // sound registered above and then runs these actions.
            buttonList[(int)ButtonType.quest_btn_cancel].onUp.AddListener(Cancel_Click);
            buttonList[(int)ButtonType.quest_btn_order].onUp.AddListener(Order_Click);
            buttonList[((int)ButtonType.quest_scroll_top)].onUp.AddListener(ScrollTopButton_Click);
            buttonList[((int)ButtonType.quest_scroll_bottom)].onUp.AddListener(ScrollBottomButton_Click);



            // テキストリスト初期化
            var count_ParentType = FindChild(gameObject, "Canvas/Text");
            var childCount = count_ParentType.childCount;
            for (int i = 0; i < childCount; i++)
            {
                textmeshList.Add(FindChild(count_ParentType.gameObject, TextType.GetName(typeof(TextType), i)).GetComponent<TMPro.TextMeshProUGUI>());

                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], TextType.GetName(typeof(TextType), i));
            }

            questFloorIcon = FindChild(gameObject, "Canvas/QuestFloorIcon").GetComponent<QuestFloorIcon>();
            // Initializes the floor icon display before any hover can call SetParam on it.
            questFloorIcon.Initialize();

            // スクロール
            scrollView = FindChild(gameObject, "Canvas/quest_area_order_list").GetComponent<ScrollViewController>();

            var scrollNameStr = "quest_area_order_list";
            // The record's initial_value is used as the grid width and its max_value as the
            // starting grid height. Their product is the number of cells built below, after the
            // height is grown to fit.
            var areaWidth = DataBaseHolder_GuildMaster.Instance.GetGUigis(scrollNameStr).initial_value;
            var areaHeight = DataBaseHolder_GuildMaster.Instance.GetGUigis(scrollNameStr).max_value;

            scrollView.SetupComponent("common/", "slidebar_nob", "bg_slidebar_s");

            // Zero spacing is passed on both axes, so the grid cells sit edge to edge.
            var space = 0;
            scrollView.SetParam(areaWidth, new Vector2(space, space));

            DBUtility_GuildMaster.Instance.UISetupFromDB(scrollView.ButtonList[(int)ScrollViewController.ButtonType.SCROLL_UP], "common/", "quest_bar_up");
            DBUtility_GuildMaster.Instance.UISetupFromDB(scrollView.ButtonList[(int)ScrollViewController.ButtonType.SCROLL_DOWN], "common/", "quest_bar_down");

            // The scrollbar and the viewport are placed from two separate records:
            // quest_area_scroll and quest_area_order_list.
            scrollView.GetComponentInChildren<ScrollbarController>().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("quest_area_scroll").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("quest_area_scroll").disp_y);
            scrollView.GetViewPort().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis(scrollNameStr).disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis(scrollNameStr).disp_y);


            // A snapshot of the saved quest set in enumeration order. Cell i shows the quest at
            // index i of this list.
            List<KeyValuePair<int, QuestSaveData.S_QuestSet>> dictionary = QuestManager.Instance.s_questSet.ToList();
            radioButton = scrollView.GetContent().GetComponent<RadioButtonController>();

            scrollView.ButtonList[(int)ScrollViewController.ButtonType.SCROLL_UP].onEnter.AddListener(() =>
            {
                NormalButtonSelect("quest_bar_up");
            });

            scrollView.ButtonList[(int)ScrollViewController.ButtonType.SCROLL_UP].onUp.AddListener(() =>
            {
                NormalButtonClick("quest_bar_up");
            });

            scrollView.ButtonList[(int)ScrollViewController.ButtonType.SCROLL_DOWN].onEnter.AddListener(() =>
            {
                NormalButtonSelect("quest_bar_down");
            });

            scrollView.ButtonList[(int)ScrollViewController.ButtonType.SCROLL_DOWN].onUp.AddListener(() =>
            {
                NormalButtonClick("quest_bar_down");
            });

            scrollView.ScrollbarController.onEnter.AddListener(() =>
            {
                // The knob plays its cursor sound only while it is not being dragged, so no hover
                // sound plays during a drag.
                if (!scrollView.ScrollbarController.DragFlag)
                {
                    NormalButtonSelect("quest_bar_nob");
                }
            });

            // The grid grows one row at a time until every quest has a cell. For example, with
            // width 3, height 2 and 7 quests, max goes from 6 to 9, so 9 cells are built and the
            // last 2 are empty.
            var max = areaWidth * areaHeight;
            if (dictionary.Count > areaWidth * areaHeight)
            {
                while (dictionary.Count > max)
                {
                    areaHeight++;
                    max = areaWidth * areaHeight;
                }
            }

            for (int i = 0; i < areaWidth * areaHeight; i++)
            {
                // Cells past the end of the quest list get id -1. OnEnter ignores that id.
                int val = -1;
                if (dictionary.Count > i)
                {
                    val = dictionary[i].Value.questId;
                }
                QuestOrderParts parts = UIManager.Create<QuestOrderParts>(scrollView.GetContent().gameObject, "parts");
                parts.Initialize(val);
                // parts is declared inside the loop, so each lambda reads its own cell's questid
                // at the moment it is pressed. Both the cell's first button and the cell itself
                // route to OnDown.
                parts.buttonList[0].onDown.AddListener(() =>
                {
                    OnDown(parts.questid);
                });

                parts.onDown.AddListener(() =>
                {
                    OnDown(parts.questid);
                });
                parts.onEnter.AddListener(() =>
                {
                    OnEnter(parts.questid);
                });
                parts.onExit.AddListener(OnExit);

                // The cell's ordered and cleared marks start out matching the saved state.
                if (QuestManager.Instance.s_questOrder.ContainsKey(parts.questid))
                {
                    parts.IsOrder(true);
                }

                if (QuestManager.Instance.s_questSet.ContainsKey(parts.questid) && QuestManager.Instance.s_questSet[parts.questid].questClearFlag == 1)
                {
                    parts.IsFinish(true);
                }

                // Adds the cell's first button to the content's toggle group. GetActiveToggleIndex
                // later reports on this group.
                radioButton.RegisterButtonToggleGroup(parts.buttonList[0]);

                var size = new Vector2(32.0f, 32.0f);
                // The parent size comes from the areawidth and areaheight fields of the same
                // record that gave the grid dimensions.
                var setParentSize = new Vector2(DataBaseHolder_GuildMaster.Instance.GetGUigis("quest_area_order_list").areawidth, DataBaseHolder_GuildMaster.Instance.GetGUigis("quest_area_order_list").areaheight);

                // A cell whose id is already mapped is created but is neither stored nor added to
                // the scroll view. As a result, only the first empty (-1) cell is placed in the
                // view.
                if (!orderParts.ContainsKey(parts.questid))
                {
                    orderParts.Add(parts.questid, parts);
                    scrollView.AddItem(parts, setParentSize, size);
                }
            }
        }

        /// <summary>
        /// Looks up the UI record for the key and plays its snd_cursor as a system sound. An
        /// unknown key plays nothing.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string btnNameStr = buttonUigisStr;

            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(btnNameStr);

            if (uigis == null)
            {
                return;
            }

            AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_cursor);
            AudioManager.Instance.PlaySysSE();
        }

        /// <summary>
        /// Same lookup as NormalButtonSelect, but plays the record's snd_click instead.
        /// </summary>
        private void NormalButtonClick(string buttonUigisStr)
        {
            string btnNameStr = buttonUigisStr;

            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(btnNameStr);

            if (uigis == null)
            {
                return;
            }

            AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_click);
            AudioManager.Instance.PlaySysSE();
        }

        private void ScrollTopButton_Click()
        {
            // Moves the scrollbar by a tenth of its range per press. Unity's Scrollbar keeps its
            // value between 0 and 1, so repeated presses stop at the end.
            scrollView.ScrollbarController.ScrollbarComponent.value += 0.1f;
        }

        private void ScrollBottomButton_Click()
        {
            scrollView.ScrollbarController.ScrollbarComponent.value -= 0.1f;
        }

        /*依頼に設定する*/
        private void Order_Click()
        {
            // Acts on the quest last pressed in the grid. orderParts[id] below assumes that quest
            // has a placed cell.
            int id = LoadSceneParam.Instance.selectQuestNumber;
            string msgText = string.Empty;
            Quest questCell = DataBaseHolder_GuildMaster.Instance.GetQuest(id);
            msgText = questCell.showname;

            var mgr = new DialogManager();
            // 依頼設定ボタンを押したら
            if (UserConfig.System.isShowDialog)
            {
                // With confirmation dialogs enabled, nothing changes until Yes is pressed. In that
                // case the notice is shown only after the dialog closes. With dialogs off, the
                // notice and the state change happen at once.
                mgr.Create("mes_quest_order_01");
                mgr.ChangeMessageText("%q", msgText);
                mgr.SetYesButtonEvent(() =>
                {
                    // The coroutine waits for the confirmation dialog to close, so the notice does
                    // not appear on top of it. The order itself is recorded right away.
                    StartCoroutine(Coroutine_Notice(mgr, "mes_quest_order_02", msgText));
                    QuestManager.Instance.SetQuestOrder(id);
                    foreach (ToggleButtonController buttonController in orderParts[id].buttonList)
                    {
                        // Clears every toggle in the group, which leaves no cell selected. The
                        // next UpdateScene then disables both buttons. The cell's toggles are also
                        // set to show their background image and hide the first Image under their
                        // checkmark graphic.
                        radioButton.Group.SetAllTogglesOff();
                        buttonController.ToggleComponent.image.enabled = true;
                        buttonController.ToggleComponent.graphic.GetComponentInChildren<UnityEngine.UI.Image>().enabled = false;
                    }
                    orderParts[id].IsOrder(true);
                });
            }
            else
            {
                // The notice may be null, in which case no name is filled in, but the order is
                // still recorded.
                var notice = mgr.NoticeCreate("mes_quest_order_02");
                if (notice != null)
                {
                    notice.ChangeMessageText("%q", msgText);
                }

                QuestManager.Instance.SetQuestOrder(id);
                foreach (ToggleButtonController buttonController in orderParts[id].buttonList)
                {
                    radioButton.Group.SetAllTogglesOff();
                    buttonController.ToggleComponent.image.enabled = true;
                    buttonController.ToggleComponent.graphic.GetComponentInChildren<UnityEngine.UI.Image>().enabled = false;
                }
                orderParts[id].IsOrder(true);
            }
        }

        /*依頼から削除する*/
        private void Cancel_Click()
        {
            // Mirrors Order_Click, but calls CancelQuestOrder and clears the cell's ordered mark
            // instead.
            int id = LoadSceneParam.Instance.selectQuestNumber;
            string msgText = string.Empty;
            Quest questCell = DataBaseHolder_GuildMaster.Instance.GetQuest(id);
            msgText = questCell.showname;

            var mgr = new DialogManager();
            if (UserConfig.System.isShowDialog)
            {
                mgr.Create("mes_quest_cancel_01");
                mgr.ChangeMessageText("%q", msgText);
                mgr.SetYesButtonEvent(() =>
                {
                    // As in Order_Click, the cancel notice waits for the confirmation dialog to
                    // close, while the cancellation is applied immediately.
                    StartCoroutine(Coroutine_Notice(mgr, "mes_quest_cancel_02", msgText));
                    QuestManager.Instance.CancelQuestOrder(id);
                    foreach (ToggleButtonController buttonController in orderParts[id].buttonList)
                    {
                        radioButton.Group.SetAllTogglesOff();
                        buttonController.ToggleComponent.image.enabled = true;
                        buttonController.ToggleComponent.graphic.GetComponentInChildren<UnityEngine.UI.Image>().enabled = false;
                    }
                    orderParts[id].IsOrder(false);
                });
            }
            else
            {
                var notice = mgr.NoticeCreate("mes_quest_cancel_02");
                if (notice != null)
                {
                    notice.ChangeMessageText("%q", msgText);
                }
                QuestManager.Instance.CancelQuestOrder(id);
                foreach (ToggleButtonController buttonController in orderParts[id].buttonList)
                {
                    radioButton.Group.SetAllTogglesOff();
                    buttonController.ToggleComponent.image.enabled = true;
                    buttonController.ToggleComponent.graphic.GetComponentInChildren<UnityEngine.UI.Image>().enabled = false;
                }
                orderParts[id].IsOrder(false);
            }
        }

        /// <summary>
        /// Polls once per frame until the dialog reports it is closed, then opens the follow-up
        /// notice with the quest name put in place of %q.
        /// </summary>
        private IEnumerator Coroutine_Notice(DialogManager mgr, string taskName, string msgText)
        {
            yield return new WaitUntil(() => mgr.IsClose());

            var notice = mgr.NoticeCreate(taskName);
            if (notice != null)
            {
                notice.ChangeMessageText("%q", msgText);
            }

            yield return null;
        }

        /// <summary>
        /// Selection changes only for ids found in s_questSet or s_questOrder. Pressing an empty -1
        /// cell therefore keeps the earlier selection unless -1 is a key in either one. The click
        /// sound plays only for quests that are not cleared.
        /// </summary>
        private void OnDown(int questid)
        {
            if (QuestManager.Instance.s_questSet.ContainsKey(questid))
            {
                LoadSceneParam.Instance.selectQuestNumber = questid;

                if (QuestManager.Instance.s_questSet[questid].questClearFlag!=1)
                {
                    NormalButtonClick("quest_btn_order_onmouse");
                }
            }

            // An ordered quest is selected as well, and the order button is disabled.
            if (QuestManager.Instance.s_questOrder.ContainsKey(questid))
            {
                LoadSceneParam.Instance.selectQuestNumber = questid;
                buttonList[(int)ButtonType.quest_btn_order].SetInteractive(false);
            }
        }

        private void OnEnter(int questid)
        {
            // Empty cells hover silently and leave the details as they are.
            if (questid!=-1)
            {
                // Hovering shows the hovered quest's details. OnExit later puts back the details
                // of the pressed (selected) quest.
                NormalButtonSelect("quest_btn_order_onmouse");
                SetParam(questid);
            }
        }

        /// <summary>
        /// Restores the detail panel after a hover ends. If the selection names a known quest, the
        /// panel shows that quest again. Otherwise the texts stay blank, while the icon sprites
        /// keep whatever they showed last.
        /// </summary>
        private void OnExit()
        {
            // 全部空にしてから
            foreach (var text in textmeshList)
            {
                text.text = string.Empty;
            }

            // Floor icons are hidden when nothing is selected, but SetParam below sets them again
            // whenever selectQuestNumber names a quest.
            if (radioButton.GetActiveToggleIndex() == -1)
            {
                questFloorIcon.FloorIcon_SetActive(-1);
            }
            if (!QuestManager.Instance.s_questSet.ContainsKey(LoadSceneParam.Instance.selectQuestNumber))
            {
                return;
            }

            SetParam(LoadSceneParam.Instance.selectQuestNumber);
        }

        /// <summary>
        /// questid must be a key in s_questSet, because that dictionary is indexed directly for the
        /// cleared check. The details come from d_questList with the same id.
        /// </summary>
        private void SetParam(int questid)
        {
            QuestMasterData.D_QuestList quest = QuestManager.Instance.d_questList[questid];
            textmeshList[(int)TextType.quest_area_info_name].text = QuestManager.Instance.d_questList[questid].questShowName;
            textmeshList[(int)TextType.quest_area_description].text = QuestManager.Instance.d_questList[questid].questInfoText;
            textmeshList[(int)TextType.quest_area_reward].text = QuestManager.Instance.d_questList[questid].questRewardValue.ToString();
            textmeshList[(int)TextType.quest_area_info_floor].text = QuestManager.Instance.d_questList[questid].questFloorText;
            textmeshList[(int)TextType.quest_area_info_require].text = QuestManager.Instance.d_questList[questid].questGoalText;

            var icon1 = QuestManager.Instance.d_questList[questid].questIconImage1;
            var icon2 = QuestManager.Instance.d_questList[questid].questIconImage2;
            var icon3 = QuestManager.Instance.d_questList[questid].questIconImage3;
            var icon4 = QuestManager.Instance.d_questList[questid].questIconImage4;

            // The icon names from the quest data are loaded from the common/ folder.
            uiList[(int)UIImageType.quest_area_info_icon01].ChangeSprite("common/" + icon1);
            uiList[(int)UIImageType.quest_area_info_icon02].ChangeSprite("common/" + icon2);
            uiList[(int)UIImageType.quest_area_info_icon03].ChangeSprite("common/" + icon3);
            uiList[(int)UIImageType.quest_area_info_icon04].ChangeSprite("common/" + icon4);

            // The floor value is passed straight to the floor icon display, which shows that
            // quest's floor.
            int floorNum = quest.questFloorValue;
            questFloorIcon.FloorIcon_SetActive(floorNum);

            // クリア済みならボタンを押せない
            if (QuestManager.Instance.s_questSet[questid].questClearFlag == 1)
            {
                // UpdateScene keeps it off while the cleared quest is selected.
                buttonList[(int)ButtonType.quest_btn_order].SetInteractive(false);
            }
            else
            {
                buttonList[(int)ButtonType.quest_btn_order].SetInteractive(true);
            }
        }

        /// <summary>
        /// Recomputes both button states on each call, overriding what SetParam and OnDown set.
        /// With no toggle active, both buttons are disabled and nothing else is checked.
        /// </summary>
        public void UpdateScene()
        {
            if (radioButton.GetActiveToggleIndex() == -1)
            {
                buttonList[(int)ButtonType.quest_btn_cancel].SetInteractive(false);
                buttonList[(int)ButtonType.quest_btn_order].SetInteractive(false);
                return;
            }

            // ストーリーモードの時のみ解除・選択不可
            if (QuestManager.Instance.s_questSet.ContainsKey(LoadSceneParam.Instance.selectQuestNumber))
            {
                // ストーリーモードかつ依頼設定している時に解除できる
                if (QuestManager.Instance.s_questSet[LoadSceneParam.Instance.selectQuestNumber].questStoryMode == 0 &&
                    QuestManager.Instance.s_questOrder.ContainsKey(LoadSceneParam.Instance.selectQuestNumber))
                {
                    buttonList[(int)ButtonType.quest_btn_cancel].SetInteractive(true);
                }
                else
                {
                    buttonList[(int)ButtonType.quest_btn_cancel].SetInteractive(false);
                }
            }
            else
            {
                buttonList[(int)ButtonType.quest_btn_cancel].SetInteractive(false);
            }

            // 依頼設定可能な数は３つである
            if (QuestManager.Instance.s_questOrder.Count < 3)
            {
                // 未登録ならボタンを押せる　登録済みならボタンを押せない
                int selected = LoadSceneParam.Instance.selectQuestNumber;
                bool cleared = QuestManager.Instance.s_questSet.ContainsKey(selected) && QuestManager.Instance.s_questSet[selected].questClearFlag == 1;
                if (!QuestManager.Instance.s_questOrder.ContainsKey(selected) && !cleared)
                {
                    // Order needs the selected quest to be neither ordered nor cleared.
                    buttonList[(int)ButtonType.quest_btn_order].SetInteractive(true);
                }
                else
                {
                    buttonList[(int)ButtonType.quest_btn_order].SetInteractive(false);
                }
            }
            else
            {
                buttonList[(int)ButtonType.quest_btn_order].SetInteractive(false);
            }
        }
    }
}

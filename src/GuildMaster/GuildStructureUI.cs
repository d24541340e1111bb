/*
 * Drives the guild screen's structure panel, with six structure buttons, their level labels, a
 * detail window and a level-up effect. Initialize must run first: it fills the button and label
 * lists, looks up the level-up objects under the parent canvas, and attaches the hover handlers
 * through SetStructure. SetOnUpButtonPanelDisplay adds the click and reinforce handlers. A click
 * pins the detail window by setting displayFlag, the reinforce button upgrades the structure, and
 * Coroutine_Notice plays the effect and then shows a notice. The shared structure dictionary in
 * GuildStatusManager is read each time a handler runs, so labels and hover data show current
 * levels.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using CaltaDex.UI;
using CaltaDex;
using CaltaDex.System;
using TMPro;
using DG.Tweening;

namespace GuildMaster
{
    public class GuildStructureUI : UIBaseObjectController
    {
        private ImageController levelUpBackGround = null;                           // レベルアップ背景
        private ImageController levelUpIcon = null;                                 // レベルアップ表示アイコン
        private SpriteRenderer levelUpAnimatorImage = null;                         // レベルアップアニメーション用Image
        private Animator levelUpAnimator = null;                                    // レベルアップアニメーション用Animator

        /// <summary>
        /// True while a structure's detail window is pinned open by a click. It stops the
        /// hover-exit handlers from closing the window, and the reinforce handler does nothing
        /// unless it is set.
        /// </summary>
        private bool displayFlag = false;

        // 構造物ボタン
        private enum ButtonType
        {
            /// <summary>
            /// The member order matches the button order that GetComponentsInChildren returns.
            /// Buttons are indexed by ordinal and set up by member name, so reordering members or
            /// child objects changes which database entry each button uses.
            /// </summary>
            gild_structure_bg1,
            gild_structure_bg2,
            gild_structure_bg3,
            gild_structure_bg4,
            gild_structure_bg5,
            gild_structure_bg6,
        }

        // 構造物レベルテキストメッシュ
        private enum TextMeshType
        {
            /// <summary>
            /// The member order must match the child order of the level labels, because
            /// SetStructureLevelText writes to them by ordinal.
            /// </summary>
            gild_area_structure_level1,
            gild_area_structure_level2,
            gild_area_structure_level3,
            gild_area_structure_level4,
            gild_area_structure_level5,
            gild_area_structure_level6
        }

        private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();
        private List<ButtonController> buttonList = new List<ButtonController>();

        /// <summary>
        /// Directory prefix passed only when the structure buttons are set up. The level labels are
        /// set up with no directory.
        /// </summary>
        private string LastDirectory = "gild/";

        /// <summary>
        /// The order of steps matters: SetStructure and SetStructureLevelText index buttonList and
        /// textmeshList, so both lists must be filled before they run.
        /// </summary>
        public void Initialize(DetailWindowCommon detailWindow)
        {
            // UI要素の登録
            GetComponentsInChildren<ButtonController>(buttonList);
            for (int i = 0; i < buttonList.Count; ++i)
            {
                // The button's index becomes a ButtonType ordinal. If there are more than six
                // ButtonController children, Enum.GetName returns null for the extra ones.
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], LastDirectory, System.Enum.GetName(typeof(ButtonType), (ButtonType)i));
                string enterSe = System.Enum.GetName(typeof(ButtonType), (ButtonType)i);
                // The name is copied into a local inside the loop, so each lambda captures its own
                // button name rather than the loop variable.
                buttonList[i].onEnter.AddListener(() => NormalButtonSelect(enterSe));

                string upSe = System.Enum.GetName(typeof(ButtonType), (ButtonType)i);
                buttonList[i].onUp.AddListener(() => NormalButtonClick(upSe));
            }
            GetComponentsInChildren<TextMeshProUGUI>(textmeshList);
            for (int i = 0; i < textmeshList.Count; ++i)
            {
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], System.Enum.GetName(typeof(TextMeshType), (TextMeshType)i));
            }

            // Places the detail window using the coordinates stored under
            // "moredetail_area_struct".
            G_Uigis gUis = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_struct");
            detailWindow.SetPosition(gUis.disp_x, gUis.disp_y);

            // レベルアップアイコンの登録
            GameObject canvasObject = transform.parent.GetComponent<Canvas>().gameObject;
            levelUpBackGround = FindChild(canvasObject, "LevelUpIcon/levelup_background").GetComponent<ImageController>();
            levelUpBackGround.SetActive(false);

            levelUpIcon = FindChild(canvasObject, "LevelUpIcon/gild_area_levelup").GetComponent<ImageController>();
            // The icon is set up from the database with an empty directory, then given the
            // position and size stored under "gild_area_levelup", and starts hidden.
            DBUtility_GuildMaster.Instance.UISetupFromDB(levelUpIcon, string.Empty, "gild_area_levelup");
            G_Uigis gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_levelup");
            levelUpIcon.SetPosition(new Vector3((float)gUigis.disp_x, (float)gUigis.disp_y));
            levelUpIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(gUigis.areawidth, gUigis.areaheight);
            levelUpIcon.SetActive(false);

            // The effect object provides both the Animator and the SpriteRenderer whose frames
            // Coroutine_Notice copies into the UI icon. It stays hidden until a level-up happens.
            levelUpAnimator = canvasObject.transform.Find("LevelUpIcon/ef_lvup").GetComponent<Animator>();
            levelUpAnimatorImage = canvasObject.transform.Find("LevelUpIcon/ef_lvup").GetComponent<SpriteRenderer>();
            levelUpAnimator.gameObject.SetActive(false);

            // 構造物パネルが開いた時の処理
            SetStructure(detailWindow);

            // 構造物レベル初回設定
            SetStructureLevelText();
        }

        /// <summary>
        /// Looks up the button's database entry by its name and plays its cursor sound. If there is
        /// no entry, nothing plays.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            var directory = buttonUigisStr;
            var gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(directory);
            if (gUigis == null)
            {
                return;
            }
            SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(gUigis.snd_cursor, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE();
        }

        /// <summary>
        /// Does the same as NormalButtonSelect, but plays the entry's click sound.
        /// </summary>
        private void NormalButtonClick(string buttonUigisStr)
        {
            var directory = buttonUigisStr;
            var gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(directory);
            if (gUigis == null)
            {
                return;
            }
            SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(gUigis.snd_click, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE();
        }

        #region 構造物パネル

        /// <summary>
        /// 構造物が開ボタンマウスカーソルオンの処理
        /// </summary>
        private void SetStructure(DetailWindowCommon detailWindow)
        {
            // The lambdas below look up the dictionary when they run, so a hover always shows the
            // current level. Keys 1 to 6 must exist.
            Dictionary<int, GuildStatus.S_StructureStatus> s_structureStatus = GuildStatusManager.Instance.s_structureStatus;

            // The buttons and structure ids are not in the same order. The first button shows
            // structure 2 and the second shows structure 1; the rest match, button n showing
            // structure n. SetStructureLevelText uses the same mapping.
            buttonList[(int)ButtonType.gild_structure_bg1].onEnter.AddListener(() => DetailWindowManager.SetStrucuture(detailWindow, 2, s_structureStatus[2].structLevel));
            buttonList[(int)ButtonType.gild_structure_bg2].onEnter.AddListener(() => DetailWindowManager.SetStrucuture(detailWindow, 1, s_structureStatus[1].structLevel));
            buttonList[(int)ButtonType.gild_structure_bg3].onEnter.AddListener(() => DetailWindowManager.SetStrucuture(detailWindow, 3, s_structureStatus[3].structLevel));
            buttonList[(int)ButtonType.gild_structure_bg4].onEnter.AddListener(() => DetailWindowManager.SetStrucuture(detailWindow, 4, s_structureStatus[4].structLevel));
            buttonList[(int)ButtonType.gild_structure_bg5].onEnter.AddListener(() => DetailWindowManager.SetStrucuture(detailWindow, 5, s_structureStatus[5].structLevel));
            buttonList[(int)ButtonType.gild_structure_bg6].onEnter.AddListener(() => DetailWindowManager.SetStrucuture(detailWindow, 6, s_structureStatus[6].structLevel));

            // When the cursor leaves a button, the window closes unless a click has pinned it.
            buttonList[(int)ButtonType.gild_structure_bg1].onExit.AddListener(() => { if (!displayFlag) DetailWindowManager.WindowClose(detailWindow); });
            buttonList[(int)ButtonType.gild_structure_bg2].onExit.AddListener(() => { if (!displayFlag) DetailWindowManager.WindowClose(detailWindow); });
            buttonList[(int)ButtonType.gild_structure_bg3].onExit.AddListener(() => { if (!displayFlag) DetailWindowManager.WindowClose(detailWindow); });
            buttonList[(int)ButtonType.gild_structure_bg4].onExit.AddListener(() => { if (!displayFlag) DetailWindowManager.WindowClose(detailWindow); });
            buttonList[(int)ButtonType.gild_structure_bg5].onExit.AddListener(() => { if (!displayFlag) DetailWindowManager.WindowClose(detailWindow); });
            buttonList[(int)ButtonType.gild_structure_bg6].onExit.AddListener(() => { if (!displayFlag) DetailWindowManager.WindowClose(detailWindow); });
        }

        /// <summary>
        /// Structureパネルが開いた時の処理
        /// </summary>
        public void SetOnUpButtonPanelDisplay(DetailWindowCommon detailWindow)
        {
            // パネルを開くときマウスクリック時の処理
            buttonList[(int)ButtonType.gild_structure_bg1].onUp.AddListener(() =>
            {
                // Each click handler uses the same button-to-id mapping as SetStructure. If the
                // check fails, a notice has already been shown and the window stays unpinned.
                // AddListener appends, so each call to this method adds one more handler per
                // button.
                if (ShowNoticeStrucetureReinforce(2) == false) return;
                displayFlag = true;
                detailWindow.ShowReinforceButton(2);
                // The reinforce button is shown for this id, and ClickFacilityButton's result
                // decides whether it can be pressed.
                bool is_interactive = GuildStatusManager.Instance.ClickFacilityButton(2);
                detailWindow.SetReinforceButtonInteractive(is_interactive);
            });

            buttonList[(int)ButtonType.gild_structure_bg2].onUp.AddListener(() => 
            {
                if (ShowNoticeStrucetureReinforce(1) == false) return;
                displayFlag = true;
                detailWindow.ShowReinforceButton(1);
                bool is_interactive = GuildStatusManager.Instance.ClickFacilityButton(1);
                detailWindow.SetReinforceButtonInteractive(is_interactive);
            });

            buttonList[(int)ButtonType.gild_structure_bg3].onUp.AddListener(() => 
            {
                if (ShowNoticeStrucetureReinforce(3) == false) return;
                displayFlag = true;
                detailWindow.ShowReinforceButton(3);
                bool is_interactive = GuildStatusManager.Instance.ClickFacilityButton(3);
                detailWindow.SetReinforceButtonInteractive(is_interactive);
            });

            buttonList[(int)ButtonType.gild_structure_bg4].onUp.AddListener(() => 
            {
                if (ShowNoticeStrucetureReinforce(4) == false) return;
                displayFlag = true;
                detailWindow.ShowReinforceButton(4);
                bool is_interactive = GuildStatusManager.Instance.ClickFacilityButton(4);
                detailWindow.SetReinforceButtonInteractive(is_interactive);
            });

            buttonList[(int)ButtonType.gild_structure_bg5].onUp.AddListener(() => 
            {
                if (ShowNoticeStrucetureReinforce(5) == false) return;
                displayFlag = true;
                detailWindow.ShowReinforceButton(5);
                bool is_interactive = GuildStatusManager.Instance.ClickFacilityButton(5);
                detailWindow.SetReinforceButtonInteractive(is_interactive);
            });

            buttonList[(int)ButtonType.gild_structure_bg6].onUp.AddListener(() => 
            {
                if (ShowNoticeStrucetureReinforce(6) == false) return;
                displayFlag = true;
                detailWindow.ShowReinforceButton(6);
                bool is_interactive = GuildStatusManager.Instance.ClickFacilityButton(6);
                detailWindow.SetReinforceButtonInteractive(is_interactive);
            });

            // 強化ボタンクリック時の処理
            detailWindow.SetOnceReinforceButtonEvent(() => 
            {
                // Only runs after a structure click has pinned the window, so detailWindow.id
                // refers to the clicked structure.
                if (displayFlag == true)
                {
                    // The returned text replaces "%st" in both the confirmation dialog and the
                    // level-up notice.
                    string msgText = GuildStatusManager.Instance.GuildEnhancementButtonClick(detailWindow.id);
                    DialogManager mgr = new DialogManager();

                    // When the user config shows dialogs, the upgrade waits for the Yes button.
                    // Otherwise it is applied at once. Both paths refresh the labels and start the
                    // level-up effect.
                    if (UserSaveData.UserConfig.System.isShowDialog == true)
                    {
                        mgr.Create("mes_struct_level");
                        mgr.ChangeMessageText("%st", msgText);
                        // The detail window is closed below before this runs, so confirming only
                        // upgrades the structure and plays the effect.
                        mgr.SetYesButtonEvent(() =>
                        {
                            GuildStatusManager.Instance.GuildEnhancement(detailWindow.id);
                            SetStructureLevelText();
                            StartCoroutine(Coroutine_Notice(mgr, msgText));
                        });
                    }
                    else
                    {
                        // Create was not called on mgr in this path, so Coroutine_Notice does not
                        // wait for a dialog.
                        GuildStatusManager.Instance.GuildEnhancement(detailWindow.id);
                        SetStructureLevelText();
                        StartCoroutine(Coroutine_Notice(mgr, msgText));
                    }

                    // These steps run whichever branch was taken, even while the confirmation
                    // dialog is still open: the guild update flag is set, the window is unpinned
                    // and closed, and displayFlag is cleared.
                    LoadSceneParam.Instance.isGuildUpdate = true;  // ギルドステータスの更新が必要
                    detailWindow.SetActiveBackPanel(false);
                    detailWindow.WindowClose();
                    displayFlag = false;
                }
            });
        }

        /// <summary>
        /// Waits for any confirmation dialog to close, then plays the level-up effect. The effect
        /// lasts one animator state length, and the structure notice opens after it.
        /// </summary>
        private IEnumerator Coroutine_Notice(DialogManager mgr, string msgText)
        {
            // DiaログUIが起動中はお知らせウィンドウを開かない
            if (mgr.IsCreateDialog())
            {
                // Without this wait, the effect and notice would appear over the open dialog.
                yield return new WaitUntil(()=>mgr.IsClose());
            }

            CaltaDex.StatusManager.isNotUserAction = true;

            // レベルアップ演出
            levelUpAnimator.gameObject.SetActive(true);
            levelUpBackGround.SetActive(true);

            // The SpriteRenderer has no sprite until the animator has produced its first frame, so
            // the icon is shown only once there is a frame to copy.
            yield return new WaitUntil(() => levelUpAnimatorImage.sprite != null);
            levelUpIcon.SetActive(true);
            levelUpIcon.ImageComponent.sprite = levelUpAnimatorImage.sprite;

            // The duration is the length of layer 0's current state. It is read after the first
            // frame, when the effect state is playing.
            var time = levelUpAnimator.GetCurrentAnimatorStateInfo(0).length;

            // Runs alongside this coroutine and copies each new frame into the UI icon while the
            // wait below runs.
            StartCoroutine(ChangeSprite_GuildLevelUp());

            // Once this wait ends, the icon, background and effect object are all hidden.
            yield return new WaitForSeconds(time);

            levelUpIcon.SetActive(false);
            levelUpBackGround.SetActive(false);
            levelUpAnimator.gameObject.SetActive(false);

            // Plays the "ef_lvup" state on the animator by hash, after its object has been hidden.
            var hashLevelUp = Animator.StringToHash("ef_lvup");
            levelUpAnimator.Play(hashLevelUp);

            // 構造物のレベルアップ通知
            NoticeWindowController notice = mgr.NoticeCreate("mes_common_structmes");
            // NoticeCreate can return null, in which case no message text is set.
            if (notice != null)
            {
                notice.ChangeMessageText("%st", msgText);
            }

            yield return null;
        }

        /// <summary>
        /// レベルアップアニメーションのイメージを監視
        /// </summary>
        private IEnumerator ChangeSprite_GuildLevelUp()
        {
            while (true)
            {
                // Copies a frame only when the UI sprite differs from the animator's sprite. The
                // loop has no exit condition, so it keeps running for the life of this component.
                yield return new WaitUntil(() => levelUpIcon.ImageComponent.sprite != levelUpAnimatorImage.sprite);
                levelUpIcon.ImageComponent.sprite = levelUpAnimatorImage.sprite;
            }
        }

        #region Notice

        /// <summary>
        /// 強化できるかを警告でお知らせ
        /// </summary>
        private bool ShowNoticeStrucetureReinforce(int id)
        {
            // レベルが足りているかのNotice
            if (GuildStatusManager.Instance.CheckStructureLevel(id) == false)
            {
                // When the level is too low, the missing-material notice is chained: it opens only
                // when the first notice reaches its end and the materials are also short. If the
                // first notice is null, nothing is chained.
                DialogManager mgr = new DialogManager();
                NoticeWindowController notice = mgr.NoticeCreate("mes_struct_level_not01");
                if (notice != null) 
                {
                    // メッセージが最後に到達した時のイベント
                    notice.SetEndEvent(() =>
                    {
                        // 素材も足りていない時のNotice
                        if (GuildStatusManager.Instance.CheckStructureResource(id) == false)
                        {
                            mgr = new DialogManager();
                            notice = mgr.NoticeCreate("mes_struct_level_not02");
                        }
                    });
                }
                // The id is rejected whenever the level check fails, even if materials are
                // sufficient.
                return false;
            }

            // 素材足りてるかのNotice
            if (GuildStatusManager.Instance.CheckStructureResource(id) == false)
            {
                // Reached only when the level is sufficient, so just the material notice is shown.
                DialogManager mgr = new DialogManager();
                NoticeWindowController notice = mgr.NoticeCreate("mes_struct_level_not02");
                return false;
            }
            // Returns true only when both the level check and the material check pass.
            return true;
        }
        #endregion

        /// <summary>
        /// 構造物のレベルの再設定
        /// </summary>
        public void SetStructureLevelText()
        {
            // Writes each structure's level into its label, using the mapping from SetStructure:
            // label 1 shows structure 2, label 2 shows structure 1, and labels 3 to 6 show the
            // matching ids.
            Dictionary<int, GuildStatus.S_StructureStatus> s_structureStatus = GuildStatusManager.Instance.s_structureStatus;

            // 構造物のそれぞれのレベルの再設定
            textmeshList[(int)TextMeshType.gild_area_structure_level1].text = s_structureStatus[2].structLevel.ToString();
            textmeshList[(int)TextMeshType.gild_area_structure_level2].text = s_structureStatus[1].structLevel.ToString();
            textmeshList[(int)TextMeshType.gild_area_structure_level3].text = s_structureStatus[3].structLevel.ToString();
            textmeshList[(int)TextMeshType.gild_area_structure_level4].text = s_structureStatus[4].structLevel.ToString();
            textmeshList[(int)TextMeshType.gild_area_structure_level5].text = s_structureStatus[5].structLevel.ToString();
            textmeshList[(int)TextMeshType.gild_area_structure_level6].text = s_structureStatus[6].structLevel.ToString();
        }
        #endregion

        //--------------------------------------------------------------------------------------------------------------------------

        #region マウスボタンクリックの処理
        /// <summary>
        /// 右クリック
        /// </summary>
        public void MouseRightButtonClick(DetailWindowCommon detailWindow)
        {
            // Does nothing unless a window is pinned. Otherwise it does what the reinforce handler
            // does afterwards, without upgrading anything.
            if (displayFlag == true)
            {
                LoadSceneParam.Instance.isGuildUpdate = true;  // ギルドステータスの更新が必要
                displayFlag = false;

                detailWindow.SetActiveBackPanel(false);
                detailWindow.WindowClose();
            }
        }
        #endregion
    }
}

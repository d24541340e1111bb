/*
 * Runs the gallery screen in three modes, Visual, Event and Music, and shows each mode through its
 * own GalleryBase child in a list whose order matches GalleryMode. Initialize must run first. It
 * wires the shared mode tab and the character tabs of the Visual and Event galleries, then picks
 * the opening mode from the scene type and shows that mode's gallery, background and achievement
 * rate. Later toggle events reach PageTab_ValueChange and CharacterTab_ValueChange, which swap the
 * visible gallery and reload thumbnails. They then call SelectCharacter_Change or
 * ChangeScene_SetCharacter to update the portrait. Two ImageControllers take turns as the front
 * portrait, tracked by flag, and two per-mode dictionaries remember which portrait each mode last
 * showed.
 */
using CaltaDex.AdvSystem;
using CaltaDex.System;
using DG.Tweening;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    public class CGSceneMusicGalleryController : UIBaseObjectController
    {
        #region member DataBaseHolder

        private DataBaseHolder database;

        #endregion member DataBaseHolder

        #region member GalleryPanelのControllerリスト

        /// <summary>
        /// GalleryPanelのControllerリスト
        /// </summary>
        private List<GalleryBase> galleryController;

        #endregion member GalleryPanelのControllerリスト

        #region member CGSystem

        /// <summary>
        /// CGSystem
        /// </summary>
        private Transform cgSystem;

        #endregion member CGSystem

        #region member background

        /// <summary>
        /// 背景(通称)
        /// </summary>
        private ImageController cgBackground;

        /// <summary>
        /// シーン背景(通称)
        /// </summary>
        private ImageController sceneBackground;

        /// <summary>
        /// 音楽背景(通称)
        /// </summary>
        private ImageController musicBackground;

        #endregion member background

        #region member characterImage

        /// <summary>
        /// キャラクター画像(サブ)
        /// </summary>
        private ImageController characterImageSub;

        /// <summary>
        /// キャラクター画像(通常)
        /// </summary>
        private ImageController characterImage;

        /// <summary>
        /// キャラクター名前(通常)
        /// </summary>
        private ImageController characterNameImage;

        #endregion member characterImage

        #region member achievementRate

        /// <summary>
        /// 達成率
        /// </summary>
        private TextMeshProUGUI achievementRate;

        #endregion member achievementRate

        #region member galleryModeTab

        /// <summary>
        /// Visual,Scene,Musicのタブ
        /// </summary>
        private RadioButtonController galleryModeTab;

        #endregion member galleryModeTab

        #region member CG_Image CharaEnum

        /// <summary>
        /// Child object names of the character toggle buttons. Initialize looks up each button by
        /// its index, so index 0 gives btn_chara1 and index 19 gives btn_chara20; there are names
        /// for at most 20 buttons.
        /// </summary>
        private enum CharacterTabName
        {
            btn_chara1,
            btn_chara2,
            btn_chara3,
            btn_chara4,
            btn_chara5,
            btn_chara6,
            btn_chara7,
            btn_chara8,
            btn_chara9,
            btn_chara10,
            btn_chara11,
            btn_chara12,
            btn_chara13,
            btn_chara14,
            btn_chara15,
            btn_chara16,
            btn_chara17,
            btn_chara18,
            btn_chara19,
            btn_chara20
        }

        #endregion member CG_Image CharaEnum

        #region member CG_Image の初期位置

        /// <summary>
        /// Local x that the outgoing portrait slides to in SelectCharacter_Change, while the
        /// incoming portrait slides to 0.
        /// </summary>
        private const int InitImageOutPosX = -70;

        #endregion member CG_Image の初期位置

        #region member CharaTab のアニメーション終了位置

        private const int CharaTabMoveEndPosX = 8;

        #endregion member CharaTab のアニメーション終了位置

        #region member Hierarchy最後尾の番号

        /// <summary>
        /// Sibling index given to the gallery being shown, so it is drawn after its siblings; the
        /// gallery being hidden goes to index 0.
        /// </summary>
        private const int HierarchyLastIndex = 10;

        #endregion member Hierarchy最後尾の番号

        #region member 暫定対応 LastDirectoryName

        /// <summary>
        /// Folder prefix put before every sprite key and module name this class loads from the
        /// database.
        /// </summary>
        private const string LastDirectryName = "extra/";

        #endregion member 暫定対応 LastDirectoryName

        public static int characterNum;

        #region member ギャラリーの種類

        /// <summary>
        /// ギャラリーの種類
        /// </summary>
        private enum GalleryMode
        {
            /// <summary>
            /// These values double as indexes into galleryController and into the mode tab's
            /// buttons, so Visual, Event and Music must stay in the order the galleries are added
            /// in Initialize.
            /// </summary>
            Visual,
            Event,
            Music
        }

        #endregion member ギャラリーの種類

        #region member Visual,Eventで選択中の画像

        /// <summary>
        /// Name-plate UI key last chosen for each mode. SelectCharacter_Change writes it, and
        /// ChangeScene_SetCharacter reads it back when returning from Music.
        /// </summary>
        private Dictionary<GalleryMode, string> sceneCharaNameImage;

        /// <summary>
        /// Portrait UI key last chosen for each mode, written together with sceneCharaNameImage.
        /// </summary>
        private Dictionary<GalleryMode, string> sceneCharaImage;

        #endregion member Visual,Eventで選択中の画像

        #region member 現在のギャラリーの種類

        /// <summary>
        /// 現在のギャラリーの種類
        /// </summary>
        private GalleryMode galleryMode;

        #endregion member 現在のギャラリーの種類

        #region member flag

        /// <summary>
        /// Set when the mode tab moves from Music to Visual; ChangeScene_SetCharacter clears it.
        /// </summary>
        private bool visualFlag;

        /// <summary>
        /// Set when the mode tab moves from Music to Event; ChangeScene_SetCharacter clears it.
        /// </summary>
        private bool eventFlag;

        /// <summary>
        /// Set only when the mode tab switches to Music. While it is false, switching to Visual or
        /// Event redraws the portrait from the gallery's CurrentPage instead of from the
        /// dictionaries, even when the screen opened on Music.
        /// </summary>
        private bool musicFlag;

        /// <summary>
        /// True when characterImageSub holds the front portrait and false when characterImage does;
        /// every change that SelectCharacter_Change shows flips it.
        /// </summary>
        private bool flag;

        #endregion member flag

        #region member 初期化

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // Loads the gallery sprites and the thumbnails of character 1, which matches each
            // character tab starting on its first button; OnDestroy removes the thumbnails again.
            LoadSprites loadSprites = new LoadSprites();
            loadSprites.GallerySceneSprites();

            loadSprites.CGThumbnail(1);

            //初期タブを取得するためのシーン名の取得
            SceneManager.TabType sceneType = SceneManager.Instance.GetSceneType();

            //characterの数を初期化
            CGSceneMusicGalleryController.characterNum = 10;

            //BGMの初期化
            if (AudioManager.Instance.ChangeTitleBGMFlag)
            {
                //次シーンでも再生させる
                AudioManager.Instance.LoopFlag = true;
            }
            else
            {
                // When the title BGM is not carried over, it is set up and looped again here.
                AudioManager.Instance.TitleSetUp();
                AudioManager.Instance.PlayLoopBGM();
            }

            //ギャラリーコマンドの読み込み
            GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading.SetReadingFlag();
            GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase.GetVisualCount();
            GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryEventReading.SetReadingFlag();
            GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryMusicReading.SetReadingFlag();

            database = GameManager.Instance.AdvSystemCore.DatabaseHolder;

            //Listの初期化・生成
            galleryController = new List<GalleryBase>();
            // Both dictionaries start empty, so ChangeScene_SetCharacter falls back to the page's
            // portrait until SelectCharacter_Change has run for that mode.
            sceneCharaNameImage = new Dictionary<GalleryMode, string>();
            sceneCharaImage = new Dictionary<GalleryMode, string>();

            //各ギャラリーのコントローラを生成
            galleryController.Add(FindChild(gameObject, "CGGalleryController").GetComponent<CGGalleryController>());
            // The add order is Visual, Event, Music, matching GalleryMode; every index into
            // galleryController relies on it.
            galleryController.Add(FindChild(gameObject, "SceneGalleryController").GetComponent<SceneGalleryController>());
            galleryController.Add(FindChild(gameObject, "MusicGalleryController").GetComponent<MusicGalleryController>());

            //CommonSystemPanelを取得
            Transform commonPanel = GameObject.Find("CommonSystemPanel").transform;

            //CGSystemを取得
            cgSystem = commonPanel.Find("CGSystem").transform;

            //cgControllerを取得
            cgBackground = transform.Find("BackGround/Cg").GetComponent<ImageController>();

            //galleryBackgroundを取得
            sceneBackground = transform.Find("BackGround/Scene").GetComponent<ImageController>();

            //galleryMusicBackgroundを取得
            musicBackground = transform.Find("BackGround/Music").GetComponent<ImageController>();

            //galleryMainBgを設定
            DBUtility.GetInstance().UISetupFromDB(cgBackground, LastDirectryName, "gallery_main_bg_visual");
            DBUtility.GetInstance().UISetupFromDB(sceneBackground, LastDirectryName, "gallery_main_bg_event");
            DBUtility.GetInstance().UISetupFromDB(musicBackground, LastDirectryName, "gallery_main_bg_music");

            //galleryAchievementRateの設定
            DBUtility.GetInstance().UISetupFromDB(commonPanel.Find("Rate/AchievementText").GetComponent<ImageController>(), LastDirectryName, "gallery_tip_fraction");
            achievementRate = commonPanel.Find("Rate/AchievementRate").GetComponent<TextMeshProUGUI>();
            // The text component is passed through the database setup, and the returned object
            // replaces the field.
            achievementRate = DBUtility.GetInstance().UISetupFromDB(achievementRate, "gallery_area_fraction");

            DBUtility.GetInstance().UISetupFromDB(commonPanel.Find("Rate/%").GetComponent<TextMeshProUGUI>(), "gallery_area_fraction_text");

            // The portrait and name fields are assigned whatever the opening tab (Music takes the
            // Visual portrait; the tab switch uses them). Both images start with the same portrait
            // and the sub image hidden, which matches flag being false.
            if (sceneType != SceneManager.TabType.Event)
            {
                //characterImageを取得
                characterImage = cgSystem.Find("CharacterImage").GetComponent<ImageController>();
                // Entry 1 of the Visual set matches the first character tab being selected.
                DBUtility.GetInstance().UISetupFromDB(characterImage, LastDirectryName, "gallery_tip2_visual1");

                //characterImageSubを取得
                characterImageSub = cgSystem.Find("CharacterImageSub").GetComponent<ImageController>();
                DBUtility.GetInstance().UISetupFromDB(characterImageSub, LastDirectryName, "gallery_tip2_visual1");
                characterImageSub.gameObject.SetActive(false);

                //characterNameを取得
                characterNameImage = cgSystem.Find("CharacterName").GetComponent<ImageController>();
                // The name plate uses a gallery_tip key and the portraits use gallery_tip2 keys,
                // the same pair that SelectCharacter_Change builds later.
                DBUtility.GetInstance().UISetupFromDB(characterNameImage, LastDirectryName, "gallery_tip_visual1");
            }
            if (sceneType == SceneManager.TabType.Event)
            {
                //characterImageを取得
                characterImage = cgSystem.Find("CharacterImage").GetComponent<ImageController>();
                DBUtility.GetInstance().UISetupFromDB(characterImage, LastDirectryName, "gallery_tip2_event1");

                //characterImageSubを取得
                characterImageSub = cgSystem.Find("CharacterImageSub").GetComponent<ImageController>();
                DBUtility.GetInstance().UISetupFromDB(characterImageSub, LastDirectryName, "gallery_tip2_event1");
                characterImageSub.gameObject.SetActive(false);

                //characterNameを取得
                characterNameImage = cgSystem.Find("CharacterName").GetComponent<ImageController>();
                DBUtility.GetInstance().UISetupFromDB(characterNameImage, LastDirectryName, "gallery_tip_event1");
            }

            //galleryModeTabを表示
            galleryModeTab = commonPanel.Find("GalleryMode").GetComponent<RadioButtonController>();
            // The three keys are given in GalleryMode order, one per mode button.
            DBUtility.GetInstance().UISetupFromDB(galleryModeTab, LastDirectryName,
                "gallery_btn_visual",
                "gallery_btn_event",
                "gallery_btn_music");

            // PageTab_ValueChange gets the on/off value of the mode tab's toggles.
            galleryModeTab.SetAddListener(PageTab_ValueChange);

            //画像差し替え時の再計算
            galleryModeTab.GetToggleButton((int)GalleryMode.Visual).onEnter.AddListener(() =>
            {
                // Enter plays the cursor sound and Up plays the click sound. Both return early for
                // the button that is already on.
                NormalButtonSelect("gallery_btn_visual", (int)GalleryMode.Visual);
            });

            galleryModeTab.GetToggleButton((int)GalleryMode.Visual).onUp.AddListener(() =>
            {
                ButtonClick("gallery_btn_visual", (int)GalleryMode.Visual);
            });

            galleryModeTab.GetToggleButton((int)GalleryMode.Event).onEnter.AddListener(() =>
            {
                NormalButtonSelect("gallery_btn_event", (int)GalleryMode.Event);
            });

            galleryModeTab.GetToggleButton((int)GalleryMode.Event).onUp.AddListener(() =>
            {
                ButtonClick("gallery_btn_event", (int)GalleryMode.Event);
            });

            galleryModeTab.GetToggleButton((int)GalleryMode.Music).onEnter.AddListener(() =>
            {
                NormalButtonSelect("gallery_btn_music", (int)GalleryMode.Music);
            });

            galleryModeTab.GetToggleButton((int)GalleryMode.Music).onUp.AddListener(() =>
            {
                ButtonClick("gallery_btn_music", (int)GalleryMode.Music);
            });

            //各ギャラリーを初期化・非表示
            foreach (var item in galleryController)
            {
                // All three galleries start hidden; only the opening one is shown at the end of
                // Initialize.
                item.Initialize();
                item.SetActive(false);
            }

            //キャラクタータブの生成
            for (int i = 0; i < 2; i++)
            {
                // Only indexes 0 and 1, the Visual and Event galleries, get character tabs; the
                // Music gallery is skipped.
                Transform characterTab = galleryController[i].transform.Find("CharacterTab");

                //文字列1文字の取得用
                string stringOneMoji = string.Empty;

                //画像名を格納する
                var stringList = new List<string>();

                //CharacterTabからコントローラを取得
                List<ToggleButtonController> characterButtons = new List<ToggleButtonController>();
                // Only the number of toggles found under the tab matters here. Each button is then
                // fetched by name in index order, so the list holds btn_chara1, btn_chara2 and so
                // on, whatever the child order is.
                foreach (var tab in characterTab.GetComponentsInChildren<ToggleButtonController>())
                {
                    characterButtons.Add(FindChild(characterTab.gameObject, Enum.GetName(typeof(CharacterTabName), characterButtons.Count)).GetComponent<ToggleButtonController>());
                }

                //コントローラからヘルプテキストを表示
                SystemCommonUI systemCommonUI = FindChild(galleryController[i].gameObject, "SystemCommonUI").GetComponent<SystemCommonUI>();
                // Each help key is the mode prefix plus the 1-based button number; for example, j
                // = 0 on the Event tab gives gallery_btn_eventchara1. The same keys later set up
                // the tab images and choose the sounds.
                for (int j = 0; j < characterButtons.Count; j++)
                {
                    if (i == 0)
                    {
                        stringOneMoji = "gallery_btn_visualchara";
                    }
                    else if (i == 1)
                    {
                        stringOneMoji = "gallery_btn_eventchara";
                    }
                    stringList.Add(stringOneMoji + (j + 1));
                    DBUtility.GetInstance().SetHelpTextFromDB(systemCommonUI.HelpWindow, characterButtons[j], stringList[j]);
                }

                //表示用コントローラからヘルプテキストを表示
                galleryController[i].characterTab = characterTab.GetComponent<RadioButtonController>();
                // The tab images come from the same keys, in button order.
                DBUtility.GetInstance().UISetupFromDB(galleryController[i].characterTab, LastDirectryName, stringList.ToArray());
                galleryController[i].characterTab.SetActive(true);
                // One handler serves both tabs and reads galleryMode to know which gallery
                // changed.
                galleryController[i].characterTab.SetAddListener(CharacterTab_ValueChange);

                //クリック時の再計算
                int count = galleryController[i].characterTab.ToggleButtonList.Count;
                for (int j = 0; j < count; j++)
                {
                    // The copies are needed because a C# for-loop variable is one shared variable;
                    // lambdas that captured j or i directly would all see the final values.
                    var listNum = j;
                    var galleryType = i;
                    // Each character button passes its own key, so its sounds come from its own
                    // database entry.
                    galleryController[galleryType].characterTab.ToggleButtonList[listNum].onEnter.AddListener(() =>
                    {
                        NormalButtonSelect(stringList[listNum], galleryType, listNum);
                    });
                    galleryController[galleryType].characterTab.ToggleButtonList[listNum].onUp.AddListener(() =>
                    {
                        ButtonClick(stringList[listNum], galleryType, listNum);
                    });
                }
            }

            //初期化タブを決定
            if (sceneType == SceneManager.TabType.Visual)
            {
                galleryMode = GalleryMode.Visual;
            }
            else if (sceneType == SceneManager.TabType.Event)
            {
                galleryMode = GalleryMode.Event;

                //シーン鑑賞で飛んできていた場合、該当タブを開く
                if (StatusManager.isSceneEventPanelNumber != -1)
                {
                    // A jump from scene viewing opens the Event gallery on that panel: button 0 is
                    // turned off and the saved index is turned on. The number is reset to -1 only
                    // after these calls. If they reach CharacterTab_ValueChange, it still sees the
                    // number and only sets CurrentPage.
                    var num = StatusManager.isSceneEventPanelNumber;
                    galleryController[(int)galleryMode].characterTab.ToggleButtonList[0].SetIsOn(false);
                    galleryController[(int)galleryMode].characterTab.ToggleButtonList[num].SetIsOn(true);
                }
                //値を初期化する
                StatusManager.isSceneEventPanelNumber = -1;
            }
            else if (sceneType == SceneManager.TabType.Music)
            {
                // The music gallery audio is set up only when the screen opens on Music.
                AudioManager.Instance.MusicGallerySetUp();
                galleryMode = GalleryMode.Music;
            }

            //描画
            galleryController[(int)galleryMode].gameObject.SetActive(true);
            // Moving the gallery to the last sibling index draws it above the other galleries.
            galleryController[(int)galleryMode].transform.SetSiblingIndex(HierarchyLastIndex);
            // galleryMode is already set, so if this raises PageTab_ValueChange, that handler
            // returns at its same-tab check.
            galleryModeTab.GetToggleButton((int)galleryMode).GetComponent<Toggle>().isOn = true;
            if (sceneType == SceneManager.TabType.Music)
            {
                // The portrait panel is hidden for Music, as PageTab_ValueChange also does.
                cgSystem.gameObject.SetActive(false);
            }

            //達成率の変更
            string achievement = Calculation_AchievementRate(
                                    galleryController[(int)galleryMode].GetReleaseCount(),
                                    galleryController[(int)galleryMode].GetTotalCount()).ToString();
            achievementRate.text = achievement;

            //背景の変更
            SetBackGround(galleryMode);
        }

        #endregion member 初期化

        protected override void OnDestroy()
        {
            // Removes the CG thumbnails loaded by Initialize or by the last character switch.
            LoadSprites loadSprites = new LoadSprites();

            loadSprites.RemoveCGThumbnail();
        }

        #region member 選択時のカーソルの音再生

        /// <summary>
        /// 選択音を鳴らす
        /// </summary>
        /// <param name="buttonUigisStr">クリック時に変更するUIGIS名</param>
        /// <param name="num">ボタンの指定</param>
        private void NormalButtonSelect(string buttonUigisStr, int num)
        {
            //選択中の場合は鳴らさない
            if (galleryModeTab.ToggleButtonList[num].ToggleComponent.isOn) { return; }

            //↓↓↓DB参照必要↓↓↓
            string uigis = buttonUigisStr;
            // Looks up the button's UI entry by its key and plays its cursor sound file through
            // the button_cursor system SE slot.
            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;

            UiDataSourse data = dataBaseHolder.GetUigis(uigis);

            //再生する音の設定
            AudioManager.Instance.TestSysSeSetUp(data.uigissndcursorfilename, (int)SoundManager.SystemSECategory.button_cursor);

            //その場で再生
            AudioManager.Instance.PlaySysSE((int)SoundManager.SystemSECategory.button_cursor);
        }

        /// <summary>
        /// 選択音を鳴らす
        /// </summary>
        /// <param name="buttonUigisStr">クリック時に変更するUIGIS名</param>
        /// <param name="galleryNum">ギャラリーの指定</param>
        /// <param name="num">ボタンの指定</param>
        private void NormalButtonSelect(string buttonUigisStr, int galleryNum, int num)
        {
            //選択中の場合は鳴らさない
            if (galleryController[galleryNum].characterTab.ToggleButtonList[num].ToggleComponent.isOn)
            { return; }

            //↓↓↓DB参照必要↓↓↓
            string uigis = buttonUigisStr;
            // Works the same as the mode-tab version, but checks the button of
            // galleryController[galleryNum]'s character tab.
            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;

            UiDataSourse data = dataBaseHolder.GetUigis(uigis);

            //再生する音の設定
            AudioManager.Instance.TestSysSeSetUp(data.uigissndcursorfilename, (int)SoundManager.SystemSECategory.button_cursor);

            //その場で再生
            AudioManager.Instance.PlaySysSE((int)SoundManager.SystemSECategory.button_cursor);
        }

        #endregion member 選択時のカーソルの音再生

        #region member クリック時の音再生

        /// <summary>
        /// クリック時に鳴らす音
        /// </summary>
        /// <param name="buttonUigisStr">クリック時に変更するUIGIS名</param>
        /// <param name="radioNum">ボタンの指定</param>
        private void ButtonClick(string buttonUigisStr, int radioNum)
        {
            //選択中の場合は鳴らさない
            if (galleryModeTab.ToggleButtonList[radioNum].ToggleComponent.isOn)
            { return; }

            //↓↓↓DB参照必要↓↓↓
            string uigis = buttonUigisStr;

            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;

            UiDataSourse data = dataBaseHolder.GetUigis(uigis);

            // The click file is loaded into the same button_cursor slot that the cursor sound
            // uses, replacing it before playing.
            AudioManager.Instance.TestSysSeSetUp(data.uigissndclickfileName, (int)SoundManager.SystemSECategory.button_cursor);

            //再生
            AudioManager.Instance.PlaySysSE((int)SoundManager.SystemSECategory.button_cursor);
        }

        /// <summary>
        /// クリック時に鳴らす音
        /// </summary>
        /// <param name="buttonUigisStr">クリック時に変更するUIGIS名</param>
        /// <param name="galleryNum">ギャラリーの指定</param>
        /// <param name="num">ボタンの指定</param>
        private void ButtonClick(string buttonUigisStr, int galleryNum, int num)
        {
            //選択中の場合は鳴らさない
            if (galleryController[galleryNum].characterTab.ToggleButtonList[num].ToggleComponent.isOn)
            { return; }

            //↓↓↓DB参照必要↓↓↓
            string uigis = buttonUigisStr;

            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;

            UiDataSourse data = dataBaseHolder.GetUigis(uigis);

            // Works the same as the mode-tab version, for a character button of the given gallery.
            AudioManager.Instance.TestSysSeSetUp(data.uigissndclickfileName, (int)SoundManager.SystemSECategory.button_cursor);

            //再生
            AudioManager.Instance.PlaySysSE((int)SoundManager.SystemSECategory.button_cursor);
        }

        #endregion member クリック時の音再生

        #region member 背景の変更

        /// <summary>
        /// 背景の変更
        /// </summary>
        private void SetBackGround(GalleryMode type)
        {
            // For a known mode, exactly one of the three backgrounds stays active; any other value
            // leaves all three as they were.
            switch (type)
            {
                case GalleryMode.Visual:
                    cgBackground.gameObject.SetActive(true);
                    sceneBackground.gameObject.SetActive(false);
                    musicBackground.gameObject.SetActive(false);
                    break;

                case GalleryMode.Event:
                    cgBackground.gameObject.SetActive(false);
                    sceneBackground.gameObject.SetActive(true);
                    musicBackground.gameObject.SetActive(false);
                    break;

                case GalleryMode.Music:
                    cgBackground.gameObject.SetActive(false);
                    sceneBackground.gameObject.SetActive(false);
                    musicBackground.gameObject.SetActive(true);
                    break;

                default:
                    break;
            }
        }

        #endregion member 背景の変更

        #region member キャラタブのバリュー変更時メソッド

        /// <summary>
        /// キャラタブのバリュー変更時メソッド
        /// </summary>
        /// <param name="value">オンかオフか</param>
        private void CharacterTab_ValueChange(bool value)
        {
            // Only a turn-on goes on.
            if (!value)
                return;

            var isSceneEventPanelNumber = StatusManager.isSceneEventPanelNumber;

            //シーンよりアクセスされている場合、該当箇所からの移動を許可する
            if ((galleryMode == GalleryMode.Event) && (isSceneEventPanelNumber != -1))
            {
                // While a scene jump is pending, the chosen index only becomes CurrentPage; no
                // thumbnail, portrait or view is swapped.
                galleryController[(int)galleryMode].CurrentPage = isSceneEventPanelNumber;
                return;
            }

            //いま押したやつを取得
            int newtabNum = galleryController[(int)galleryMode].characterTab.GetActiveToggleIndex();

            //現在の画像と表示画像が同じならしない
            if (newtabNum == galleryController[(int)galleryMode].CurrentPage)
            { return; }

            // Thumbnails use 1-based character numbers: tab index 2 reloads the thumbnails of
            // character 3 and passes 3 to the gallery.
            LoadSprites loadSprites = new LoadSprites();

            //キャラを変えたのでサムネイルの差し替えを行う
            loadSprites.RemoveCGThumbnail();
            loadSprites.CGThumbnail(newtabNum + 1);

            //プレビューに表示する
            galleryController[(int)galleryMode]
                .ChangeThumbnailSprite(newtabNum + 1);

            //変更前の番号を保持しておく
            int changingIndex = galleryController[(int)galleryMode].CurrentPage;

            //読み込んでいく番号を保持する
            //current.pageがちがうので保持しておく
            galleryController[(int)galleryMode].CurrentPage = newtabNum;

            // CurrentPage was updated before this call and before SelectCharacter_Change, which
            // builds its portrait keys from CurrentPage; the old index now lives only in
            // changingIndex.
            CharacterTab_Animation(galleryController[(int)galleryMode], changingIndex);

            //選択中キャラクターを解放する
            SelectCharacter_Change(galleryMode, changingIndex);

            //変更前のGalleryViewをオフに
            galleryController[(int)galleryMode].GalleryViewList[changingIndex].gameObject.SetActive(false);

            //変更後のGalleryViewをオン
            galleryController[(int)galleryMode].GalleryViewList[newtabNum].gameObject.SetActive(true);
        }

        /// <summary>
        /// Its body is empty, so calling it has no effect.
        /// </summary>
        protected void CharacterTab_Animation(GalleryBase obj, int oldPage)
        {
        }

        #endregion member キャラタブのバリュー変更時メソッド

        #region member ギャラリータブのバリュー変更時メソッド

        /// <summary>
        /// ギャラリータブのバリュー変更時メソッド
        /// </summary>
        /// <param name="value">オンかオフか</param>
        private void PageTab_ValueChange(bool value)
        {
            if (!value)
                return;

            //適切な値ならば変更を許可する
            int newtabNum = galleryModeTab.GetActiveToggleIndex();

            //一緒ならならない
            if (newtabNum == (int)galleryMode)
            {
                return;
            }

            // An index of -1 from GetActiveToggleIndex is ignored.
            if (newtabNum == -1)
            {
                return;
            }

            //変更前の画面を最後尾に
            galleryController[(int)galleryMode].SetActive(false);
            // The hidden gallery goes to sibling index 0 and the new one to HierarchyLastIndex, so
            // the shown gallery is drawn over the rest.
            galleryController[(int)galleryMode].transform.SetSiblingIndex(0);

            //ifだとglitch起こしたりするのでやめる

            switch (newtabNum)
            {
                // Leaving Music for Visual or Event marks that tab, so the code below restores its
                // portrait with ChangeScene_SetCharacter.
                case 0:
                    galleryMode = GalleryMode.Visual;
                    cgSystem.gameObject.SetActive(true);
                    if (musicFlag)
                    {
                        visualFlag = true;
                    }
                    break;

                case 1:
                    galleryMode = GalleryMode.Event;
                    cgSystem.gameObject.SetActive(true);
                    if (musicFlag)
                    {
                        eventFlag = true;
                    }
                    break;

                // Entering Music hides the portrait panel and sets musicFlag. Because visualFlag
                // and eventFlag are clear at that point, nothing below updates the portrait.
                case 2:
                    galleryMode = GalleryMode.Music;
                    cgSystem.gameObject.SetActive(false);
                    musicFlag = true;
                    break;
            }

            //描画
            galleryController[newtabNum].SetActive(true);
            galleryController[newtabNum].transform.SetSiblingIndex(HierarchyLastIndex);

            //Rateの設定
            achievementRate.text = Calculation_AchievementRate(
                        galleryController[newtabNum].GetReleaseCount(),
                        galleryController[newtabNum].GetTotalCount()).ToString();

            //背景の変更
            SetBackGround(galleryMode);

            // Trace: Visual to Music sets musicFlag, and neither branch runs. Music to Event sets
            // eventFlag, so ChangeScene_SetCharacter restores Event's remembered portrait and
            // clears all three flags. A later Event to Visual then takes this first branch and
            // redraws from Visual's CurrentPage without sliding.
            if (!musicFlag)
            {
                SelectCharacter_Change(galleryMode, galleryController[newtabNum].CurrentPage, false);
            }
            else if (visualFlag || eventFlag)
            {
                ChangeScene_SetCharacter(galleryMode, galleryController[newtabNum].CurrentPage);
            }
        }

        /// <summary>
        /// Shows the portrait remembered for mode at once: the sub image is hidden and
        /// characterImage fades to full alpha at x 0. flag goes back to false, so characterImage is
        /// the front image again, and all three mode flags are cleared. With no entry for mode in
        /// sceneCharaImage yet, SelectCharacter_Change shows its page's portrait instead.
        /// </summary>
        private void ChangeScene_SetCharacter(GalleryMode mode, int oldPage)
        {
            //ifだとglitch起こしたりするのでやめる
            characterImageSub.gameObject.SetActive(false);
            // The flags are cleared before the dictionary check, so the fallback path also leaves
            // them cleared.
            musicFlag = false;
            visualFlag = eventFlag = false;
            // Nothing remembered for mode yet (not shown since the screen opened): its page's portrait.
            if (!sceneCharaImage.ContainsKey(mode))
            {
                SelectCharacter_Change(mode, oldPage, false);
                return;
            }
            // Stored UI keys resolve to sprite module names in the database, prefixed with the
            // folder name.
            characterNameImage.ChangeSprite(LastDirectryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(sceneCharaNameImage[mode]).uigismodulename);
            characterImage.ChangeSprite(LastDirectryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(sceneCharaImage[mode]).uigismodulename);
            //静止画が上にあるとき
            if (flag == true)
            {
                //差し替え用の画像を一番上へ
                characterImageSub.transform.SetSiblingIndex(2);
            }
            else
            {
                //差し替え用の画像を一番上へ
                characterImage.transform.SetSiblingIndex(2);
            }

            flag = false;

            //透明度を下げる、上げるの指定
            DOTween.ToAlpha(() => characterImage.ImageComponent.color, color => characterImage.ImageComponent.color = color, 1, 0.5f);

            // キャラ画像を移動場所に指定
            Vector3 inPosition = new Vector3(0, characterImage.GetPosition().y);
            // The position is set at once while the alpha tween runs for 0.5 seconds, so nothing
            // slides.
            characterImage.SetPosition(inPosition);
        }

        /// <summary>
        /// Updates the name plate and cross-fades the portrait to the one for CurrentPage of mode's
        /// gallery, using whichever of the two images is not in front.
        /// </summary>
        private void SelectCharacter_Change(GalleryMode mode, int oldPage, bool isAnimation = true)
        {
            //ちょくちょくIFで処理を分岐しているのはオブジェクトをオフにすることでglitchを起こすため

            //字が上にあるとき
            //キャラ画像を左寄せする用に
            characterImageSub.gameObject.SetActive(true);
            //アドレスを取る用にキャラ番号を生成
            float characterNumber = galleryController[(int)mode].CurrentPage + 1;
            //指定したアドレスを取る
            string modeName = mode == GalleryMode.Event ? "event" : "visual";
            string nameImage = "gallery_tip_" + modeName + characterNumber;
            // Keys use the mode and the 1-based number, e.g. CurrentPage 2 on Visual gives
            // "gallery_tip2_visual3". A whole float prints without decimals.
            string image = "gallery_tip2_" + modeName + characterNumber;
            // The keys are remembered before the visibility check, so an entry that is not visible
            // is still what ChangeScene_SetCharacter shows for this mode later.
            sceneCharaNameImage[mode] = nameImage;
            sceneCharaImage[mode] = image;

            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse charaData = dataBaseHolder.GetUigis(image);
            // When the portrait entry is not visible, only the sub image is hidden; the name
            // plate, flag and characterImage stay as they were.
            if (!charaData.uigisvisible)
            {
                characterImageSub.gameObject.SetActive(false);
                return;
            }
            characterNameImage.ChangeSprite(LastDirectryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(nameImage).uigismodulename);

            //初期化用に宣言
            float outPos;
            float inPos;
            float outAlpha;
            float inAlpha;

            //切替を行う
            //静止画が上にあるとき
            if (flag == true)
            {
                // With the sub image in front, the new sprite goes to characterImage, which fades
                // to 1 and moves to x 0, while the sub image fades to 0 and moves to -70. From the
                // start flag is false, so the first change takes the other branch.
                characterImage.ChangeSprite(LastDirectryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(image).uigismodulename);

                outPos = 0;
                inPos = InitImageOutPosX;
                outAlpha = 1;
                inAlpha = 0;

                // flag flips so that the next change loads the other image. In both branches, the
                // image that fades out is the one moved to sibling index 2.
                flag = false;

                //差し替え用の画像を一番上へ
                characterImageSub.transform.SetSiblingIndex(2);
            }
            else
            {
                // The new sprite goes to the sub image, which fades to 1 and moves to x 0, while
                // characterImage fades to 0 and moves to -70.
                characterImageSub.ChangeSprite(LastDirectryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(image).uigismodulename);

                outPos = InitImageOutPosX;
                inPos = 0;
                outAlpha = 0;
                inAlpha = 1;

                flag = true;

                //差し替え用の画像を一番上へ
                characterImage.transform.SetSiblingIndex(2);
            }

            //切替アニメーションはキューに入っている可能性があるので
            //切替前に移動させてアニメーションする
            DOTween.ToAlpha(() => characterImage.ImageComponent.color, color => characterImage.ImageComponent.color = color, outAlpha, 0.5f);
            // Both alpha tweens run in every case; isAnimation only chooses between a 0.5-second
            // slide and snapping both images to x 0.
            DOTween.ToAlpha(() => characterImageSub.ImageComponent.color, color => characterImageSub.ImageComponent.color = color, inAlpha, 0.5f);

            if ((isAnimation))
            {
                characterImage.GetComponent<RectTransform>().DOLocalMoveX(outPos, 0.5f);
                characterImageSub.GetComponent<RectTransform>().DOLocalMoveX(inPos, 0.5f);
            }
            else
            {
                // Without animation, both images are placed at x 0 at once and keep their current
                // y.
                Vector3 inPosition = new Vector3(0, characterImage.GetPosition().y);
                Vector3 outPosition = new Vector3(0, characterImageSub.GetPosition().y);
                characterImage.SetPosition(inPosition);
                characterImageSub.SetPosition(outPosition);
            }
        }

        #endregion member ギャラリータブのバリュー変更時メソッド

        #region member 達成率の計算処理

        /// <summary>
        /// 達成率を計算する
        /// </summary>
        /// <param name="releaseCount">解除された枚数を取る</param>
        /// <param name="totalCount">総数を取る</param>
        /// <returns>計算後の数値</returns>
        private double Calculation_AchievementRate(int releaseCount, int totalCount)
        {
            // Release 7 of 20 gives 35. Math.Round rounds half to even by default, so 1 of 8
            // (12.5) gives 12 and 3 of 8 (37.5) gives 38. With totalCount 0 the double division
            // does not throw: 0 of 0 gives NaN, and any other count gives positive infinity.
            double achievement = 0;
            achievement = ((double)releaseCount / (double)totalCount) * 100;

            //少数点あまりの四捨五入
            achievement = Math.Round(achievement);

            return achievement;
        }

        #endregion member 達成率の計算処理
    }
}

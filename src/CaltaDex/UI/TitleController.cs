/*
 * Builds the title screen from UI database records and turns its buttons into scene changes.
 * Initialize gathers eleven images by fixed child paths and all child buttons. Setup then
 * positions and shows the images and starts the title music, and SetEventButton attaches hover and
 * release handlers and styles the buttons. A release plays the record's click sound and branches
 * on the button's index, read as a ButtonType. The branches start a new game, continue from the
 * newest save file, or open the load, config, gallery or exit screens. ClearGameList resets the
 * game-state managers that a new game, or a continue with no usable save, begins from.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GuildMaster;
using CaltaDex.System;
using CaltaDex.AdvSystem;

namespace CaltaDex.UI {
	/// <summary>
	/// タイトルコントローラー
	/// </summary>
    public class TitleController : UIBaseObjectController
    {
        /// <summary>
        /// 画像情報
        /// </summary>
        private List<ImageController> titleImage;
        /// <summary>
        /// Filled from child order in Initialize; index i is treated as ButtonType i, so the
        /// hierarchy must list the buttons in the enum's order.
        /// </summary>
        private ButtonController[] titleButton;

        /// <summary>
        /// Prefix for every image and button module name read from the database, e.g. a module
        /// "bg01" becomes "title/bg01".
        /// </summary>
        private const string LastDirectryName = "title/";

        /// <summary>
        /// Values double as indexes into titleButton and into the key array in SetEventButton, so
        /// their order must match both.
        /// </summary>
        private enum ButtonType
        {
            /// <summary>
            /// GameStart is the continue button: its key is title_btn_restart and its handler calls
            /// LoadContinue.
            /// </summary>
            NewGame,
            GameStart,
            Load,
            Extra,
            Config,
            Exit,
            Visual,
            Event,
            Music,
            /// <summary>
            /// Equals nine, the number of real button types.
            /// </summary>
            MaxButtonType,
        }

        /// <summary>
        /// Values index titleImage, which Initialize fills in this same order.
        /// </summary>
        private enum ImageType
        {
            BackGround,
            Logo,
            Ruler,
            title_main_image3,
            title_main_image4,
            title_main_image5,
            title_main_image6,
            title_main_image7,
            title_main_image8,
            title_main_image9,
            title_main_image10,
            /// <summary>
            /// Equals eleven, the number of images.
            /// </summary>
            MaxImageType,
        }

        /// <summary>
        /// Clears the image list, destroys the game object and asks Unity to unload assets that
        /// nothing references any more.
        /// </summary>
        protected override void OnDestroy()
        {
            titleImage.Clear();
            titleImage = null;
            titleButton = null;
            Destroy (gameObject);
            Resources.UnloadUnusedAssets ();
        }

        /// <summary>
        /// When the event panel number is not -1, the event tab of the gallery scene is added over
        /// the title after the title flag is cleared.
        /// </summary>
        public void UpdateScene()
        {
            if(StatusManager.isSceneEventPanelNumber != -1)
            {
                StatusManager.isSceneFromTitle = false;
                SingletonMonoBehaviour<SceneManager>.Instance.SceneType = SceneManager.TabType.Event;
                SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new CGSceneMusicGallerySceneController(), false, false);
            }

            // The title track is set up and started again only while the audio manager's change
            // flag is off.
            if(!SingletonMonoBehaviour<AudioManager>.Instance.ChangeTitleBGMFlag)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.TitleSetUp();
                SingletonMonoBehaviour<AudioManager>.Instance.PlayLoopBGM();
            }
        }

		/// <summary>
		/// 初期化
		/// </summary>
        public void Initialize()
        {
            // The main camera is switched on before the title images are built.
            GameManager.Instance.AdvSystemCore.mainCamera.gameObject.SetActive(true);

            // Images are added in ImageType order; a missing child makes Find return null and the
            // chained call throw.
            titleImage = new List<ImageController>();
            titleImage.Add(transform.Find("ImageObject/BackGround").GetComponent <ImageController>());
            titleImage.Add(transform.Find("ImageObject/Logo").GetComponent <ImageController>());
            titleImage.Add(transform.Find("ImageObject/Ruler").GetComponent <ImageController>());
            titleImage.Add(transform.Find("ImageObject/title_main_image3").GetComponent <ImageController>());
            titleImage.Add(transform.Find("ImageObject/title_main_image4").GetComponent <ImageController>());
            titleImage.Add(transform.Find("ImageObject/title_main_image5").GetComponent <ImageController>());
            titleImage.Add(transform.Find("ImageObject/title_main_image6").GetComponent <ImageController>());
            titleImage.Add(transform.Find("ImageObject/title_main_image7").GetComponent <ImageController>());
            titleImage.Add(transform.Find("ImageObject/title_main_image8").GetComponent <ImageController>());
            titleImage.Add(transform.Find("ImageObject/title_main_image9").GetComponent <ImageController>());
            titleImage.Add(transform.Find("ImageObject/title_main_image10").GetComponent <ImageController>());

            // Buttons are gathered only on the first call, while images are rebuilt on every call,
            // so a repeat call keeps the old button array.
            if( titleButton == null)
            {
                titleButton = base.gameObject.GetComponentsInChildren<ButtonController>();
            }

            // Setup must follow the list fill above because it indexes titleImage by ImageType;
            // SetEventButton needs titleButton to be set.
            Setup();
            SetEventButton();
        }

        public void Setup()
        {
            // Each slot takes its module, position and visibility from one record, and a record
            // marked not visible deactivates that image's object.
            var database = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            titleImage[(int)ImageType.BackGround].SetupComponent(LastDirectryName + database.GetUigis("title_main_bg").uigismodulename);
            titleImage[(int)ImageType.BackGround].SetPosition(database.GetUigis("title_main_bg").uigisdispX,
                database.GetUigis("title_main_bg").uigisdispY);
            titleImage[(int)ImageType.BackGround].gameObject.SetActive(database.GetUigis("title_main_bg").uigisvisible);

            // Apart from the background, the number in each key equals the slot's ImageType index,
            // e.g. Ruler is index 2 and reads title_main_image2.
            titleImage[(int)ImageType.Logo].SetupComponent(LastDirectryName + database.GetUigis("title_main_image1").uigismodulename);
            titleImage[(int)ImageType.Logo].SetPosition(database.GetUigis("title_main_image1").uigisdispX,
                database.GetUigis("title_main_image1").uigisdispY);
            titleImage[(int)ImageType.Logo].gameObject.SetActive(database.GetUigis("title_main_image1").uigisvisible);

            titleImage[(int)ImageType.Ruler].SetupComponent(LastDirectryName + database.GetUigis("title_main_image2").uigismodulename);
            titleImage[(int)ImageType.Ruler].SetPosition(database.GetUigis("title_main_image2").uigisdispX,
                database.GetUigis("title_main_image2").uigisdispY);
            titleImage[(int)ImageType.Ruler].gameObject.SetActive(database.GetUigis("title_main_image2").uigisvisible);

            titleImage[(int)ImageType.title_main_image3].SetupComponent(LastDirectryName + database.GetUigis("title_main_image3").uigismodulename);
            titleImage[(int)ImageType.title_main_image3].SetPosition(database.GetUigis("title_main_image3").uigisdispX,
                database.GetUigis("title_main_image3").uigisdispY);
            titleImage[(int)ImageType.title_main_image3].gameObject.SetActive(database.GetUigis("title_main_image3").uigisvisible);

            titleImage[(int)ImageType.title_main_image4].SetupComponent(LastDirectryName + database.GetUigis("title_main_image4").uigismodulename);
            titleImage[(int)ImageType.title_main_image4].SetPosition(database.GetUigis("title_main_image4").uigisdispX,
                database.GetUigis("title_main_image4").uigisdispY);
            titleImage[(int)ImageType.title_main_image4].gameObject.SetActive(database.GetUigis("title_main_image4").uigisvisible);

            titleImage[(int)ImageType.title_main_image5].SetupComponent(LastDirectryName + database.GetUigis("title_main_image5").uigismodulename);
            titleImage[(int)ImageType.title_main_image5].SetPosition(database.GetUigis("title_main_image5").uigisdispX,
                database.GetUigis("title_main_image5").uigisdispY);
            titleImage[(int)ImageType.title_main_image5].gameObject.SetActive(database.GetUigis("title_main_image5").uigisvisible);

            titleImage[(int)ImageType.title_main_image6].SetupComponent(LastDirectryName + database.GetUigis("title_main_image6").uigismodulename);
            titleImage[(int)ImageType.title_main_image6].SetPosition(database.GetUigis("title_main_image6").uigisdispX,
                database.GetUigis("title_main_image6").uigisdispY);
            titleImage[(int)ImageType.title_main_image6].gameObject.SetActive(database.GetUigis("title_main_image6").uigisvisible);

            titleImage[(int)ImageType.title_main_image7].SetupComponent(LastDirectryName + database.GetUigis("title_main_image7").uigismodulename);
            titleImage[(int)ImageType.title_main_image7].SetPosition(database.GetUigis("title_main_image7").uigisdispX,
                database.GetUigis("title_main_image7").uigisdispY);
            titleImage[(int)ImageType.title_main_image7].gameObject.SetActive(database.GetUigis("title_main_image7").uigisvisible);

            titleImage[(int)ImageType.title_main_image8].SetupComponent(LastDirectryName + database.GetUigis("title_main_image8").uigismodulename);
            titleImage[(int)ImageType.title_main_image8].SetPosition(database.GetUigis("title_main_image8").uigisdispX,
                database.GetUigis("title_main_image8").uigisdispY);
            titleImage[(int)ImageType.title_main_image8].gameObject.SetActive(database.GetUigis("title_main_image8").uigisvisible);

            titleImage[(int)ImageType.title_main_image9].SetupComponent(LastDirectryName + database.GetUigis("title_main_image9").uigismodulename);
            titleImage[(int)ImageType.title_main_image9].SetPosition(database.GetUigis("title_main_image9").uigisdispX,
                database.GetUigis("title_main_image9").uigisdispY);
            titleImage[(int)ImageType.title_main_image9].gameObject.SetActive(database.GetUigis("title_main_image9").uigisvisible);;

            titleImage[(int)ImageType.title_main_image10].SetupComponent(LastDirectryName + database.GetUigis("title_main_image10").uigismodulename);
            titleImage[(int)ImageType.title_main_image10].SetPosition(database.GetUigis("title_main_image10").uigisdispX,
                database.GetUigis("title_main_image10").uigisdispY);
            titleImage[(int)ImageType.title_main_image10].gameObject.SetActive(database.GetUigis("title_main_image10").uigisvisible);;

            // Music starts once the images are set. The flag below marks the title as the current
            // origin, and the Load, Config and gallery handlers clear it before adding their
            // scenes.
            SetupTitleBgm();

            StatusManager.isSceneFromTitle = true;
        }

        public void SetEventButton()
        {
            // Keys are listed in ButtonType order; entry i names the record button i uses for its
            // styling and both of its sounds.
            string[] buttonUigisStr = new string[]
            {
                "title_btn_start",      //新規開始
                "title_btn_restart",    //続きから
                "title_btn_load",       //ロード
                "title_btn_extra",      //未使用
                "title_btn_config",     //コンフィグ
                "title_btn_exit",       //ゲーム終了
                "title_btn_visual",     //回想
                "title_btn_event",      //イベント再生
                "title_btn_music",      //音楽
            };

            // The loop runs over the buttons found, so more than nine would index past the key
            // array, and fewer would fail in the calls below that index every ButtonType.
            for (int i = 0; i < titleButton.Length; ++ i)
            {
                // The counter is copied into a loop-local so each lambda captures its own index
                // rather than the single shared counter.
                int num = i;

                // The index is cast to ButtonType, e.g. the second button (index 1) becomes
                // GameStart and uses key title_btn_restart.
                titleButton[num].onUp.AddListener(() => { ButtonClick((ButtonType)(num), buttonUigisStr[num]); });
                titleButton[num].onEnter.AddListener(() => { ButtonSelect(buttonUigisStr[num]); });
            }

            var database = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            SetupButtonImage(titleButton[(int)ButtonType.NewGame], database.GetUigis(buttonUigisStr[(int)ButtonType.NewGame]));
            SetupButtonImage(titleButton[(int)ButtonType.GameStart], database.GetUigis(buttonUigisStr[(int)ButtonType.GameStart]));
            SetupButtonImage(titleButton[(int)ButtonType.Load], database.GetUigis(buttonUigisStr[(int)ButtonType.Load]));
            SetupButtonImage(titleButton[(int)ButtonType.Extra], database.GetUigis(buttonUigisStr[(int)ButtonType.Extra]));
            SetupButtonImage(titleButton[(int)ButtonType.Config], database.GetUigis(buttonUigisStr[(int)ButtonType.Config]));
            SetupButtonImage(titleButton[(int)ButtonType.Exit], database.GetUigis(buttonUigisStr[(int)ButtonType.Exit]));
            SetupButtonImage(titleButton[(int)ButtonType.Visual], database.GetUigis(buttonUigisStr[(int)ButtonType.Visual]));
            SetupButtonImage(titleButton[(int)ButtonType.Event], database.GetUigis(buttonUigisStr[(int)ButtonType.Event]));
            SetupButtonImage(titleButton[(int)ButtonType.Music], database.GetUigis(buttonUigisStr[(int)ButtonType.Music]));

            Debug.Log(titleButton[(int)ButtonType.GameStart].name);
        }

        /// <summary>
        /// Plays the hovered button's cursor sound through system sound slot 0, the same slot
        /// PlaySe uses for clicks.
        /// </summary>
        private void ButtonSelect(string buttonUigisStr = "")
        {
            string dataStr = buttonUigisStr;
            var dataComp = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse database = dataComp.GetUigis(dataStr);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(database.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Forwards straight to SceneJumpCorotine, which is an ordinary synchronous method.
        /// </summary>
        private void ButtonClick(ButtonType type, string buttonUigisStr = "")
        {
            SceneJumpCorotine(type, buttonUigisStr);
        }

        /// <summary>
        /// Resets game state for a fresh start. Lists are cleared first, with the start-time hire
        /// data and guild event set right after the character, item and guild lists. The remaining
        /// lists are then cleared, all variables are cleared before the guild values, shop list and
        /// side quests are set, and the skill table is reloaded last.
        /// </summary>
        public void ClearGameList()
        {
            //リストデータの初期化
            CharaStatusManager.Instance.ClearList();
            ItemListManager.Instance.ClearList();
            GuildStatusManager.Instance.ClearList();

            // Hire data is set only after the character list has been cleared, so it goes into an
            // empty list.
            CharaStatusManager.Instance.SetHireCharaData();      // スタート時一時予約移項データセット
            CharaStatusManager.Instance.SetHireChara();          // スタート時一時予約移項

            GuildStatusManager.Instance.SetGuildEventChara();    // スタート時ギルドイベント設定

            PartySettingManager.Instance.ClearList();
            QuestManager.Instance.ClearList();
            DungeonManager.Instance.ClearList();
            BattleSettingManager.Instance.ClearList();
            SkillListManager.Instance.ClearList();

            //変数の初期化
            GlobalManager.Instance.ClearAllVariable();
            GuildStatusManager.Instance.SetVariableValue();
            GuildStatusManager.Instance.ChangeVariableValue();
            ItemListManager.Instance.SetAddShopList();
            QuestManager.Instance.SetSideQuestSet();

            SkillListManager.Instance.Initialize();             //スキルテーブルの再読み込み
        }

        /// <summary>
        /// Looks up the pressed button's record and plays its click sound before branching on the
        /// button type, so the sound plays for every button.
        /// </summary>
        private void SceneJumpCorotine(ButtonType type, string buttonUigisStr)
        {
            string dataStr = buttonUigisStr;
            var dataComp = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse database = dataComp.GetUigis(dataStr);
            PlaySe(database);
            switch (type)
            {
                case ButtonType.GameStart:
                    // Title looping is switched off and slot 0 stopped before LoadContinue reads a
                    // save.
                    SingletonMonoBehaviour<AudioManager>.Instance.LoopFlag = false;
                    SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(0);
                    StatusManager.messageContinuation = StatusManager.MessageTextMode.Normal;
                    LoadContinue();
                    break;

                case ButtonType.NewGame:
                    SingletonMonoBehaviour<AudioManager>.Instance.LoopFlag = false;
                    SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(0);
                    // NewGame marks the title as origin, resets all game state, loads start.snr
                    // and fades to the adventure scene; LoadContinue repeats the reset, load and
                    // scene change when no save number can be parsed.
                    StatusManager.isSceneFromTitle = true;
                    StatusManager.messageContinuation = StatusManager.MessageTextMode.Normal;
                    ClearGameList();
                    GameManager.Instance.AdvSystemCore.LoadScenarioFile("start.snr", string.Empty, string.Empty, -1, false);
                    SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);

                    break;

                case ButtonType.Load:
					// ロードパネルを開く
					StatusManager.isSceneFromTitle = false;
					// Overlay screens clear the title flag, set the tab where the scene has tabs,
					// and add their scene over the title.
					SingletonMonoBehaviour<SceneManager>.Instance.SceneType = SceneManager.TabType.Load;
					SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new SaveLoadSceneController(), true, false);

                    break;

                case ButtonType.Extra:
                    break;

                case ButtonType.Config:
                    // コンフィグを開く
                    StatusManager.isSceneFromTitle = false;
					SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new ConfigSceneController(), true, false);
                    break;

                case ButtonType.Exit:
                    GameManager.Instance.SystemCore.Check_Exit();
                    break;

				case ButtonType.Visual:
					// 回想ビューアを開く
					StatusManager.isSceneFromTitle = false;
					// One gallery controller serves three tabs, chosen by the SceneType set just
					// before; Visual also resets the gallery state to Main.
					StatusManager.cgGalleryState = StatusManager.CGGalleryState.Main;
                    SingletonMonoBehaviour<SceneManager>.Instance.SceneType = SceneManager.TabType.Visual;
					SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new CGSceneMusicGallerySceneController(), true, false);
					break;

				case ButtonType.Event:
					// イベントビューアを開く
					StatusManager.isSceneFromTitle = false;
                    SingletonMonoBehaviour<SceneManager>.Instance.SceneType = SceneManager.TabType.Event;
					SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new CGSceneMusicGallerySceneController(), true, false);
					break;

				case ButtonType.Music:
					// ミュージックビューアを開く
					StatusManager.isSceneFromTitle = false;
                    SingletonMonoBehaviour<SceneManager>.Instance.SceneType = SceneManager.TabType.Music;
					SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new CGSceneMusicGallerySceneController(), true, false);
					break;

            }
        }

        /// <summary>
        /// Finds the save file with the newest write time among top-level .dat files whose names
        /// start with "Save", reads its number from the name and restores game state from it. When
        /// no such file exists the number cannot be parsed, and a new game starts instead.
        /// </summary>
        private void LoadContinue()
        {
            //変数の初期化
            FilePanelController.FilePanelType dataType       = FilePanelController.FilePanelType.NormalSave;
            // Only NormalSave is ever assigned to these, so SetSaveType below always yields the
            // root "Save".
            FilePanelController.FilePanelType lastSaveType   = FilePanelController.FilePanelType.NormalSave;

            // Only the top level of the save folder is searched; an empty folder leaves
            // lastFileName empty.
            string[] files = global::System.IO.Directory.GetFiles(SaveUtility.SaveDataPath, "*.dat", global::System.IO.SearchOption.TopDirectoryOnly);
            int id = 0;
            string lastFileName = string.Empty;
            string seps = "/";
            string seps2 = "\\";
            global::System.DateTime lastDateTime = global::System.DateTime.MinValue;
            foreach (string file in files)
            {
                // The name is taken after the last '/' or '\'.
                string[] files2 = file.Split((seps + seps2).ToCharArray());
                string fileName = files2[files2.Length - 1];
                // The prefix check is case-sensitive, so only names that begin exactly with Save
                // are considered.
                if( !fileName.StartsWith("Save"))
                {
                    continue;
                }

                global::System.IO.FileInfo fileInfo = new global::System.IO.FileInfo(file);
                // The strict comparison keeps the first file found when two share the same write
                // time.
                if (fileInfo.LastWriteTime > lastDateTime)
                {
                    lastDateTime = fileInfo.LastWriteTime;
                    lastFileName = file;
                }
            }

            // The path is split on "/" and then on "\" in two steps. For example
            // ".../x\Save012.dat" gives "Save012", and the three characters after "Save" give
            // "012", which parses as 12. A name with fewer than three characters after Save makes
            // Substring throw.
            files = lastFileName.Split(seps.ToCharArray());
            string idStr = files[files.Length - 1].Replace(".dat", string.Empty);
            string[] idStrs = idStr.Split(seps2.ToCharArray());
            if (idStrs[idStrs.Length-1].StartsWith ("Save"))
            {
                idStr = idStrs[idStrs.Length-1].Substring("Save".Length, 3);
                lastSaveType = dataType;
            }


            string fileRoot = string.Empty;
            SetSaveType(lastSaveType.ToString(), out fileRoot);

            // An empty lastFileName becomes "" at each split, fails the Save prefix test and fails
            // to parse, which leads to the new-game branch below.
            if (int.TryParse(idStr, out id))
            {
                // セーブデータの読み込み
                PackSaveData packData = null;
                // The path is rebuilt from the root and the parsed number, e.g. "Save" and "12",
                // so leading zeros from the file name are gone at this point; SaveUtility decides
                // the final name format.
                string filePath = SaveUtility.RenameSaveFileName(fileRoot, id.ToString());
                DataEncrypt dataEncrypt = new DataEncrypt();
                // When reading or decryption fails, nothing is restored and no scene is set, so
                // the title stays on screen.
                if (dataEncrypt.ReadAndDecript(filePath, out packData))
                {
                    // セーブデータから変数にデータ格納
                    int selectDungeonFloorId = DungeonManager.Instance.s_unitPosition.dungeonFloorId;
                    // Every manager's lists and the global variables are replaced from the save
                    // before the scene type is checked, and the guild variable list is rebuilt
                    // only after the variables are restored.
                    GuildStatusManager.Instance.ResetSaveList(packData.saveListManager.guildStatusSaveList);
                    ItemListManager.Instance.ResetSaveList(packData.saveListManager.itemListSaveList);
                    CharaStatusManager.Instance.ResetSaveList(packData.saveListManager.charaStatusSaveList);
                    PartySettingManager.Instance.ResetSaveList(packData.saveListManager.partySettingSaveList);
                    QuestManager.Instance.ResetSaveList(packData.saveListManager.questSaveList);
                    DungeonManager.Instance.ResetSaveList(packData.saveListManager.dungeonSaveList);
                    BattleSettingManager.Instance.ResetSaveFlag(packData.saveListManager.battleSettingSaveList);
                    GlobalManager.Instance.ResetAllVariable(packData.saveVariableData.saveIngames, packData.saveVariableData.savePermans, packData.saveVariableData.saveLocalVariable);
                    GuildStatusManager.Instance.ResetVariableDataList();

                    // A story save resets the adventure command list, flags a load, switches to
                    // the adventure scene and then loads the scenario by root and number; any
                    // other save marks the game display on.
                    if (packData.saveListManager.loadSceneType == BattleSceneManager.BATTLE_SCENE_TYPE.STORY)
                    {
                        // ロード前データの破棄
                        GameManager.Instance.AdvSystemCore.ResetCommndClassList(packData);

                        // シーンをセットする
                        StatusManager.isSceneFromLoad = true;
                        StatusManager.isShowMessageWindow = true;
                        SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
                        GameManager.Instance.AdvSystemCore.LoadScenarioFile(string.Empty, string.Empty, fileRoot, id, false);

                        StatusManager.isSceneFromTitle = false;
                        StatusManager.isSceneFromGame = false;
                        StatusManager.isGameDisplay = false;
                    }
                    else
                    {
                        StatusManager.isGameDisplay = true;

                        // A scene type of 1 resets the command list and destroys the graphics
                        // wrapper before switching to the guild scene.
                        if (packData.saveListManager.loadSceneType == 1)
                        {
                            // ロード前データの破棄
                            GameManager.Instance.AdvSystemCore.ResetCommndClassList(packData);

                            // シーンをセットする
                            GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
                            SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new GuildSceneController(), SceneManager.FadeType.Black);
                        }
                        else
                        if (packData.saveListManager.loadSceneType == BattleSceneManager.BATTLE_SCENE_TYPE.DUNGEON)
                        {
                            // ロード前データの破棄
                            GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ResetSaveData(packData);

                            // シーンをセットする
                            int selectDungeonId = packData.saveListManager.dungeonSaveList.s_unitPosition.dungeonFloorId;
                            int selectDungeonPos = packData.saveListManager.dungeonSaveList.s_unitPosition.dungeonPositionValue;
                            // A dungeon save takes the floor and position from the saved unit
                            // position and applies them in this order: select, reset data, select
                            // again, set status, flag the load, restore the position, set the map,
                            // then load DungeonSearch by name. A type matching neither branch
                            // restores data but changes no scene.
                            DungeonManager.Instance.Set_SelectDungeon(selectDungeonId);
                            DungeonManager.Instance.ResetDataList(false);
                            DungeonManager.Instance.SelectDungeon(selectDungeonId);
                            DungeonManager.Instance.SetStatusControl();
                            StatusManager.isSceneFromLoad = true;
                            DungeonManager.Instance.Set_SaveUnitPosition(selectDungeonId, selectDungeonPos);
                            SelectMap.Set(selectDungeonId);
                            SingletonMonoBehaviour<SceneManager>.Instance.LoadScene("DungeonSearch");
                        }
                    }
                }
            }
            else
            {
                // This repeats the NewGame steps of clearing state, loading start.snr and fading
                // to the adventure scene.
                ClearGameList();
                GameManager.Instance.AdvSystemCore.LoadScenarioFile("start.snr", string.Empty, string.Empty, -1, false);
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
            }

        }

        /// <summary>
        /// Maps a FilePanelType name to a file root; unknown names fall back to "Save", the same as
        /// NormalSave.
        /// </summary>
        private void SetSaveType(string saveType, out string type)
        {
            switch (saveType)
            { 
                case "NormalSave":
                    type = "Save";
                    break;
                case "QuickSave":
                    type = "QuickSave";
                    break;
                case "AutoSave":
                    type = "AutoSave";
                    break;
                default:
                    type = "Save";
                    break;
            }
        }

        /// <summary>
        /// Styles one title button from its record: module path under title/, position and
        /// visibility.
        /// </summary>
        public void SetupButtonImage(ButtonController bttonObj, UiDataSourse database)
        {
            bttonObj.SetupComponent(LastDirectryName + database.uigismodulename);
            bttonObj.SetPosition(database.uigisdispX, database.uigisdispY);
            bttonObj.SetActive (database.uigisvisible);
        }

        /// <summary>
        /// Plays the record's click sound through system sound slot 0, the same slot the hover
        /// sound uses.
        /// </summary>
        public void PlaySe(UiDataSourse database)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(database.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// With the change flag on, the current music resumes if paused, otherwise starts if not
        /// already playing, and looping is switched on. With the flag off, the title track is set
        /// up and played from the start.
        /// </summary>
        public void SetupTitleBgm()
        {
            if(SingletonMonoBehaviour<AudioManager>.Instance.ChangeTitleBGMFlag)
            {
                if (SingletonMonoBehaviour<AudioManager>.Instance.PauseFlagBGM)
                {
                    SingletonMonoBehaviour<AudioManager>.Instance.UnPauseBGM();
                }
                else if (!SingletonMonoBehaviour<AudioManager>.Instance.PlayFlag)
                {
                    SingletonMonoBehaviour<AudioManager>.Instance.PlayLoopBGM();
                }
                SingletonMonoBehaviour<AudioManager>.Instance.LoopFlag = true;
            }
            else
            {
                SingletonMonoBehaviour<AudioManager>.Instance.TitleSetUp();
                SingletonMonoBehaviour<AudioManager>.Instance.PlayLoopBGM();
            }
        }
    }
}

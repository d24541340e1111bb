using System.Collections;
using CaltaDex.AdvSystem;
using CaltaDex.System;
using CaltaDex.UI;
using GuildMaster;
using UnityEngine;

namespace CaltaDex
{
    /// <summary>
    /// The program's start, on the TestMain scene. The first time it makes the managers, loads
    /// the databases and shows the boot screen; it stays across engine scene loads. When TestMain
    /// is loaded again (after a battle, a dungeon event, leaving the dungeon, going to the title
    /// from the dungeon, loading a save) it shows the screen the flags set before the load ask for.
    /// </summary>
    public class GameManager : SingletonMonoBehaviour<GameManager>
    {
        private static GameManager current;

        public AdvSystemCore AdvSystemCore { get; private set; }

        public CanvasManager CanvasManager { get; private set; }

        public DialogManager DialogManager { get; private set; }

        public SoundResourceManager SoundResourceManager { get; private set; }

        public SystemCore SystemCore { get; private set; }

        public WrapperManager WrapperManager { get; private set; }

        protected override void Awake()
        {
            if (current != null && current != this)
            {
                // TestMain loaded again: the first GameManager carries on.
                current.StartCoroutine(current.ContinueAfterLoad());
                Destroy(this);
                return;
            }
            current = this;
            base.Awake();
            DontDestroyOnLoad(gameObject);
        }

        private void Start()
        {
            if (current != this)
            {
                return;
            }
            SetupManagers();
            SceneManager.Instance.SetScene(new BootSceneController(), SceneManager.FadeType.None);
        }

        /// <summary>
        /// Debug keys, on the TestMain scene (its DebugMenu object): F2 shows the scene-jump menu
        /// again (DebugSceneLoad hides itself once wired), F3 opens the debug screen.
        /// </summary>
        private void Update()
        {
            GameObject debugMenu;
            if (current != this || !(Input.GetKeyDown(KeyCode.F2) || Input.GetKeyDown(KeyCode.F3))
                || (debugMenu = GameObject.Find("DebugMenu")) == null)
            {
                return;
            }
            if (Input.GetKeyDown(KeyCode.F2))
            {
                debugMenu.transform.Find("DebugSceneLoad").gameObject.SetActive(true);
            }
            else
            {
                SceneManager.Instance.AddScene(new DebugScreenSceneController(), false, false);
            }
        }

        private void SetupManagers()
        {
            if (FindObjectOfType<SceneManager>() == null)
            {
                new GameObject("SceneManager").AddComponent<SceneManager>();
            }
            if (FindObjectOfType<GlobalManager>() == null)
            {
                GameObject globalManager = new GameObject("GlobalManager");
                globalManager.AddComponent<GlobalManager>();
                DontDestroyOnLoad(globalManager);
            }

            CanvasManager = new CanvasManager();
            SystemCore = new SystemCore();
            SoundResourceManager = new SoundResourceManager();
            DialogManager = new DialogManager();

            // Databases: the CaltaDex tables (uigis, sound, BGM, messages) and the game's tables.
            AdvSystemCore = new AdvSystemCore();
            AdvSystemCore.DatabaseHolder.Setup();
            DataBaseHolder_GuildMaster.Instance.Setup();
            // The guild's state is made once here: its first making reads the hire data (the
            // shopkeeper's image group), which a new game's ClearGameList empties first.
            CharaStatusManager.Instance.SetHireCharaData();
            GuildStatusManager guildStatus = GuildStatusManager.Instance;
            // The master lists (variables, quests, side quests, skills) as a new game's
            // ClearGameList fills them: a load from the title keeps them and finds them here.
            guildStatus.SetVariableValue();
            SkillListManager.Instance.Initialize();

            // The user data (settings, slot locks, read lines): read, or written with the
            // defaults on a first start, which makes the save folder.
            UserSaveData.Load();

            if (FindObjectOfType<AudioManager>() == null)
            {
                new GameObject("AudioManager").AddComponent<AudioManager>();
            }
            AudioManager.Instance.Init();

            WrapperManager = new WrapperManager();
        }

        /// <summary>Runs one frame after TestMain is loaded again, when its objects are there.</summary>
        private IEnumerator ContinueAfterLoad()
        {
            yield return null;
            StatusManager.isFirstStart = false;
            // The camera of the old TestMain went with it.
            AdvSystemCore.mainCamera = Camera.main;
            LoadSceneParam param = LoadSceneParam.Instance;

            if (param.isDungeonGotoTitle)
            {
                param.isDungeonGotoTitle = false;
                SceneManager.Instance.SetScene(new TitleSceneController(), SceneManager.FadeType.None);
            }
            else if (param.isBattleAfter)
            {
                // Battle over (BattleEnd set the flag before the load): a win shows the battle
                // report; a loss carries the party back to the guild as leaving the dungeon does,
                // and the judge routes to the bad end (battleResultFlag stays 1 for it).
                param.isBattleAfter = false;
                if (param.battleResultFlag == (int)BattleResultFlag.Lose)
                {
                    BattleSettingManager.Instance.s_edgarSkill = null;
                    DungeonManager.Instance.ResetDataList();
                    SceneManager.Instance.SetScene(new JudgeSceneController(), SceneManager.FadeType.None);
                }
                else
                {
                    SceneManager.Instance.SetScene(new BattleReportSceneController(), SceneManager.FadeType.None);
                }
            }
            else if (StatusManager.isSceneFromLoad && param.loadFilePanelType != string.Empty)
            {
                // A save made in the story, loaded while in the dungeon.
                string panelType = param.loadFilePanelType;
                int panelId = param.loadFilePanelId;
                param.loadFilePanelType = string.Empty;
                param.loadFilePanelId = -1;
                StatusManager.isShowMessageWindow = true;
                SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.None);
                AdvSystemCore.LoadScenarioFile(string.Empty, string.Empty, panelType, panelId, false);
            }
            else if (DungeonManager.Instance.t_nowActiveEvent != null
                && !string.IsNullOrEmpty(DungeonManager.Instance.t_nowActiveEvent.scriptName))
            {
                // A dungeon event: its script runs in the story screen (the table names the file
                // without ".snr", as the guild events do) and ends with \RETURNTODUNGEON. Taken
                // once, so the next load of TestMain does not play it again.
                string scriptName = DungeonManager.Instance.t_nowActiveEvent.scriptName;
                string scriptLabel = DungeonManager.Instance.t_nowActiveEvent.scriptLabel;
                DungeonManager.Instance.Set_NowActiveEvent(string.Empty, string.Empty);
                SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.None);
                AdvSystemCore.LoadScenarioFile(scriptName + ".snr", scriptLabel);
            }
            else if (StatusManager.isSceneFromLoad)
            {
                // A guild save loaded while in the dungeon: the guild.
                StatusManager.isSceneFromLoad = false;
                SceneManager.Instance.SetScene(new GuildSceneController(), SceneManager.FadeType.None);
            }
            else
            {
                // Left the dungeon (exit, stairs up, no steps left): the week ends as
                // \RETURNTODUNGEON(1) ends it.
                GameOrderAnalysis.Instance.ReturnGuild();
            }
        }
    }
}

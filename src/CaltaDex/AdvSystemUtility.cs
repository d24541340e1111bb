using System.Collections;
using CaltaDex.AdvSystem;
using CaltaDex.System;
using CaltaDex.UI;
using GuildMaster;
using UnityEngine;

namespace CaltaDex
{
    /// <summary>The actions of the story screen's popup menu.</summary>
    public class AdvSystemUtility
    {
        private static AdvSystemUtility instance;

        public static AdvSystemUtility GetInstance()
        {
            if (instance == null)
            {
                instance = new AdvSystemUtility();
            }
            return instance;
        }

        /// <summary>
        /// Opens the pop-up menu over the story screen (a right click on the story screen or the
        /// menu button of the message window).
        /// </summary>
        public void MenuButton_Click()
        {
            if (StatusManager.isShowPopupmenu || StatusManager.isShowDialog || SceneManager.Instance.IsFading)
            {
                return;
            }
            SceneManager.Instance.AddScene(new PopupMenuSceneController(), false, false);
        }

        /// <summary>Opens the backlog of the lines read so far (the log button of the message window).</summary>
        public void BacklogButton_Click()
        {
            if (StatusManager.isShowPopupmenu || StatusManager.isShowDialog || StatusManager.isShowBacklog
                || SceneManager.Instance.IsFading)
            {
                return;
            }
            SceneManager.Instance.AddScene(new BacklogSceneController(), true, false);
        }

        public void SaveButton_Click()
        {
            // The screen as it is now (the menu hidden) is taken at the end of the frame: the
            // thumbnail of the slot saved to.
            ScreenshotCapture.Instance.Capture();
            SceneManager.Instance.SceneType = SceneManager.TabType.Save;
            SceneManager.Instance.AddScene(new SaveLoadSceneController(), true, false);
        }

        public void LoadButton_Click()
        {
            SceneManager.Instance.SceneType = SceneManager.TabType.Load;
            SceneManager.Instance.AddScene(new SaveLoadSceneController(), true, false);
        }

        /// <summary>
        /// Quick save: the screen is taken for the thumbnail at the end of the frame, then the
        /// game goes to the next quick save slot (SaveUtility.QuickSave rolls over them); the
        /// user file is rewritten as with every save.
        /// </summary>
        public void QuickSaveButton_Click()
        {
            ScreenshotCapture.Instance.Capture();
            CoroutineHandler.StartStaticCoroutine(QuickSaveAfterCapture());
        }

        private IEnumerator QuickSaveAfterCapture()
        {
            yield return new WaitUntil(() => ScreenshotCapture.Instance.GetScreenShotData() != null);
            SaveUtility.QuickSave();
            SaveUtility.Save_UserSaveData(UserSaveData.IsSaveDataLock);
        }

        /// <summary>
        /// Quick load: the newest quick save (by its file's write time) is loaded at once, as the
        /// load screen loads a slot. Nothing happens when there is no quick save.
        /// </summary>
        public void QuickLoadButton_Click()
        {
            int id = GetNewestQuickSaveId();
            if (id == -1)
            {
                return;
            }
            PackSaveData data;
            if (!new DataEncrypt().ReadAndDecript(SaveUtility.RenameSaveFileName("QuickSave", id.ToString()), out data))
            {
                return;
            }
            PopupMenuController popupMenu = Object.FindObjectOfType<PopupMenuController>();
            if (popupMenu != null)
            {
                popupMenu.Close();
            }
            LoadSaveData(data, FilePanelController.FilePanelType.QuickSave.ToString(), id);
        }

        /// <summary>Number of the quick save slot written last; -1 when there is none.</summary>
        private int GetNewestQuickSaveId()
        {
            int count = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("sl_area_qsaveloadvalue").uigismaxvalue;
            int newestId = -1;
            global::System.DateTime newestTime = global::System.DateTime.MinValue;
            for (int id = 1; id <= count; id++)
            {
                string path = SaveUtility.SaveDataPath + SaveUtility.RenameSaveFileName("QuickSave", id.ToString());
                if (global::System.IO.File.Exists(path) && global::System.IO.File.GetLastWriteTime(path) > newestTime)
                {
                    newestTime = global::System.IO.File.GetLastWriteTime(path);
                    newestId = id;
                }
            }
            return newestId;
        }

        /// <summary>
        /// Puts the game back as the save holds it and goes where it was made, as the load screen
        /// does (LoadController): the story at the saved page, the guild, or the dungeon floor.
        /// From the dungeon, a story or guild save goes through a reload of TestMain.
        /// </summary>
        private void LoadSaveData(PackSaveData data, string panelType, int panelId)
        {
            StatusManager.messageContinuation = StatusManager.MessageTextMode.Normal;
            AudioManager.Instance.ChangeTitleBGMFlag = false;
            AudioManager.Instance.AllStopSound(false);
            GameManager.Instance.WrapperManager.WaitWrapper.StopUserActionWait();
            GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();

            int dungeonId = DungeonManager.Instance.s_unitPosition.dungeonFloorId;
            GuildStatusManager.Instance.ResetSaveList(data.saveListManager.guildStatusSaveList);
            ItemListManager.Instance.ResetSaveList(data.saveListManager.itemListSaveList);
            CharaStatusManager.Instance.ResetSaveList(data.saveListManager.charaStatusSaveList);
            PartySettingManager.Instance.ResetSaveList(data.saveListManager.partySettingSaveList);
            QuestManager.Instance.ResetSaveList(data.saveListManager.questSaveList);
            DungeonManager.Instance.ResetSaveList(data.saveListManager.dungeonSaveList);
            BattleSettingManager.Instance.ResetSaveFlag(data.saveListManager.battleSettingSaveList);
            GlobalManager.Instance.ResetAllVariable(data.saveVariableData.saveIngames,
                data.saveVariableData.savePermans, data.saveVariableData.saveLocalVariable);
            GuildStatusManager.Instance.ResetVariableDataList();

            if (data.saveListManager.loadSceneType == (int)SaveListManager.LoadSceneType.AdvScene)
            {
                StatusManager.isSceneFromLoad = true;
                if (dungeonId == -1)
                {
                    GameManager.Instance.AdvSystemCore.ResetCommndClassList(data);
                    StatusManager.isShowMessageWindow = true;
                    SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
                    GameManager.Instance.AdvSystemCore.LoadScenarioFile(string.Empty, string.Empty, panelType, panelId, false);
                }
                else
                {
                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ResetSaveData(data);
                    LoadSceneParam.Instance.loadFilePanelType = panelType;
                    LoadSceneParam.Instance.loadFilePanelId = panelId;
                    SceneManager.Instance.LoadScene("TestMain");
                }
                StatusManager.isSceneFromTitle = false;
                StatusManager.isSceneFromGame = false;
                StatusManager.isGameDisplay = false;
                return;
            }

            StatusManager.isGameDisplay = true;
            if (data.saveListManager.loadSceneType == (int)SaveListManager.LoadSceneType.GuildScene)
            {
                if (dungeonId == -1)
                {
                    GameManager.Instance.AdvSystemCore.ResetCommndClassList(data);
                    GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
                    SceneManager.Instance.SetScene(new GuildSceneController(), SceneManager.FadeType.Black);
                }
                else
                {
                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ResetSaveData(data);
                    StatusManager.isSceneFromLoad = true;
                    SceneManager.Instance.LoadScene("TestMain");
                }
            }
            else if (data.saveListManager.loadSceneType == (int)SaveListManager.LoadSceneType.SearchDungeonScene)
            {
                GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ResetSaveData(data);
                int floorId = data.saveListManager.dungeonSaveList.s_unitPosition.dungeonFloorId;
                int position = data.saveListManager.dungeonSaveList.s_unitPosition.dungeonPositionValue;
                DungeonManager.Instance.Set_SelectDungeon(floorId);
                DungeonManager.Instance.ResetDataList(false);
                DungeonManager.Instance.SelectDungeon(floorId);
                DungeonManager.Instance.SetStatusControl();
                StatusManager.isSceneFromLoad = true;
                DungeonManager.Instance.Set_SaveUnitPosition(floorId, position);
                SelectMap.Set(floorId);
                SceneManager.Instance.LoadScene("DungeonSearch");
            }
        }

        public void ConfigButton_Click()
        {
            SceneManager.Instance.AddScene(new ConfigSceneController(), true, false);
        }

        public void HelpButton_Click()
        {
            SceneManager.Instance.AddScene(new HelpSceneController(), true, false);
        }

        public void TitleButton_Click()
        {
            SystemUtility.GetInstance().TitleButton_Click();
        }

        /// <summary>Ends the program.</summary>
        public void EndButton_Click()
        {
            GameManager.Instance.SystemCore.Check_Exit();
        }

        /// <summary>
        /// Closes the popup menu and goes back to the story, as a right click on the menu does
        /// (PopupMenuController.UpdateScene): the menu's scene is taken off with no fade.
        /// </summary>
        public void BackButton_Click()
        {
            PopupMenuController popupMenu = Object.FindObjectOfType<PopupMenuController>();
            if (popupMenu != null)
            {
                popupMenu.Close();
            }
            SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.None);
        }
    }
}

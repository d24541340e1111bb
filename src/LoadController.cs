/*
 * Runs the load screen. It wires each save-file panel's events, and Panel_Click filters clicks
 * before ShowLoadDialog optionally asks for confirmation. The LoadFileData coroutine then waits
 * for any dialog to close, decrypts the file, and resets each manager's saved lists and the global
 * variables. Finally it picks the adventure, guild, TestMain or dungeon-search scene from the
 * saved scene type and the dungeon floor that was current before loading.
 */
using System.Collections;
using UnityEngine;
using CaltaDex;
using CaltaDex.UI;
using CaltaDex.System;
using CaltaDex.AdvSystem;
using GuildMaster;

/// <summary>
/// An execution order of -2 makes Unity run this script's event functions before scripts on the
/// default order 0.
/// </summary>
[DefaultExecutionOrder(-2)]
public class LoadController : SaveLoadBase 
{
    private const float AnimationTime = 0.5f;

    public override void Initialize()
    {
        var panelViews = CommonInitialize();
        foreach (var view in panelViews)
        {
            for (var i = 0; i < view.FilePanelList.Count; i++)
            {
                // Copies i because the for-loop variable is shared across iterations. Without the
                // copy, every listener would see the final value, FilePanelList.Count.
                var cacheIndex = i;
                var panel = view.GetFilePanel(i);
                panel.onPanelClick.AddListener(() => { Panel_Click(cacheIndex, panel); });
                panel.onChangeClick.AddListener(() => { Change_Click(cacheIndex, panel); });
                panel.onDeleteClick.AddListener(() => { Delete_Click(cacheIndex, panel); });
                panel.onLockClick.AddListener(() => { Lock_Click(cacheIndex, panel); });
            }
        }
        Show();
    }
    
    private void Panel_Click(int value, FilePanelController filePanel)
    {
        if (filePanel.filePanelStatus == FilePanelController.FilePanelStatus.Lock)
        {
            return;
        }
        if (StatusManager.isNotUserAction)
        {
            return;
        }
        // Change mode is handled before the empty-slot check, so a selected file can be swapped
        // into a panel without data. The swap ends change mode and refreshes the panels and new
        // icons.
        if (fileMode == FilePanelMode.Change)
        {
            SwapFilePanelData(currentSelectFile, filePanel);
            currentSelectFile = null;
            UpdateFilePanel(true);
            UpdateNewIcon();
            fileMode = FilePanelMode.Normal;
            return;
        }
        if (!filePanel.IsExistSaveData() && !filePanel.IsExistQuickSaveData())
        {
            return;
        }
        if (fileMode == FilePanelMode.Normal)
        {
            ShowLoadDialog(gameObject, filePanel , new Vector3(0, 0, 0));
        }
    }

    private void ShowLoadDialog(GameObject parent,FilePanelController panel, Vector3 pos)
    {
        // With the dialog setting on, loading starts only from the Yes button; otherwise the
        // coroutine starts at once.
        if (UserSaveData.UserConfig.System.isShowDialog)
        {
            GameManager.Instance.DialogManager.Create("LoadButton_Click", null, null);
            GameManager.Instance.DialogManager.SetYesButtonEvent(() =>
            {
                StartCoroutine(LoadFileData(panel));
            });
        }
        else
        {
            StartCoroutine(LoadFileData(panel));
        }
    }

    private IEnumerator LoadFileData(FilePanelController panel)
    {
        // Each frame, work proceeds only once no dialog is present, which covers the confirmation
        // dialog still closing after Yes. If the file cannot be read and decrypted, the loop does
        // not break, and the whole block, including stopping sound, runs again next frame.
        while (true)
        {
            if (!GameManager.Instance.DialogManager.IsCreateDialog())
            {
                StatusManager.messageContinuation = StatusManager.MessageTextMode.Normal;
                AudioManager.Instance.ChangeTitleBGMFlag = false;
                AudioManager.Instance.AllStopSound(false);
                GameManager.Instance.WrapperManager.WaitWrapper.StopUserActionWait();
                GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();
                
                var type = string.Empty;
                SetSaveType(panel.filePanelType.ToString(), out type);
                
                PackSaveData data = null;
                var filePanelId = SaveUtility.RenameSaveFileName(type, panel.id.ToString());
                var encrypt = new DataEncrypt();
                if (encrypt.ReadAndDecript(filePanelId, out data))
                {
                    // This is read before DungeonManager.ResetSaveList replaces the dungeon data,
                    // so it holds the floor from before the load. The -1 checks below therefore
                    // test the state the player loaded from, not the saved one.
                    var dungeonId = DungeonManager.Instance.s_unitPosition.dungeonFloorId;
                    GuildStatusManager.Instance.ResetSaveList(data.saveListManager.guildStatusSaveList);
                    ItemListManager.Instance.ResetSaveList(data.saveListManager.itemListSaveList);
                    CharaStatusManager.Instance.ResetSaveList(data.saveListManager.charaStatusSaveList);
                    PartySettingManager.Instance.ResetSaveList(data.saveListManager.partySettingSaveList);
                    QuestManager.Instance.ResetSaveList(data.saveListManager.questSaveList);
                    DungeonManager.Instance.ResetSaveList(data.saveListManager.dungeonSaveList);
                    BattleSettingManager.Instance.ResetSaveFlag(data.saveListManager.battleSettingSaveList);
                    GlobalManager.Instance.ResetAllVariable(
                        data.saveVariableData.saveIngames, 
                        data.saveVariableData.savePermans, 
                        data.saveVariableData.saveLocalVariable);
                    GuildStatusManager.Instance.ResetVariableDataList();
                    // Adventure saves with dungeonId -1 restore the command classes, switch to a
                    // new AdventureSceneController with a black fade, and load the scenario for
                    // this panel. Otherwise the command manager takes the data, and TestMain is
                    // loaded with the panel type and id passed through LoadSceneParam.
                    if (data.saveListManager.loadSceneType == (int) SaveListManager.LoadSceneType.AdvScene)
                    {
                        if (dungeonId == -1)
                        {
                            GameManager.Instance.AdvSystemCore.ResetCommndClassList(data);
                            StatusManager.isSceneFromLoad = true;
                            StatusManager.isShowMessageWindow = true;
                            SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
                            GameManager.Instance.AdvSystemCore.LoadScenarioFile(
                                string.Empty, 
                                string.Empty, 
                                panel.filePanelType.ToString(), 
                                panel.id, 
                                false);
                        }
                        else
                        {
                            GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ResetSaveData(data);
                            StatusManager.isSceneFromLoad = true;
                            LoadSceneParam.Instance.loadFilePanelType = panel.filePanelType.ToString();
                            LoadSceneParam.Instance.loadFilePanelId = panel.id;
                            SceneManager.Instance.LoadScene("TestMain");
                        }
                        StatusManager.isSceneFromTitle = false;
                        StatusManager.isSceneFromGame = false;
                        StatusManager.isGameDisplay = false;
                        // After this one-frame yield, execution continues below: isGameDisplay
                        // goes back to true, the guild and dungeon checks fail for an adventure
                        // save, and the loop breaks.
                        yield return null;
                    }
                    StatusManager.isGameDisplay = true;
                    // Guild saves with dungeonId -1 reset the command classes, destroy the graphic
                    // wrapper and set the guild scene with a black fade. Otherwise they go to
                    // TestMain through the command manager.
                    if (data.saveListManager.loadSceneType == (int)
                        SaveListManager.LoadSceneType.GuildScene)
                    {
                        if (dungeonId == -1)
                        {
                            GameManager.Instance.AdvSystemCore.ResetCommndClassList(data);
                            GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
                            SceneManager.Instance.SetScene(new GuildMaster.GuildSceneController(), SceneManager.FadeType.Black);
                        }
                        else
                        {
                            GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ResetSaveData(data);
                            StatusManager.isSceneFromLoad = true;
                            SceneManager.Instance.LoadScene("TestMain");
                        }
                    }
                    else if (data.saveListManager.loadSceneType == (int)
                        SaveListManager.LoadSceneType.SearchDungeonScene)
                    {
                        GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ResetSaveData(data);
                        // Dungeon-search loads use the floor and position stored in the save, not
                        // the pre-load dungeonId, to select the dungeon, rebuild its data and
                        // place the unit before loading DungeonSearch.
                        var dungeonID = data.saveListManager.dungeonSaveList.s_unitPosition.dungeonFloorId;
                        var dungeonPosition = data.saveListManager.dungeonSaveList.s_unitPosition.dungeonPositionValue;
                        DungeonManager.Instance.Set_SelectDungeon(dungeonID);
                        DungeonManager.Instance.ResetDataList(false);
                        DungeonManager.Instance.SelectDungeon(dungeonID);
                        DungeonManager.Instance.SetStatusControl();
                        StatusManager.isSceneFromLoad = true;
                        DungeonManager.Instance.Set_SaveUnitPosition(dungeonID, dungeonPosition);
                        SelectMap.Set(dungeonID);
                        SceneManager.Instance.LoadScene("DungeonSearch");
                    }
                    // The break ends the coroutine after any successful read. Saves of any other
                    // scene type only get their manager state restored, with no scene change.
                    break;
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }
    
    /// <summary>
    /// Unknown type names map to "Save", as NormalSave does, while QuickSave and AutoSave keep
    /// their names. For example, a QuickSave panel with id 3 passes "QuickSave" and "3" to
    /// RenameSaveFileName.
    /// </summary>
    private void SetSaveType(string saveType ,out string type)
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
}

using UnityEngine;
using CaltaDex.System;

namespace CaltaDex.UI
{
    /// <summary>
    /// The save tab: a click on a slot saves the game there (after the dialog when it is on);
    /// the quick save slots are written by quick save only. Swap, delete and lock as SaveLoadBase.
    /// </summary>
    [DefaultExecutionOrder(-2)]
    public class SaveController : SaveLoadBase
    {
        public override void Initialize()
        {
            var panelViews = CommonInitialize();
            foreach (var view in panelViews)
            {
                foreach (var panel in GetPanels(view))
                {
                    var cacheIndex = view.FilePanelList.IndexOf(panel);
                    var cachePanel = panel;
                    cachePanel.onPanelClick.AddListener(() => { Panel_Click(cacheIndex, cachePanel); });
                    cachePanel.onChangeClick.AddListener(() => { Change_Click(cacheIndex, cachePanel); });
                    cachePanel.onDeleteClick.AddListener(() => { Delete_Click(cacheIndex, cachePanel); });
                    cachePanel.onLockClick.AddListener(() => { Lock_Click(cacheIndex, cachePanel); });
                }
            }
            Show();
        }

        /// <summary>
        /// A locked slot, or a click while user action is blocked, does nothing. In Change mode the
        /// click completes the swap. Otherwise a normal slot is saved to.
        /// </summary>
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
            if (fileMode == FilePanelMode.Change)
            {
                SwapFilePanelData(currentSelectFile, filePanel);
                currentSelectFile = null;
                UpdateFilePanel(true);
                UpdateNewIcon();
                fileMode = FilePanelMode.Normal;
                return;
            }
            if (filePanel.filePanelType != FilePanelController.FilePanelType.NormalSave)
            {
                return;
            }
            if (UserSaveData.UserConfig.System.isShowDialog)
            {
                GameManager.Instance.DialogManager.Create("SaveButton_Click", null, null);
                GameManager.Instance.DialogManager.SetYesButtonEvent(() => { SaveFileData(filePanel); });
            }
            else
            {
                SaveFileData(filePanel);
            }
        }

        private void SaveFileData(FilePanelController filePanel)
        {
            filePanel.SaveToData();
            // The user file (read lines, galleries, page) is rewritten with every save.
            SaveUtility.Save_UserSaveData(UserSaveData.IsSaveDataLock);
            UpdateNewIcon();
        }
    }
}

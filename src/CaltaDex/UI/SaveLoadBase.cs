using System.Collections.Generic;
using System.IO;
using CaltaDex.System;
using UnityEngine;

namespace CaltaDex.UI
{
    /// <summary>
    /// Common part of the save tab (SaveController) and the load tab (LoadController): the pages
    /// of file panels (the FilePanelViewController children in order, the quick save page last),
    /// the page switch, the new-save marker, and the panel buttons that swap, delete and lock
    /// slots. The locks go to the user data, one bit mask per page.
    /// </summary>
    public class SaveLoadBase : UIBaseObjectController
    {
        /// <summary>Number of pages, the quick save page included.</summary>
        public int PageNum;
        /// <summary>Normal, or Change while the slot to swap with is being chosen.</summary>
        protected FilePanelMode fileMode = FilePanelMode.Normal;
        /// <summary>Slot chosen first for a swap.</summary>
        protected FilePanelController currentSelectFile;

        private List<FilePanelViewController> filePanelViewList;
        private int currentPage;

        /// <summary>Sets the pages up and shows the current one.</summary>
        public virtual void Initialize()
        {
            CommonInitialize();
            Show();
        }

        /// <summary>
        /// Sets up every page and reads its slots. The pages are the FilePanelViewController
        /// children: normal save pages first, the quick save page last. The quick page's slots are
        /// numbered from 1 like the QuickSave files; its locks are kept as the last page's.
        /// </summary>
        protected List<FilePanelViewController> CommonInitialize()
        {
            filePanelViewList = new List<FilePanelViewController>(GetComponentsInChildren<FilePanelViewController>(true));
            PageNum = filePanelViewList.Count;
            currentPage = StatusManager.isSaveLoadCurrentPageNum;
            if (currentPage < 0 || currentPage >= PageNum)
            {
                currentPage = 0;
            }
            fileMode = FilePanelMode.Normal;
            currentSelectFile = null;

            for (int page = 0; page < PageNum; page++)
            {
                FilePanelViewController view = filePanelViewList[page];
                view.gameObject.SetActive(true);
                if (page == PageNum - 1)
                {
                    view.Initialize(0, FilePanelController.FilePanelType.QuickSave);
                    bool[] lockFlags = null;
                    LoadUtility.Load_UserSaveDataLock(page, ref lockFlags);
                    foreach (FilePanelController panel in GetPanels(view))
                    {
                        int index = view.FilePanelList.IndexOf(panel);
                        panel.SetDataLockParam(lockFlags[index]);
                    }
                }
                else
                {
                    view.Initialize(page, FilePanelController.FilePanelType.NormalSave);
                }
                foreach (FilePanelController panel in GetPanels(view))
                {
                    panel.SetSaveDataParam(panel.id, panel.filePanelType);
                }
            }
            return filePanelViewList;
        }

        /// <summary>Shows the current page and the new-save marker.</summary>
        protected void Show()
        {
            ChangePage(currentPage);
            UpdateNewIcon();
        }

        public List<FilePanelViewController> GetFilePanelViewList()
        {
            return filePanelViewList;
        }

        public int GetCurrentPage()
        {
            return currentPage;
        }

        /// <summary>Shows the page (0-based, the quick page last) and keeps it as the current one.</summary>
        public void ChangePage(int page)
        {
            currentPage = page;
            StatusManager.isSaveLoadCurrentPageNum = page;
            for (int i = 0; i < filePanelViewList.Count; i++)
            {
                filePanelViewList[i].gameObject.SetActive(i == page);
            }
        }

        /// <summary>
        /// Shows this tab instead of the other one, on the page the other one shows (setting this
        /// tab up first if needed: its pages are found only while it is active).
        /// </summary>
        public void ChangeViewPage(SaveLoadBase other)
        {
            other.gameObject.SetActive(false);
            gameObject.SetActive(true);
            if (filePanelViewList == null)
            {
                Initialize();
            }
            ChangePage(other.GetCurrentPage());
        }

        /// <summary>
        /// Puts the panels back to their status (ending a swap) and turns their buttons on or off.
        /// </summary>
        protected void UpdateFilePanel(bool isEnableButton)
        {
            foreach (FilePanelViewController view in filePanelViewList)
            {
                foreach (FilePanelController panel in GetPanels(view))
                {
                    if (panel.filePanelStatus == FilePanelController.FilePanelStatus.Change)
                    {
                        panel.SetFilePanelStatus(FilePanelController.FilePanelStatus.Normal);
                    }
                    else
                    {
                        panel.UpdateFilePanel();
                    }
                    panel.UpdateFileSwapMode(isEnableButton);
                }
            }
        }

        /// <summary>
        /// Shows each slot as its status says (a locked one without its swap and delete icons,
        /// which the screen's set-up shows on every slot) and the new-save marker on the slot
        /// whose file was written last.
        /// </summary>
        public void UpdateNewIcon()
        {
            FilePanelController newest = null;
            global::System.DateTime newestTime = global::System.DateTime.MinValue;
            foreach (FilePanelViewController view in filePanelViewList)
            {
                foreach (FilePanelController panel in GetPanels(view))
                {
                    panel.UpdateFilePanel();
                    panel.HideNewIcon();
                    string path = SaveUtility.SaveDataPath + GetFileName(panel);
                    if (File.Exists(path) && File.GetLastWriteTime(path) > newestTime)
                    {
                        newestTime = File.GetLastWriteTime(path);
                        newest = panel;
                    }
                }
            }
            if (newest != null)
            {
                newest.ShowNewIcon();
            }
        }

        /// <summary>
        /// Swap button: the slot (holding a save) is chosen, the other panels' buttons are
        /// turned off, and the next panel clicked is swapped with it. Pressed again, it cancels.
        /// </summary>
        protected void Change_Click(int index, FilePanelController panel)
        {
            if (StatusManager.isNotUserAction)
            {
                return;
            }
            if (fileMode == FilePanelMode.Change)
            {
                currentSelectFile = null;
                fileMode = FilePanelMode.Normal;
                UpdateFilePanel(true);
                return;
            }
            if (panel.filePanelStatus != FilePanelController.FilePanelStatus.Normal
                || !File.Exists(SaveUtility.SaveDataPath + GetFileName(panel)))
            {
                return;
            }
            fileMode = FilePanelMode.Change;
            currentSelectFile = panel;
            UpdateFilePanel(false);
            panel.SetFilePanelStatus(FilePanelController.FilePanelStatus.Change);
        }

        /// <summary>Swaps the save files of two slots (either may be empty).</summary>
        protected void SwapFilePanelData(FilePanelController from, FilePanelController to)
        {
            if (from == null || to == null || from == to)
            {
                return;
            }
            string fromPath = SaveUtility.SaveDataPath + GetFileName(from);
            string toPath = SaveUtility.SaveDataPath + GetFileName(to);
            string tempPath = fromPath + ".swap";
            bool fromExists = File.Exists(fromPath);
            bool toExists = File.Exists(toPath);
            if (fromExists)
            {
                File.Move(fromPath, tempPath);
            }
            if (toExists)
            {
                File.Move(toPath, fromPath);
            }
            if (fromExists)
            {
                File.Move(tempPath, toPath);
            }

            // A panel reads its file once: what the two panels show changes places with the files.
            SwapShown<TMPro.TextMeshProUGUI>(from, to, "ForePanel/MessageText", (a, b) =>
            {
                string text = a.text;
                a.text = b.text;
                b.text = text;
            });
            SwapShown<TMPro.TextMeshProUGUI>(from, to, "ForePanel/DateText", (a, b) =>
            {
                string text = a.text;
                a.text = b.text;
                b.text = text;
            });
            SwapShown<UnityEngine.UI.Image>(from, to, "ForePanel/ScreenShot", (a, b) =>
            {
                Sprite sprite = a.sprite;
                a.sprite = b.sprite;
                b.sprite = sprite;
                bool active = a.gameObject.activeSelf;
                a.gameObject.SetActive(b.gameObject.activeSelf);
                b.gameObject.SetActive(active);
            });
        }

        private static void SwapShown<T>(FilePanelController from, FilePanelController to, string path,
            global::System.Action<T, T> swap) where T : Component
        {
            Transform a = from.transform.Find(path);
            Transform b = to.transform.Find(path);
            if (a != null && b != null)
            {
                swap(a.GetComponent<T>(), b.GetComponent<T>());
            }
        }

        /// <summary>Delete button: deletes the slot's save (after the dialog when it is on).</summary>
        protected void Delete_Click(int index, FilePanelController panel)
        {
            if (StatusManager.isNotUserAction || fileMode == FilePanelMode.Change)
            {
                return;
            }
            if (panel.filePanelStatus != FilePanelController.FilePanelStatus.Normal
                || !File.Exists(SaveUtility.SaveDataPath + GetFileName(panel)))
            {
                return;
            }
            if (UserSaveData.UserConfig.System.isShowDialog)
            {
                GameManager.Instance.DialogManager.Create("DeleteButton_Click", null, null);
                GameManager.Instance.DialogManager.SetYesButtonEvent(() => { DeleteFileData(panel); });
            }
            else
            {
                DeleteFileData(panel);
            }
        }

        private void DeleteFileData(FilePanelController panel)
        {
            if (panel.filePanelType == FilePanelController.FilePanelType.NormalSave)
            {
                panel.DeleteSaveData();
            }
            else
            {
                File.Delete(SaveUtility.SaveDataPath + GetFileName(panel));
            }
            // Shows every slot anew, this one included.
            UpdateNewIcon();
        }

        /// <summary>
        /// Lock button (runs before the panel changes its status): the locks of every page, with
        /// this slot's new state, go to the user data.
        /// </summary>
        protected void Lock_Click(int index, FilePanelController panel)
        {
            if (panel.filePanelStatus == FilePanelController.FilePanelStatus.Change)
            {
                return;
            }
            bool willLock = panel.filePanelStatus == FilePanelController.FilePanelStatus.Normal;
            List<List<bool>> locks = new List<List<bool>>();
            foreach (FilePanelViewController view in filePanelViewList)
            {
                List<bool> pageLocks = new List<bool>();
                foreach (FilePanelController p in GetPanels(view))
                {
                    if (p == panel)
                    {
                        pageLocks.Add(willLock);
                    }
                    else
                    {
                        pageLocks.Add(p.filePanelStatus == FilePanelController.FilePanelStatus.Lock);
                    }
                }
                locks.Add(pageLocks);
            }
            SaveUtility.Save_UserSaveData(locks);
        }

        /// <summary>The set-up panels of a page (as many as the save table gives per page).</summary>
        protected List<FilePanelController> GetPanels(FilePanelViewController view)
        {
            int count;
            DataBaseHolder dataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            if (view == filePanelViewList[filePanelViewList.Count - 1])
            {
                count = dataBase.GetUigis("sl_area_qsaveloadvalue").uigismaxvalue;
            }
            else
            {
                count = dataBase.GetUigis("sl_area_saveloadvalue").uigismaxvalue;
            }
            return view.FilePanelList.GetRange(0, Mathf.Min(count, view.FilePanelList.Count));
        }

        /// <summary>Save file name of a slot: Save, QuickSave or AutoSave with its number.</summary>
        protected string GetFileName(FilePanelController panel)
        {
            string type = "Save";
            if (panel.filePanelType == FilePanelController.FilePanelType.QuickSave)
            {
                type = "QuickSave";
            }
            else if (panel.filePanelType == FilePanelController.FilePanelType.AutoSave)
            {
                type = "AutoSave";
            }
            return SaveUtility.RenameSaveFileName(type, panel.id.ToString());
        }
    }
}

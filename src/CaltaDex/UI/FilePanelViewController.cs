/*
 * Builds one page of save/load slot panels. Initialize reads the page's lock flags, takes the
 * panel count from a database entry chosen by type, collects the FilePanelController children and
 * initializes the first count of them with global slot numbers and names. Other code then reaches
 * the panels through FilePanelList or GetFilePanel.
 */
using CaltaDex.System;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// ファイルパネルを表示管理するための機能.
namespace CaltaDex.UI
{
    public class FilePanelViewController : UIBaseObjectController
    {
        /// <summary>
        /// ファイルパネル複数.
        /// </summary>
        private List<FilePanelController> filePanelList;

        /// <summary>
        /// パネルのゲーム内設定上限数.
        /// </summary>
        private int FilePanelNum;

        public List<FilePanelController> FilePanelList
        {
            get { return this.filePanelList; }
            set { this.filePanelList = value; }
        }

        /// <summary>
        /// filePanelList is created only in Initialize.
        /// </summary>
        protected override void OnDestroy()
        {

            this.filePanelList.Clear();
            this.filePanelList = null;
        }

        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);
        }

        public void Initialize(int pageindex, FilePanelController.FilePanelType paneltype)
        {
            //初期化処理.
            int panelIndex;
            string panelName;
            //Load保存したロックされているデータを受け取る.
            bool[] LockData = null;
            // LockData is filled for this page and read by position 0 to FilePanelNum-1.
            LoadUtility.Load_UserSaveDataLock(pageindex, ref LockData);
            //表示するパネルの数を受け取る.
            if (paneltype == FilePanelController.FilePanelType.NormalSave)
            {
                DataBaseHolder dataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder;
                UiDataSourse dat = dataBase.GetUigis("sl_area_saveloadvalue");
                this.FilePanelNum = dat.uigismaxvalue;
            }
            else if (paneltype == FilePanelController.FilePanelType.QuickSave)
            {
                DataBaseHolder dataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder;
                UiDataSourse dat = dataBase.GetUigis("sl_area_qsaveloadvalue");
                this.FilePanelNum = dat.uigismaxvalue;
            }

            //生成した子オブジェクトにあるFilePanelControllerコンポーネントを検索して、配列に追加していく.
            this.filePanelList = new List<FilePanelController>();

            // Fills the list with active FilePanelController children in hierarchy order, and the
            // loop needs at least FilePanelNum of them.
            this.transform.GetComponentsInChildren<FilePanelController>(filePanelList);

            for (int i = 0; i < this.FilePanelNum; i++)
            {
                FilePanelController.FilePanelStatus status = FilePanelController.FilePanelStatus.Normal;
                //Lock状態のパネルならばLockにしておく.
                if (LockData[i])
                {
                    status = FilePanelController.FilePanelStatus.Lock;
                }

                // Slot numbers start at 1 and continue across pages. For example, with 6 panels
                // per page, page 1 at i 0 gives 0+1+6 = 7 and the name "NormalSave7".
                panelIndex = i + 1 + pageindex * FilePanelNum;
                panelName = paneltype.ToString() + panelIndex.ToString();
                this.filePanelList[i].SetupComponent(string.Empty);
                this.filePanelList[i].Initialize(panelIndex, paneltype, status);
                this.filePanelList[i].name = panelName;
            }
        }

        public void InitiliazeQuickPanel()
        {
        }

        /// <summary>
        /// ファイルパネルの新データ通知をする場所はインデックスが決まっているため取得できるようにしておく.
        /// </summary>
        /// <returns></returns>
        public int GetShowNewIconPanelValue()
        {
            // Finds the first flagged panel. If none is flagged, Find returns null and IndexOf
            // returns -1, and the result is a list position, not the slot id.
            FilePanelController panel = this.filePanelList.Find(x => x.showNewIconFlag == true);
            int index = this.filePanelList.IndexOf(panel);
            return index;
        }

        /// <summary>
        /// index is a position in the list, not a slot id.
        /// </summary>
        public FilePanelController GetFilePanel(int index)
        {
            return this.filePanelList[index];
        }
    }
}

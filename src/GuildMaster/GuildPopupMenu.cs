using UnityEngine;
using CaltaDex;
using CaltaDex.UI;

namespace GuildMaster
{
    /// <summary>
    /// System menu of the guild and dungeon screens: save, load, quick save, quick load, help and
    /// title. View: "popup_menu_bg" (ImageController) and one ButtonController per entry, named
    /// after its layout row (popup_menu_save, popup_menu_load, popup_menu_qsave,
    /// popup_menu_qload, popup_menu_help, popup_menu_title).
    /// </summary>
    public class GuildPopupMenu : UIBaseObjectController
    {
        private const string Directory = "common/";
        private const string BackGroundTaskName = "popup_menu_bg";

        /// <summary>Sets the menu up from its layout rows and wires its entries.</summary>
        public void Initialize()
        {
            Transform bg = FindChild(gameObject, BackGroundTaskName);
            if (bg != null)
            {
                DBUtility_GuildMaster.Instance.UISetupFromDB(bg.GetComponent<ImageController>(), Directory, BackGroundTaskName);
            }

            AddEntry("popup_menu_save", AdvSystemUtility.GetInstance().SaveButton_Click);
            AddEntry("popup_menu_load", AdvSystemUtility.GetInstance().LoadButton_Click);
            AddEntry("popup_menu_qsave", AdvSystemUtility.GetInstance().QuickSaveButton_Click);
            AddEntry("popup_menu_qload", AdvSystemUtility.GetInstance().QuickLoadButton_Click);
            AddEntry("popup_menu_help", AdvSystemUtility.GetInstance().HelpButton_Click);
            AddEntry("popup_menu_title", AdvSystemUtility.GetInstance().TitleButton_Click);
        }

        /// <summary>Shows the menu; the screen under it (the dungeon party too) waits meanwhile.</summary>
        public void Open()
        {
            StatusManager.isShowPopupmenu = true;
            SetActive(true);
        }

        /// <summary>Hides the menu; in the dungeon the party moves again once no screen is over it.</summary>
        public void Close()
        {
            StatusManager.isShowPopupmenu = false;
            LoadSceneParam.Instance.isDungeonPopUpMenuClose = true;
            SetActive(false);
        }

        /// <summary>The screen goes while the menu is open: the menu is no longer shown.</summary>
        protected override void OnDestroy()
        {
            StatusManager.isShowPopupmenu = false;
        }

        private void AddEntry(string taskName, UnityEngine.Events.UnityAction action)
        {
            Transform child = FindChild(gameObject, taskName);
            if (child == null)
            {
                return;
            }
            ButtonController button = child.GetComponent<ButtonController>();
            if (button == null)
            {
                return;
            }
            DBUtility_GuildMaster.Instance.UISetupFromDB(button, Directory, taskName);

            button.onEnter.AddListener(() => PlaySe(taskName, false));
            button.onUp.AddListener(() =>
            {
                PlaySe(taskName, true);
                Close();
                action();
            });
        }

        private void PlaySe(string taskName, bool isClick)
        {
            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(taskName);
            if (uigis == null)
            {
                return;
            }
            AudioManager.Instance.SysSeSetUp_ForGame(isClick ? uigis.snd_click : uigis.snd_cursor);
            AudioManager.Instance.PlaySysSE();
        }
    }
}

using CaltaDex.AdvSystem;
using CaltaDex.UI;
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
            SceneManager.Instance.SceneType = SceneManager.TabType.Save;
            SceneManager.Instance.AddScene(new SaveLoadSceneController(), true, false);
        }

        public void LoadButton_Click()
        {
            SceneManager.Instance.SceneType = SceneManager.TabType.Load;
            SceneManager.Instance.AddScene(new SaveLoadSceneController(), true, false);
        }

        public void QuickSaveButton_Click()
        {
            throw new global::System.NotImplementedException();
        }

        public void QuickLoadButton_Click()
        {
            throw new global::System.NotImplementedException();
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

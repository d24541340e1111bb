using CaltaDex.AdvSystem;
using CaltaDex.System;
using CaltaDex.UI;
using UnityEngine;

namespace CaltaDex
{
    /// <summary>The shared Back / Title / Exit actions of the system screens.</summary>
    public class SystemUtility
    {
        private static SystemUtility instance;

        public static SystemUtility GetInstance()
        {
            if (instance == null)
            {
                instance = new SystemUtility();
            }
            return instance;
        }

        /// <summary>Back to the previous screen: the top scene goes with the given fade.</summary>
        public void BackButton_Click(SceneManager.FadeType fadeType)
        {
            SceneManager.Instance.BackScene(fadeType);
        }

        /// <summary>Back from the gallery; the CG gallery opens on its main page next time.</summary>
        public void CGBackButton_Click(SceneManager.FadeType fadeType)
        {
            StatusManager.cgGalleryState = StatusManager.CGGalleryState.Main;
            SceneManager.Instance.BackScene(fadeType);
        }

        /// <summary>
        /// To the title screen; the game shown is dropped: every scene on the stack goes, and with
        /// it the story's choice menu, waits, pictures, sounds and backlog. From the dungeon the
        /// main engine scene is loaded again and shows the title (GameManager).
        /// </summary>
        public void TitleButton_Click()
        {
            WrapperManager wrapperManager = GameManager.Instance.WrapperManager;
            wrapperManager.SelectWrapper.DeleteMenuObject();
            wrapperManager.WaitWrapper.WaitCancel();
            wrapperManager.GraphicWrapper.Destroy();
            AudioManager.Instance.AllStopSound(false);
            AudioManager.Instance.StopAmbSE();
            GameManager.Instance.AdvSystemCore.ScriptParser.BackLogList.Clear();

            StatusManager.isSceneFromTitle = false;
            StatusManager.isSceneFromGame = false;
            StatusManager.isGameDisplay = false;
            StatusManager.isShowPopupmenu = false;
            StatusManager.isShowBacklog = false;
            StatusManager.isCanNotClick = false;
            StatusManager.isNotUserAction = false;
            StatusManager.messageTextMode = StatusManager.MessageTextMode.Normal;

            if (Object.FindObjectOfType<GuildMaster.MapResearchController>() != null)
            {
                LoadSceneParam.Instance.isDungeonGotoTitle = true;
                SceneManager.Instance.LoadScene("TestMain");
                return;
            }
            SceneManager.Instance.SetScene(new TitleSceneController(), SceneManager.FadeType.Black);
        }

        public void ExitButton_Click()
        {
            GameManager.Instance.SystemCore.Check_Exit();
        }

        public void DeleteFile(string path)
        {
            if (global::System.IO.File.Exists(path))
            {
                global::System.IO.File.Delete(path);
            }
        }
    }
}

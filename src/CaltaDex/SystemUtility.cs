using CaltaDex.AdvSystem;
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

        /// <summary>To the title screen; every scene on the stack goes.</summary>
        public void TitleButton_Click()
        {
            StatusManager.isSceneFromTitle = false;
            StatusManager.isSceneFromGame = false;
            StatusManager.isGameDisplay = false;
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

using System.Collections.Generic;
using CaltaDex;
using CaltaDex.AdvSystem;
using UnityEngine;

namespace GuildMaster
{
    /// <summary>
    /// Helpers shared by the guild screens.
    /// </summary>
    public class SystemUtility_GuildMaster
    {
        /// <summary>
        /// The object under which a guild screen's prefab is created: the canvas the ADV screens
        /// use too.
        /// </summary>
        public static GameObject GetScenePrefabParent()
        {
            return GameManager.Instance.CanvasManager.GetCanvasObject();
        }

        /// <summary>
        /// Leaves the current guild screen for the one it was opened from, through the scene
        /// stack, with a black fade. From the guild hub itself (nothing opened over it, e.g. the
        /// week advanced with nothing to report) the hub is shown anew.
        /// </summary>
        public static void SceneBack()
        {
            if (SceneManager.Instance.isSubScene)
            {
                SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.Black);
            }
            else
            {
                SceneManager.Instance.SetScene(new GuildSceneController(), SceneManager.FadeType.Black);
            }
        }

        /// <summary>
        /// One entry of the list, each equally likely. Random.Range with ints excludes the upper
        /// bound, so every index 0 to Count - 1 can come up.
        /// </summary>
        public static T RandomChoice<T>(List<T> list)
        {
            return list[Random.Range(0, list.Count)];
        }
    }
}

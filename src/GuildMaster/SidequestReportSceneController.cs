/*
 * Adapts a SidequestReportController to the SceneBase lifecycle. Create builds the controller
 * under the scene prefab parent and starts loading the side quest scene textures; the other
 * overrides then forward to that one instance. Create has to run first, since only UpdateScene
 * checks for a null controller.
 */
using CaltaDex.AdvSystem;
using DG.Tweening;
using UnityEngine;

namespace GuildMaster
{
    /// <summary>
    /// Scene wrapper that owns one SidequestReportController (the side quest results of the week).
    /// </summary>
    public class SidequestReportSceneController : SceneBase
    {
        private SidequestReportController controller;

        public override void Create()
        {
            controller = UIManager.Create<SidequestReportController>(SystemUtility_GuildMaster.GetScenePrefabParent(), "SidequestReportSceneController", string.Empty, false);

            LoadSceneTexture loadtex = new LoadSceneTexture();
            loadtex.SideQuest();
        }

        public override void Initialize()
        {
            controller.Initialize();
        }

        public override void UpdateScene()
        {
            if (controller != null)
            {
                controller.UpdateScene();
            }
        }

        public override void Destroy()
        {
            Object.Destroy(controller.gameObject);
        }

        public override CanvasGroup GetCanvasGroup()
        {
            return controller.GetComponent<CanvasGroup>();
        }

        public override Tweener Fade(float endValue, float duration)
        {
            CanvasGroup canvasGroup = controller.GetComponent<CanvasGroup>();
            // Fading fully in or out first snaps to the opposite extreme, so the tween always
            // covers the whole range; any other end value tweens from the current alpha, for
            // example from 0.4 to 0.5.
            if (endValue == 1.0f)
            {
                canvasGroup.alpha = 0.0f;
            }
            else if (endValue == 0.0f)
            {
                canvasGroup.alpha = 1.0f;
            }
            return canvasGroup.DOFade(endValue, duration);
        }

        public override void SetActive(bool flag)
        {
            controller.SetActive(flag);
        }

        public override bool GetActive()
        {
            return controller.gameObject.activeSelf;
        }
    }
}

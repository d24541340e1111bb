/*
 * Wraps the quest report screen in the SceneBase interface that SceneManager drives. Create
 * instantiates the QuestReportController prefab and loads quest textures, and Initialize forwards
 * to the controller. Every later override acts on the controller made in Create, so Create must
 * run first.
 */
using System;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;
namespace GuildMaster
{
    public class QuestReportSceneController : SceneBase
    {
        private QuestReportController controller;

        public override void Create()
        {
            // The prefab is created under the shared scene parent under the name
            // QuestReportSceneController.
            controller = UIManager.Create<QuestReportController>(SystemUtility_GuildMaster.GetScenePrefabParent(), "QuestReportSceneController", string.Empty, false);

            LoadSceneTexture loadtex = new LoadSceneTexture();
            loadtex.Quest();
        }

        public override void Initialize()
        {
            controller.Initialize();
        }

        public override void UpdateScene()
        {
            // UpdateScene is the only override that checks for a missing controller; the others
            // assume Create has run.
            if (controller != null)
            {
                controller.UpdateScene();
            }
        }

        public override void Destroy()
        {
            UnityEngine.Object.Destroy(controller.gameObject);
        }

        public override CanvasGroup GetCanvasGroup()
        {
            return controller.GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// A fade to 1 first sets alpha to 0 and a fade to 0 first sets it to 1, so each fade
        /// covers the full range; other end values fade from the current alpha.
        /// </summary>
        public override Tweener Fade(float endValue, float duration)
        {
            CanvasGroup group = controller.GetComponent<CanvasGroup>();
            if (endValue == 1.0f)
            {
                group.alpha = 0.0f;
            }
            else if (endValue == 0.0f)
            {
                group.alpha = 1.0f;
            }
            return group.DOFade(endValue, duration);
        }

        public override void SetActive(bool flag)
        {
            controller.SetActive(flag);
        }

        public override bool GetActive()
        {
            // Reports the controller object's own active flag, not whether its parents are active.
            return controller.gameObject.activeSelf;
        }
    }
}

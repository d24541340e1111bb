/*
 * Hosts the debug screen's DebugScreenController as a SceneBase scene. Create only instantiates
 * the controller on the canvas and loads no sprite set. Every other member passes straight through
 * to that controller.
 */
using UnityEngine;
using DG.Tweening;
using CaltaDex.UI;

namespace CaltaDex.AdvSystem
{
    public class DebugScreenSceneController : SceneBase
    {
        private DebugScreenController controller;

        public override void Create()
        {
            controller = UIManager.Create<DebugScreenController>(GameManager.Instance.CanvasManager.GetCanvasObject(),
                "DebugSceneController", string.Empty, false);
        }

        public override void Initialize()
        {
            controller.Initialize();
        }

        public override void UpdateScene()
        {
            controller.UpdateScene();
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
            // For Fade(1, d), alpha jumps to 0 and tweens up to 1 over d seconds, and Fade(0, d)
            // mirrors this from 1 down to 0. Other targets start from the current alpha.
            var canvasGroup = controller.GetComponent<CanvasGroup>();
            if (endValue == 1)
            {
                canvasGroup.alpha = 0;
            }
            else if (endValue == 0)
            {
                canvasGroup.alpha = 1;
            }
            return controller.GetComponent<CanvasGroup>().DOFade(endValue, duration);
        }

        public override void SetActive(bool flag)
        {
            controller.gameObject.SetActive(flag);
        }

        public override bool GetActive()
        {
            return controller.gameObject.activeSelf;
        }
    }
}

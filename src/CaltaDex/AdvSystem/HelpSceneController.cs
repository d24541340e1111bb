/*
 * Wraps the help screen's HelpController in the SceneBase interface. Create places the controller
 * on the canvas and loads the help sprites. Initialization, per-frame updates, fading, visibility
 * and destruction all forward to that one controller, which is null until Create runs.
 */
using UnityEngine;
using DG.Tweening;
using CaltaDex.UI;

namespace CaltaDex.AdvSystem
{
    public class HelpSceneController : SceneBase
    {
        private HelpController controller;

        public override void Create()
        {
            controller = UIManager.Create<HelpController>(GameManager.Instance.CanvasManager.GetCanvasObject(),
                "HelpSceneController", string.Empty, false);
            var loadSprites = new LoadSprites();
            loadSprites.HelpSceneSprites();
        }

        public override void Initialize()
        {
            controller.Initialize();
        }

        public override void UpdateScene()
        {
            controller.UpdateScene();
        }
        
        public override CanvasGroup GetCanvasGroup()
        {
            return controller.GetComponent<CanvasGroup>();
        }

        public override void Destroy()
        {
            Object.Destroy(controller.gameObject);
        }

        public override Tweener Fade(float endValue, float duration)
        {
            // For targets 0 and 1, the starting alpha is forced to the opposite value, so a
            // fade-in never begins partly visible. The returned tween lets the caller wait for or
            // chain the fade.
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

/*
 * Wraps the title screen as a scene on SceneManager's stack. Create loads the title sprites, then
 * builds the TitleController under the shared canvas. The other members pass their calls on to
 * that controller's object and its CanvasGroup.
 */
using UnityEngine;
using DG.Tweening;
using CaltaDex.UI;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// Scene wrapper for the title screen. Its sprites are loaded by the boot screen before it;
    /// coming back to the title loads them again.
    /// </summary>
    public class TitleSceneController : SceneBase
    {
        private TitleController controller;

        public override void Create()
        {
            // Sprites load before the controller is built, so each Create (a first show or a later
            // Renew) loads them again.
            var loadSprites = new LoadSprites();
            loadSprites.TitleSceneSprites();
            controller = UIManager.Create<TitleController>(GameManager.Instance.CanvasManager.GetCanvasObject(),
                "TitleController", string.Empty, false);
        }

        public override void Initialize()
        {
            controller.Initialize();
        }

        public override void UpdateScene()
        {
            // Skips frames that come before Create has set the controller.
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
            var canvasGroup = controller.GetComponent<CanvasGroup>();
            // Sets the start alpha so a show or hide runs from the far end. Fade(1, 0.5) sets
            // alpha 0, then tweens to 1 over 0.5 seconds. Other end values tween from the current
            // alpha.
            if (endValue == 1)
            {
                canvasGroup.alpha = 0;
            }
            else if (endValue == 0)
            {
                canvasGroup.alpha = 1;
            }
            return canvasGroup.DOFade(endValue, duration);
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

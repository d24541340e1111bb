/*
 * Backs the backlog screen with a BacklogController behind the SceneBase interface. Create
 * instantiates the controller on the canvas and loads the backlog sprites without clearing sprites
 * already loaded. Initialize, Destroy, fading and visibility all go through that controller;
 * per-frame updates are not passed on.
 */
using UnityEngine;
using DG.Tweening;
using CaltaDex.UI;

namespace CaltaDex.AdvSystem
{
    public class BacklogSceneController : SceneBase
    {
        private BacklogController controller;

        public override void Create()
        {
            controller = UIManager.Create<BacklogController>(GameManager.Instance.CanvasManager.GetCanvasObject(),
            "BacklogController", string.Empty, false);
            var loadSprites = new LoadSprites();
            loadSprites.BacklogSceneSprites();
        }

        public override void Initialize()
        {
            controller.Initialize();
        }

        public override void UpdateScene()
        {

        }

        public override void Destroy()
        {
            Object.Destroy(controller.gameObject);
        }

        public override CanvasGroup GetCanvasGroup()
        {
            return controller.GetComponent<CanvasGroup>();
        }

        public override void SetActive(bool flag)
        {
            controller.gameObject.SetActive(flag);
        }

        public override Tweener Fade(float endValue, float duration)
        {
            var canvasGroup = controller.GetComponent<CanvasGroup>();
            // Fade(0, d) first forces alpha to 1, so the tween runs from opaque to clear. Targets
            // other than 0 or 1 start from whatever alpha is current.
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

        public override bool GetActive()
        {
            return controller.gameObject.activeSelf;
        }
    }
}

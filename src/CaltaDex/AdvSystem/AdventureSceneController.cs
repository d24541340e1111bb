/*
 * Puts an AdventureController UI object behind the SceneBase interface so the scene manager can
 * create, update, fade, show and destroy it. Create builds the controller under the canvas, clears
 * all loaded sprites through the ResourceManager object, and then loads the adventure sprites. The
 * other members forward to that controller, so Create has to run first.
 */
using UnityEngine;
using DG.Tweening;
using CaltaDex.UI;

namespace CaltaDex.AdvSystem
{
    public class AdventureSceneController : SceneBase
    {
        private AdventureController controller;

        public override void Create()
        {
            controller = UIManager.Create<AdventureController>(GameManager.Instance.CanvasManager.GetCanvasObject(),
                "AdventureSceneController", string.Empty, false);
            var resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
            resourceManager.AllSpriteRemove();
            var loadSprites = new LoadSprites();
            loadSprites.AdventureSceneSprites();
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
            var canvasGroup = controller.GetComponent<CanvasGroup>();
            // Presetting alpha makes a fade to 1 start fully transparent and a fade to 0 start
            // fully opaque. For example, Fade(1, 0.5f) goes from 0 to 1 in half a second. Any
            // other target fades from the current alpha.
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

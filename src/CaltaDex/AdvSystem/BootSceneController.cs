/*
 * Hosts the boot screen's BootController as a SceneBase scene. Create places the controller on the
 * canvas and loads the title-scene sprite set, and the remaining members forward to it.
 */
using UnityEngine;
using DG.Tweening;
using CaltaDex.UI;

namespace CaltaDex.AdvSystem
{
    public class BootSceneController : SceneBase
    {
        private BootController controller;

        public override void Create()
        {
            controller = UIManager.Create<BootController>(GameManager.Instance.CanvasManager.GetCanvasObject(),
                "BootController", string.Empty, false);
            var loadSprites = new LoadSprites();
            loadSprites.TitleSceneSprites();
        }

        public override void Initialize()
        {
            controller.Initialize();
        }
        
        public override void UpdateScene()
        {
            // The null check lets the scene manager tick this scene before Create has assigned the
            // controller.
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
            // A target of 1 resets alpha to 0 first, so the fade-in starts invisible.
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

        /// <summary>
        /// Visibility is set through BootController.SetActive instead of directly on the
        /// GameObject, while GetActive still reads the GameObject's own activeSelf.
        /// </summary>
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

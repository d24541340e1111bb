/*
 * Wraps the shop screen's ShopController as a scene: Create builds it from a prefab and loads the
 * shop textures, and the other overrides forward update, activation, fading and destruction to it.
 * Create must run first, because every other method except UpdateScene reads controller without a
 * null check.
 */
using UnityEngine;
using DG.Tweening;
using CaltaDex.AdvSystem;

namespace GuildMaster
{
	public class ShopSceneController : SceneBase
	{
		private ShopController controller;

		public ShopSceneController()
		{
        }

        public override void Create()
        {
            controller = UIManager.Create <ShopController>(SystemUtility_GuildMaster.GetScenePrefabParent(), "ShopSceneController");
            var textureLoad = new LoadSceneTexture();
            textureLoad.Shop();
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
			var canvasGroup = controller.GetComponent<CanvasGroup>();
            // A fade to 1 restarts from fully transparent and a fade to 0 restarts from fully
            // opaque; any other end value tweens from the current alpha.
            if (endValue == 1.0f)
            {
                canvasGroup.alpha = 0.0f;
            }
            else if (endValue == 0.0f)
            {
                canvasGroup.alpha = 1.0f;
            }
            return DOTweenModuleUI.DOFade(canvasGroup, endValue, duration);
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

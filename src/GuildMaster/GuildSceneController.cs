/*
 * Scene wrapper for the guild screen. Create clears loaded sprites, loads the guild textures and
 * builds the GuildController. Every other lifecycle call forwards to that controller, so Create
 * must run first. UpdateScene is the only method that checks for a null controller.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CaltaDex;
using CaltaDex.UI;

namespace GuildMaster
{
    /// <summary>
    /// ギルドのシーンコントローラ
    /// </summary>
    public class GuildSceneController : CaltaDex.AdvSystem.SceneBase
    {
        GuildController controller = null;

        public override void Create()
        {
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
            // Sprites are cleared before the guild textures are loaded.
            resourceManager.AllSpriteRemove();

            LoadSceneTexture texture_resouce = new LoadSceneTexture();
            texture_resouce.Guild();

            controller = UIManager.Create<GuildController>(
				SystemUtility_GuildMaster.GetScenePrefabParent(),
				"GuildSceneController");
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
            // Destroys the controller's whole GameObject, together with the UI under it.
            GameObject.Destroy(controller.gameObject);
        }

        public override CanvasGroup GetCanvasGroup()
        {
            return controller.GetComponent<CanvasGroup>();
        }

        public override DG.Tweening.Tweener Fade(float endValue, float duration)
        {
            CanvasGroup canvasGroup = controller.GetComponent<CanvasGroup>();
            // Alpha is first set to the opposite end, so a fade to 1 starts from 0 and a fade to 0
            // starts from 1. Any other target fades from the current alpha.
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
            controller.SetActive(flag);
        }

        public override bool GetActive()
        {
            return controller.gameObject.activeSelf;
        }
    }
}

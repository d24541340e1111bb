/*
 * Creates the adventurer detail controller from its prefab, loads the textures it needs and
 * forwards SceneBase lifecycle calls to it. Create must run before the other overrides, since all
 * except UpdateScene use controller without a null check.
 */
using UnityEngine;
using CaltaDex;
using CaltaDex.AdvSystem;
using DG.Tweening;

namespace GuildMaster
{
    public class AdventurerDetailSceneController : SceneBase
    {
        private AdventurerDetailController controller;

        public AdventurerDetailSceneController() { }

        public override void Create()
        {
            controller = UIManager.Create<AdventurerDetailController>(SystemUtility_GuildMaster.GetScenePrefabParent(), "AdventureDetailController", string.Empty, false);
            // Loads the adventurer and adventurer-detail textures while the scene is being
            // created.
            LoadSceneTexture load = new LoadSceneTexture();
            load.AdvChara();
            load.AdvCharaDetail();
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
            // For a full fade-in the alpha is set to 0 first, and for a full fade-out it is set to
            // 1, so the tween covers the whole range. Any other endValue tweens from the current
            // alpha.
            if (endValue == 1f)
            {
                canvasGroup.alpha = 0;
            }
            else if (endValue == 0f)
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

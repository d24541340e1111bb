/*
 * Scene wrapper that instantiates the adventurer list prefab and passes the scene lifecycle calls
 * on to its controller.
 */
namespace GuildMaster
{
    using CaltaDex;
    using CaltaDex.AdvSystem;
    using DG.Tweening;
    using System;
    using UnityEngine;

    public class AdventurerListSceneController : SceneBase
    {
        private AdventurerListController controller;

        /// <summary>
        /// Create must run before every other member, since they all use the controller it stores.
        /// It also loads the adventurer portrait and held-item icon textures.
        /// </summary>
        public override void Create()
        {
            this.controller = UIManager.Create<AdventurerListController>(SystemUtility_GuildMaster.GetScenePrefabParent(), "AdventurerListSceneController", string.Empty, false);
            LoadSceneTexture texture = new LoadSceneTexture();
            texture.AdvChara();
            texture.HoldItemIcon();
        }

        public override void Destroy()
        {
            UnityEngine.Object.Destroy(this.controller.gameObject);
        }

        /// <summary>
        /// For a fade to exactly 1 or 0, the alpha first snaps to the opposite end, so the tween
        /// covers the full range. Other targets tween from the current alpha.
        /// </summary>
        public override Tweener Fade(float endValue, float duration)
        {
            CanvasGroup component = this.controller.GetComponent<CanvasGroup>();
            if (endValue == 1f)
            {
                component.alpha = 0f;
            }
            else if (endValue == 0f)
            {
                component.alpha = 1f;
            }
            return component.DOFade(endValue, duration);
        }

        public override bool GetActive() => 
            this.controller.gameObject.activeSelf;

        public override CanvasGroup GetCanvasGroup() => 
            this.controller.GetComponent<CanvasGroup>();

        public override void Initialize()
        {
            this.controller.Initialize();
        }

        public override void SetActive(bool flag)
        {
            this.controller.SetActive(flag);
        }

        /// <summary>
        /// Unlike the other members, this one checks for a null controller first.
        /// </summary>
        public override void UpdateScene()
        {
            if (this.controller != null)
            {
                this.controller.UpdateScene();
            }
        }
    }
}

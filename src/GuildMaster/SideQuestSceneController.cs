/*
 * Scene wrapper that owns one SideQuestController. Create builds it from the SideQuestController
 * prefab under the scene prefab parent and loads the side-quest textures. Initialize must follow
 * Create, because it and every other member except UpdateScene use the controller without a null
 * check. UpdateScene, Destroy, SetActive and the canvas-group members all pass through to the
 * controller's object.
 */
using UnityEngine;
using CaltaDex;
using CaltaDex.UI;
using CaltaDex.AdvSystem;
using DG.Tweening;
using GuildMaster;

/// <summary>
/// サイドクエストのシーンコントローラ
/// </summary>
namespace GuildMaster
{
    public class SideQuestSceneController : SceneBase
    {
        private SideQuestController controller;

        public SideQuestSceneController()
        {

        }

        public override void Create()
        {
            this.controller = UIManager.Create<SideQuestController>(
                SystemUtility_GuildMaster.GetScenePrefabParent(),
                "SideQuestController");
            LoadSceneTexture loadSceneTexture = new LoadSceneTexture();
            loadSceneTexture.SideQuest();
        }

        public override void Initialize()
        {
            this.controller.Initialize();
        }

        public override void UpdateScene()
        {
            if (this.controller != null)
            {
                this.controller.UpdateScene();
            }
        }

        public override void Destroy()
        {
            Object.Destroy(this.controller.gameObject);
        }

        public override CanvasGroup GetCanvasGroup()
        {
            return this.controller.GetComponent<CanvasGroup>();
        }

        public override Tweener Fade(float endValue, float duration)
        {
            var canvasGroup = this.controller.GetComponent<CanvasGroup>();
            // Fading in always starts from alpha 0 and fading out from 1; any other target fades
            // from the current alpha.
            if (endValue == 1.0f)
            {
                canvasGroup.alpha = 0.0f;
            }
            else if (endValue == 0.0f)
            {
                canvasGroup.alpha = 1.0f;
            }
            // Returns the DOTween tweener so the caller can track or chain the fade.
            return canvasGroup.DOFade(endValue, duration);
        }

        public override void SetActive(bool flag)
        {
            this.controller.SetActive(flag);
        }

        public override bool GetActive()
        {
            return this.controller.gameObject.activeSelf;
        }
    }
}

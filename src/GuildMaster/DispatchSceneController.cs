/*
 * Connects the dispatch screen to the SceneBase lifecycle by forwarding each call to a
 * DispatchController built in Create. Create must run before Initialize and the other overrides,
 * because only UpdateScene handles a null controller.
 */
using UnityEngine;
using DG.Tweening;
using CaltaDex.UI;
using CaltaDex.AdvSystem;

namespace GuildMaster
{
    public class DispatchSceneController : SceneBase
    {
        private DispatchController controller;

        public DispatchSceneController()
        {
        }

        public override void Create ()
        {
            //UI生成
            controller = UIManager.Create<DispatchController>(SystemUtility_GuildMaster.GetScenePrefabParent(), "DispatchSceneController", string.Empty, false);
 
            //テクスチャの読み込み
            LoadSceneTexture sceneTexture = new LoadSceneTexture();
            // Loads the adventure-character and quest textures this screen uses.
            sceneTexture.AdvChara();
            sceneTexture.Quest();

        }

        public override void Initialize ()
        {
            controller.Initialize();
        }

        public override void UpdateScene ()
        {
            if(controller != null)
			{
				controller.UpdateScene ();
			}
        }

        public override void Destroy ()
		{
			Object.Destroy (controller.gameObject);
		}

		public override CanvasGroup GetCanvasGroup ()
		{
			return controller.GetComponent<CanvasGroup> ();
		}

		/// <summary>
		/// When fading fully in or out, sets the start alpha to the opposite end, so a fade to 1
		/// always starts from 0 and a fade to 0 from 1. Any other target fades from the current
		/// alpha. The returned DOTween tweener lets the caller chain on it or wait for it.
		/// </summary>
		public override Tweener Fade (float endValue, float duration)
		{
			CanvasGroup canvasGroup = controller.GetComponent<CanvasGroup> ();
			if (endValue == 1) {
				canvasGroup.alpha = 0;
			} else if (endValue == 0) {
				canvasGroup.alpha = 1;
			}
			return canvasGroup.DOFade (endValue, duration);
		}

		public override void SetActive (bool flag)
		{
            controller.SetActive(flag);
		}

		public override bool GetActive ()
		{
			return controller.gameObject.activeSelf;
		}
    }
}

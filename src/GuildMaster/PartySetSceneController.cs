/*
 * Connects the party setting screen to the scene system. Create builds the PartySetController
 * object and loads the quest and character textures. Initialize, UpdateScene, Destroy, SetActive
 * and fading all forward to that object's methods or components. Create must run before any other
 * override, since only UpdateScene and Destroy check for a null controller.
 */
using CaltaDex;
using CaltaDex.AdvSystem;
using UnityEngine;
using DG.Tweening;

namespace GuildMaster
{
    /// <summary>
    /// 　パーティ設定画面のシーンコントローラー
    /// </summary>
    public class PartySetSceneController : SceneBase
    {
        //パーティ設定画面のコントローラー
        private PartySetController controller = null;

        /// <summary>
        /// 　オーバーライド
        /// </summary>
        public override void Create()
        {
            controller = UIManager.Create<PartySetController>(SystemUtility_GuildMaster.GetScenePrefabParent(), "PartySetSceneController");

            //クエストの受付時に使用するテクスチャを読み込みます
            LoadSceneTexture load = new LoadSceneTexture();
            load.Quest();
            load.AdvChara();
        }

        /// <summary>
        /// パーティ設定画面のUIの初期化処理
        /// </summary>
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
            if (controller != null)
            {
                GameObject.Destroy(controller.gameObject);
            }
        }

        public override CanvasGroup GetCanvasGroup()
        {
            return controller.GetComponent<CanvasGroup>();
        }
        /// <summary>
        /// When fading to 1 the alpha first jumps to 0, and when fading to 0 it first jumps to 1.
        /// Any other end value fades from the current alpha. DOFade returns the tween so the caller
        /// can chain or wait on it.
        /// </summary>
        public override DG.Tweening.Tweener Fade(float endValue, float duration)
        {
            CanvasGroup canvas = controller.GetComponent<CanvasGroup>();
		
            // 終了値が1.0fは、始端値を0.0fにして、表面化
            if (endValue == 1.0f)
            {
                canvas.alpha = 0.0f;
            }
            // 終了値が0.0fは、始端値を1.0fにして、裏面化
            else if (endValue == 0.0f)
            {
                canvas.alpha = 1.0f;
            }
            return canvas.DOFade(endValue, duration);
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

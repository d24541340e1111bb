/*
 * Wraps an ItemListController as a scene. Create instantiates it and preloads the item textures,
 * Initialize runs the controller's setup, and Destroy removes its GameObject, which triggers the
 * controller's OnDestroy clearing of the item icons. Create must come before the other calls,
 * because all of them except UpdateScene use the controller field that it assigns without a null
 * check.
 */
namespace GuildMaster
{
    using CaltaDex;
    using CaltaDex.AdvSystem;
    using DG.Tweening;
    using UnityEngine;

    /// <summary>
    /// ItemListSceneControllerクラス
    /// </summary>
    public class ItemListSceneController : SceneBase
    {
        private ItemListController controller;
        /// <summary>
        /// Createメソッド
        /// </summary>
        public override void Create()
        {
            controller = UIManager.Create<ItemListController>(SystemUtility_GuildMaster.GetScenePrefabParent(), "ItemListSceneController", string.Empty, false);
            // テクスチャプール
            LoadSceneTexture loadSceneTexture = new LoadSceneTexture();
            loadSceneTexture.Item();            
        }

        /// <summary>
        /// Initializeメソッド
        /// </summary>
        public override void Initialize()
        {
            controller.Initialize();
        }

        /// <summary>
        /// シーンを更新する
        /// </summary>
        public override void UpdateScene()
        {
            if (controller != null) { controller.UpdateScene(); }
        }

        /// <summary>
        /// Sceneを破棄する
        /// </summary>
        public override void Destroy()
        {
            Object.Destroy(controller.gameObject);
        }

        /// <summary>
        /// CanvasGroupを取得する
        /// </summary>
        /// <returns>The canvas group.</returns>
        public override CanvasGroup GetCanvasGroup()
        {
            return controller.GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// fadeアニメを行う
        /// </summary>
        /// <returns>The fade.</returns>
        /// <param name="endValue">End value.</param>
        /// <param name="duration">Duration.</param>
        public override Tweener Fade(float endValue, float duration)
        {
            CanvasGroup cg = controller.GetComponent<CanvasGroup>();

            // Fading in to 1 starts from 0 and fading out to 0 starts from 1; any other end value
            // fades from the current alpha.
            if (endValue == 1.0f)
            {
                cg.alpha = 0;
            }
            else if (endValue == 0.0f)
            {
                cg.alpha = 1;
            }

            // DOTween's DOFade returns the tween, so the caller can chain onto it or wait for it.
            return cg.DOFade(endValue, duration);
        }

        /// <summary>
        /// SetActiveメソッド
        /// </summary>
        public override void SetActive(bool flag)
        {
            controller.SetActive(flag);
        }

        /// <summary>
        /// GetActiveメソッド
        /// </summary>
        public override bool GetActive()
        {
            // activeSelf reports the object's own flag, not whether one of its parents is
            // inactive.
            return controller.gameObject.activeSelf;
        }
    }
}

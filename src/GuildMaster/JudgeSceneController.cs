/*
 * Adapts JudgeController to the scene lifecycle. Create loads the textures and spawns the
 * controller, and the other overrides forward to the controller or to its CanvasGroup. Create must
 * run first, because every other method except UpdateScene uses the controller field without a
 * null check.
 */
namespace GuildMaster
{
    using CaltaDex.AdvSystem;
    using DG.Tweening;
    using UnityEngine;
    using CaltaDex;

    /// <summary>
    /// 選別シーンコントローラー.
    /// </summary>
    public class JudgeSceneController : SceneBase
    {
        private JudgeController controller;

        /// <summary>
        /// シーン生成.
        /// </summary>
        public override void Create()
        {
            // The item and judge icon textures are loaded before the controller is spawned.
            LoadSceneTexture loadSceneTexture = new LoadSceneTexture();
            loadSceneTexture.Item();
            loadSceneTexture.JudgeItemIcon();

            // The prefab is named ItemListSceneController, and the created instance is returned as
            // a JudgeController.
            this.controller = UIManager.Create<JudgeController>(SystemUtility_GuildMaster.GetScenePrefabParent(), "ItemListSceneController", string.Empty, false);
        }

        /// <summary>
        /// シーンの初期化.
        /// </summary>
        public override void Initialize()
        {
            this.controller.Initialize();
        }

        /// <summary>
        /// 更新.
        /// </summary>
        public override void UpdateScene()
        {
            // Updates are skipped until Create has set the controller.
            if (this.controller != null)
            {
                this.controller.UpdateScene();
            }
        }

        /// <summary>
        /// 破棄.
        /// </summary>
        public override void Destroy()
        {
            // Destroying the game object also removes its children; the field keeps its reference.
            Object.Destroy(this.controller.gameObject);
        }

        /// <summary>
        /// CanvasGroup.
        /// </summary>
        /// <returns>CanvasGroup.</returns>
        public override CanvasGroup GetCanvasGroup()
        {
            return this.controller.GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// フェード.
        /// </summary>
        /// <param name="endValue">終了値.</param>
        /// <param name="duration">期間.</param>
        /// <returns>tween.</returns>
        public override Tweener Fade(float endValue, float duration)
        {
            // 透明度.
            CanvasGroup canvasGroup = this.controller.GetComponent<CanvasGroup>();

            // フェードインの場合
            if (endValue == 1.0f)
            {
                // 透明にしておく.
                canvasGroup.alpha = 0.0f;
            }

            // フェードアウトの場合
            else if (endValue == 0.0f)
            {
                // 不透明にしておく.
                canvasGroup.alpha = 1.0f;
            }

            // フェードイン・アウト処理.
            Tweener tweener = canvasGroup.DOFade(endValue, duration);

            // Only 1 and 0 preset the alpha; any other endValue tweens from the current alpha.
            // Example: Fade(1, 0.5f) sets alpha to 0, then tweens it to 1 over 0.5 seconds.
            return tweener;
        }

        /// <summary>
        /// キャンバスのアクティブ切り替え.
        /// </summary>
        /// <param name="flag">フラグ.</param>
        public override void SetActive(bool flag)
        {
            this.controller.SetActive(flag);
        }

        /// <summary>
        /// アクティブかどうか.
        /// </summary>
        /// <returns>アクティブフラグ.</returns>
        public override bool GetActive()
        {
            // activeSelf reports the object's own flag and ignores whether its parents are active.
            return this.controller.gameObject.activeSelf;
        }
    }
}

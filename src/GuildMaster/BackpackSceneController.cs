/*
 * Scene wrapper that owns one BackpackController. Create instantiates its prefab and preloads item
 * textures, Initialize sets the controller up, and UpdateScene forwards the per-frame call. The
 * remaining overrides expose the controller's canvas group, fade and active state. Create must run
 * before the other methods, since they all use the controller it makes.
 */
using UnityEngine;
using CaltaDex.AdvSystem;
using DG.Tweening;

namespace GuildMaster
{
    public class BackpackSceneController : SceneBase
    {
        private BackpackController controller;

        public override void Create()
        {
            GameObject parent = SystemUtility_GuildMaster.GetScenePrefabParent();


            // プレハブをインスタンス化してシーンを作る
            controller = UIManager.Create<BackpackController>
                (SystemUtility_GuildMaster.GetScenePrefabParent(), "BackpackController", string.Empty, false);

            // テクスチャを全てロードしてからシーンを始めないとテクスチャの変更に時間がかかる
            LoadSceneTexture loadSceneTexture = new LoadSceneTexture();
            loadSceneTexture.Item();
        }
        public override void Initialize()
        {
            controller.Initialize();
        }

        public override void UpdateScene()
        {
            // Guards per-frame calls made before Create has assigned the controller.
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

        /// <summary>
        /// シーンのフェードをかける
        /// </summary>
        /// <param name="endValue">0または1 0はフェードアウトで1はフェードイン</param>
        /// <param name="duration">フェードの時間</param>
        /// <returns>DOTweenのTweenerを返す</returns>
        public override DG.Tweening.Tweener Fade(float endValue, float duration)
        {
            CanvasGroup cg = controller.GetComponent<CanvasGroup>();
            // The starting alpha is forced to the opposite end, so a fade in always runs from 0
            // and a fade out from 1; any other endValue fades from the current alpha.
            if (endValue == 1)
            {
                cg.alpha = 0;
            }
            else if (endValue == 0)
            {
                cg.alpha = 1;
            }
            return cg.DOFade(endValue, duration);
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

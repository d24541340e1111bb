/*
 * Wraps an EmployDetailController so it can run as a scene. Create builds the controller's prefab
 * under the scene prefab parent and loads the textures it uses. Initialize must come after Create
 * because it calls into that controller. Every other override forwards to the controller's
 * GameObject or to its CanvasGroup, and Fade animates that CanvasGroup's alpha with a DOTween
 * tween.
 */
using System;
using UnityEngine;
using DG.Tweening;
using CaltaDex;
using CaltaDex.UI;
using CaltaDex.AdvSystem;

namespace GuildMaster
{
    /// <summary>
    /// ギルド詳細シーン制御コンポーネントクラス
    /// </summary>
    public class EmployDetailSceneController : SceneBase
    {
        /// <summary>
        /// Set in Create and used by every other override; each method except UpdateScene assumes
        /// it is already set.
        /// </summary>
        private EmployDetailController controller;

        /// <summary>
        /// ギルド詳細シーン制御コンポーネントクラスのコンストラクタ
        /// </summary>
        public EmployDetailSceneController()
        {

        }

        /// <summary>
        /// 生成
        /// </summary>
        public override void Create()
        {
            this.controller = UIManager.Create<EmployDetailController>(
                SystemUtility_GuildMaster.GetScenePrefabParent(), 
                "EmployDetailSceneController",
                string.Empty,
                false);
            //画像読み込み
            LoadSceneTexture loader = new LoadSceneTexture();
            // The three texture loads run on one new loader after the controller exists, each
            // loading one image set for this scene.
            loader.AdvCharaDetail();

            //装備していない装備アイコン読み込み(一時的に変更する可能性があるため切り替わるようになる前提)
            loader.HireCharaEquipItemIcon();

            //採用スキル画像読み込み
            loader.EmploymentSkillIcon();
        }

        /// <summary>
        /// 初期化(CreateとUpdateの間に実行)
        /// </summary>
        public override void Initialize()
        {            
            this.controller.Initialize();
        }

        /// <summary>
        /// シーンの制御
        /// </summary>
        public override void UpdateScene()
        {
            // UpdateScene is the only override that checks for a missing controller; the others
            // call into it directly.
            if (this.controller != null)
            {
                this.controller.UpdateScene();
            }
        }

        /// <summary>
        /// 破棄
        /// </summary>
        public override void Destroy()
        {
            UnityEngine.Object.Destroy(this.controller.gameObject);
        }

        /// <summary>
        /// CanvasGroupを取得する
        /// </summary>
        public override CanvasGroup GetCanvasGroup()
        {
            return this.controller.GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// フェードを行う
        /// </summary>
        /// <param name="endValue">透明度</param>
        /// <param name="duration">フェードする時間</param>
        public override Tweener Fade(float endValue, float duration)
        {
            CanvasGroup canvasGroup = this.controller.GetComponent<CanvasGroup>();

            // A fade to 1 first snaps alpha to 0, and a fade to 0 snaps it to 1, so each fade
            // starts from the opposite end; any other endValue tweens from the current alpha.
            // Example: Fade(1, 0.5f) runs alpha from 0 to 1 over half a second.
            if (endValue == 1)
            {
                canvasGroup.alpha = 0;
            }
            else if (endValue == 0)
            {
                canvasGroup.alpha = 1;
            }

            return DOTweenModuleUI.DOFade(canvasGroup, endValue, duration);
        }

        /// <summary>
        /// アクティブを設定する
        /// </summary>
        public override void SetActive(bool flag)
        {
            this.controller.SetActive(flag);
        }

        /// <summary>
        /// アクティブを取得する(アクティブ=true 非アクティブ=false)
        /// </summary>
        /// <returns>アクティブ状況</returns>
        public override bool GetActive()
        {
            // activeSelf reports only this object's own flag, so it can be true while a parent is
            // inactive.
            return this.controller.gameObject.activeSelf;
        }
    }
}

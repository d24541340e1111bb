/*
 * Scene wrapper that owns one DungeonSearchController: Create instantiates it under the scene
 * prefab parent and loads the quest textures, and every other override delegates to that
 * controller or its CanvasGroup. Create must run first, because every override except UpdateScene
 * uses the controller without a null check.
 */
using System;
using CaltaDex;
using CaltaDex.UI;
using CaltaDex.AdvSystem;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

namespace GuildMaster
{
	/// <summary>
	/// 依頼画面シーン
	/// </summary>
	public class DungeonSearchSceneController : SceneBase
	{
		private DungeonSearchController controller;

		/// <summary>
		/// 生成
		/// </summary>
		public override void Create()
		{
			controller	= UIManager.Create<DungeonSearchController>( SystemUtility_GuildMaster.GetScenePrefabParent(), "DungeonSearchController", String.Empty, false );
			//ロードテクスチャ
			LoadSceneTexture LoadSceneTexture = new LoadSceneTexture();
			LoadSceneTexture.Quest();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public override void Initialize()
		{
			controller.Initialize();
		}

		/// <summary>
		/// シーンの更新
		/// </summary>
		public override void UpdateScene()
		{
			if(controller != null)
			{
				controller.UpdateScene();
			}
		}

		/// <summary>
		/// 破棄
		/// </summary>
		public override void Destroy()
		{
			// Only the controller's game object is destroyed; its OnDestroy then clears the
			// controller's lists.
			GameObject.Destroy(controller.gameObject);
		}

		/// <summary>
		/// フェード用CanvasGroupの取得
		/// </summary>
		public override CanvasGroup GetCanvasGroup()
		{
			return controller.GetComponent<CanvasGroup>();
		}

		/// <summary>
		/// フェード
		/// </summary>
		public override Tweener Fade(float endValue, float duration)
		{
			CanvasGroup obj	= controller.GetComponent<CanvasGroup>();
			// Fading to 1 always starts from fully transparent and fading to 0 from fully opaque;
			// any other end value, such as Fade(0.5f, d), tweens from the current alpha.
			if(endValue == 1.0f)
			{
				obj.alpha	= 0.0f;
			}
			else if(endValue == 0.0f)
			{	
				obj.alpha	= 1.0f;
			}
			return obj.DOFade(endValue, duration);
		}
		/// <summary>
		/// シーンのアクティブを切り替え
		/// </summary>
		public override void SetActive(bool flag)
		{
			controller.SetActive(flag);
		}
		/// <summary>
		/// シーンのアクティブを取得
		/// </summary>
		public override bool GetActive()
		{
			return controller.gameObject.activeSelf;
		}
	}
}

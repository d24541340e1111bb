/*
 * Wraps the EmployController prefab as a scene: Create builds it and preloads character and icon
 * textures, and the scene system then drives initialization, updates, fading, visibility and
 * teardown through it.
 */
using UnityEngine;
using DG.Tweening;
using CaltaDex.AdvSystem;

namespace GuildMaster
{
	public class EmploySceneController : SceneBase
	{
		EmployController controller;

		/// <summary>
		/// Every other method except UpdateScene dereferences controller, so Create must run first.
		/// </summary>
		public override void Create()
		{
			controller = UIManager.Create<EmployController>(SystemUtility_GuildMaster.GetScenePrefabParent(), "EmploySceneController");

			LoadSceneTexture _loadSceneTexture = new LoadSceneTexture();

			_loadSceneTexture.AdvChara();
			_loadSceneTexture.HireCharaEquipItemIcon();
			_loadSceneTexture.EmploymentSmallSkillIcon();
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
			UnityEngine.Object.Destroy(controller.gameObject);
		}

		public override CanvasGroup GetCanvasGroup()
		{
			return controller.GetComponent<CanvasGroup>();
		}

		public override Tweener Fade(float endValue, float duration)
		{
			CanvasGroup cg = controller.GetComponent<CanvasGroup>();

			// An end value of exactly 1 or 0 first snaps alpha to the opposite end, so the fade
			// covers the full range; any other end value fades from the current alpha.
			if (endValue == 1f)
			{
				cg.alpha = 0f;
			}
			else if (endValue == 0f)
			{
				cg.alpha = 1f;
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

/*
 * Scene wrapper for the battle report: Create builds a BattleReportController under the scene
 * prefab parent and loads the report textures, and each later lifecycle call is forwarded to that
 * controller. Create must run first, since every other method except UpdateScene uses the
 * controller without checking it for null.
 */
using CaltaDex.AdvSystem;
using DG.Tweening;
using UnityEngine;

namespace GuildMaster
{
	public class BattleReportSceneController : SceneBase
	{
		BattleReportController controller = null;


		// メソッド定義

		// コントローラー作成とシーン関連イベントの登録
		public override void Create()
		{
			// コントローラー作成
			controller = UIManager.Create<BattleReportController>( SystemUtility_GuildMaster.GetScenePrefabParent(), "BattleReportSceneController", string.Empty, false );

			LoadSceneTexture texLoader = new LoadSceneTexture();
			texLoader.BattleReport();
		}


		// シーン初期化
		public override void Initialize()
		{
			// 初期化処理のメソッドを実行（個々のコントローラークラスで呼び出し）
			controller.Initialize();
		}


		// シーン更新
		public override void UpdateScene()
		{
			// 更新処理のメソッドを実行（個々のコントローラークラスで呼び出し）
			if( controller != null ) controller.UpdateScene();

		}


		// シーン後処理・削除
		public override void Destroy()
		{
			// シーンで作成した物の削除
			GameObject.Destroy( controller.gameObject );
		}


		// Canvas Groupを取得
		public override CanvasGroup GetCanvasGroup()
		{
			return controller.GetComponent<CanvasGroup>();
		}


		// Fade処理
		public override Tweener Fade( float endValue, float duration )
		{
			CanvasGroup canvasGroup = controller.GetComponent<CanvasGroup>();

			// A fade to fully shown starts from 0 and a fade to hidden starts from 1; any other
			// target tweens from the current alpha.
			if( endValue == 1.0f )
			{
				// 1にする場合は初めは0
				canvasGroup.alpha = 0.0f;
			}
			else if( endValue == 0.0f )
			{
				// 0にする場合は初めは1
				canvasGroup.alpha = 1.0f;
			}

			return canvasGroup.DOFade( endValue, duration );
		}


		// SetActive
		public override void SetActive( bool flag )
		{
			controller.SetActive( flag );
		}

		
		// ActiveState
		public override bool GetActive()
		{
			return controller.gameObject.activeSelf;
		}
	}
}

using UnityEngine;


namespace CaltaDex.UI
{
	/// <summary>
	/// Ambient系の音を鳴らすクラス
	/// </summary>
	public class AmbSeController : AudioControllerBase
	{
		/// <summary>
		/// 初期化
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			Debug.Log("AmbSeControllerInit");
		}

		/// <summary>
		/// 必要な物をセット
		/// </summary>
		public override void Setup()
		{
			// Each Setup call adds another AudioSource component and points soundSource at the
			// newest one.
			soundSource = gameObject.AddComponent<AudioSource>();
		}

		/// <summary>
		/// 最終的に再生する為のパラメータをセットする関数
		/// </summary>
		/// <param name="regFileName">ファイル名</param>
		/// <param name="regVolumeValue">音量</param>
		public void SetDataBasePram(string regFileName, int regVolumeValue)
		{
			// This only stores the values. Nothing is loaded or played here.
			this.regFileName = regFileName;
			this.regVolumeValue = regVolumeValue;
		}
	}
}

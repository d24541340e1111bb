using UnityEngine;

namespace CaltaDex.UI
{
	/// <summary>
	/// Sound用のクラスの基底
	/// </summary>
	public abstract class AudioControllerBase : MonoBehaviour
	{
		/// <summary>
		/// 自動再生フラグのenum
		/// </summary>
		public enum AutoPlayFlag
		{
			/// <summary>
			/// オフ
			/// </summary>
			Off = 0,
			/// <summary>
			/// オン
			/// </summary>
			On,
		}

		/// <summary>
		/// サウンド名(アッセットリスト)
		/// </summary>
		public string soundName;
		/// <summary>
		/// サウンドリソースのクリップ名
		/// </summary>
		public string soundClipName;
		/// <summary>
		/// サウンドソース
		/// </summary>
		public AudioSource soundSource;
		/// <summary>
		/// ポーズフラグ
		/// </summary>
		public bool isPauseFlag;
		/// <summary>
		/// パーセンテージフラグ
		/// </summary>
		public bool isPercenFlag;
		/// <summary>
		/// ボリューム値
		/// </summary>
		public int volumeValue;
		/// <summary>
		/// リピートフラグ
		/// </summary>
		public int repeatFlag;
		/// <summary>
		/// フェードタイム
		/// </summary>
		public int fadeTime;
		/// <summary>
		/// 自動再生フラグ
		/// </summary>
		public AutoPlayFlag autoPlay;

		/// <summary>
		/// 登録する際のファイル名
		/// </summary>
		public string regFileName;
		/// <summary>
		/// 登録する際のボリューム値
		/// </summary>
		public int regVolumeValue;
		/// <summary>
		/// ループ開始するまでの時間
		/// </summary>
		public int loopStartTime;
		/// <summary>
		/// ループフラグ
		/// </summary>
		public bool isLoopFlag;
		/// <summary>
		/// 再生を待つ時間
		/// </summary>
		public int waitTime;
		/// <summary>
		/// リピート回数
		/// </summary>
		public int repeatCount;

		/// <summary>
		/// 初期化
		/// </summary>
		public virtual void Initialize()
		{
			// waitTime and repeatCount are not reset here. They keep whatever values they already
			// had.
			this.soundName = string.Empty;
			this.soundClipName = string.Empty;
			// soundSource is cleared, so Setup must run after Initialize. In the other order,
			// SetIsMute, IsMute, IsPlaying and the time getters would hit a null source.
			this.soundSource = null;
			this.isPauseFlag = false;
			this.isPercenFlag = false;
			this.volumeValue = 0;
			this.repeatFlag = 0;
			this.fadeTime = 0;
			// Off is 0, the same as the enum's default value, so an unset field also reads as Off.
			this.autoPlay = AutoPlayFlag.Off;

			this.regFileName = string.Empty;
			this.regVolumeValue = 0;
			this.loopStartTime = 0;
			this.isLoopFlag = false;

			Debug.Log("SoundBaseInit!");
		}

		/// <summary>
		/// 必要な物をセット
		/// </summary>
		public abstract void Setup();

		/// <summary>
		/// 登録するファイル名をセットする
		/// </summary>
		/// <param name="regSoundName">ファイル名</param>
		public void SetRegFileName(string regSoundName)
		{
			this.regFileName = regSoundName;
		}

		/// <summary>
		/// 登録するボリューム値をセットする
		/// </summary>
		/// <param name="regVolumeValue">ボリューム値</param>
		public void SetRegVolumeValue(int regVolumeValue)
		{
			this.regVolumeValue = regVolumeValue;
		}

		/// <summary>
		/// ループ開始するまでの時間をセットする
		/// </summary>
		/// <param name="loopStartTime">ループ開始するまでの時間</param>
		public void SetLoopStartTime(int loopStartTime)
		{
			this.loopStartTime = loopStartTime;
		}

		/// <summary>
		/// ループフラグをセットする
		/// </summary>
		/// <param name="isLoopFlag">ループフラグ</param>
		public void SetIsLoopFlag(bool isLoopFlag)
		{
			this.isLoopFlag = isLoopFlag;
		}

		/// <summary>
		/// ボリュームをセットする
		/// </summary>
		/// <param name="volumeValue">ボリューム値</param>
		public void SetVolumeValue(int volumeValue)
		{
			this.volumeValue = volumeValue;
		}

		/// <summary>
		/// フェードタイムをセットする
		/// </summary>
		/// <param name="fadeTime">フェードタイム</param>
		public void SetFadeTime(int fadeTime)
		{
			this.fadeTime = fadeTime;
		}

		/// <summary>
		/// ミュートのフラグをセットする
		/// </summary>
		/// <param name="value">ミュート値</param>
		public void SetIsMute(bool value)
		{
			// This needs Setup to have assigned soundSource.
			this.soundSource.mute = value;
		}

		/// <summary>
		/// 再生時間を取得する
		/// </summary>
		/// <returns></returns>
		public float GetSoundPlayTime()
		{
			return this.soundSource.time;
		}

		/// <summary>
		/// サウンドの長さを取得する
		/// </summary>
		/// <returns></returns>
		public float GetSoundLength()
		{
			// This throws while no clip is assigned to the source.
			return this.soundSource.clip.length;
		}

		/// <summary>
		/// ミュート判定
		/// </summary>
		/// <returns></returns>
		public bool IsMute()
		{
			return this.soundSource.mute;
		}

		/// <summary>
		/// 再生しているかどうかを取得する
		/// </summary>
		/// <returns></returns>
		public bool IsPlaying()
		{
			return this.soundSource.isPlaying;
		}

		/// <summary>
		/// Seでリピートする回数をセット
		/// </summary>
		/// <param name="repeatValue"></param>
		public void SetRepeatCount(int repeatValue)
		{
			this.repeatCount = repeatValue;
		}
	}
}

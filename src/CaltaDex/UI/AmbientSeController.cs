/*
 * Plays one ambient sound effect on a single AudioSource that Init adds, driven through
 * AudioManager. A set-up method checks the file under the ambient folder, fetches its clip from
 * the sound resource manager, applies the player's mute and volume settings and passes the values
 * to the base class. PlayAmbientSE then plays with a fade-in and starts a coroutine that destroys
 * the clip once playback ends. Init must run before the set-up, play and volume methods, which all
 * use soundSource.
 */
using System.Collections;
using UnityEngine;


namespace CaltaDex.UI
{
	/// <summary>
	/// ClipManagerで管理するのが不便な為、先に削除する
	/// </summary>
	public class AmbientSeController : BaseSoundPlayer
	{
		/// <summary>
		/// サウンドの間借りしているディレクトリパス
		/// </summary>
		private const string AmbientSe_SoundPath = "/sound/amb/";


		/// <summary>
		/// サウンドソース
		/// </summary>
		private AudioSource soundSource;
		/// <summary>
		/// 再生し終わったSEの削除をしているコルーチン
		/// </summary>
		private Coroutine removeCoroutine;

		/// <summary>
		/// Configで変更する前の音量取得
		/// </summary>
		public float beforeVolume { get; private set; }


		/// <summary>
		/// 初期設定
		/// </summary>
		public void Init()
		{
			soundSource = gameObject.AddComponent<AudioSource>();
		}

		/// <summary>
		/// エディターへの登録はないのでTitleCenterから
		/// コンフィグへの登録・存在チェック
		/// </summary>
		public void TestAmbientSeSetUp(string regFile)
		{
			var sound_resource_manager = GameManager.Instance.SoundResourceManager;

			// 存在チェック
			if (!this.CheckAMBData(regFile))
			{
				// A missing file stops this source and keeps its old clip; CheckAMBData has
				// already set the no-data flag that AudioManager checks before volume, mute and
				// play calls.
				this.Stop(this.soundSource);
				return;
			}

			var clip = sound_resource_manager.GetAudioClip(regFile);

			// ConfigMuteCheck must come before ConfigVolume, which reads the muteFlag set here and
			// returns 0 when muted.
			muteFlag = this.ConfigMuteCheck();

			float volumeValue = this.ConfigVolume();

			this.soundSource.clip = clip;
			this.soundSource.volume = volumeValue;
			this.soundSource.time = 0f;

			SetSoundSourceParam(regFile, 0, volumeValue, 0f, false);
		}

		/// <summary>
		/// Advパート用
		/// </summary>
		/// <param name="soundName"></param>
		public void AdventureAmbSeSetUp(string soundName, int volumeValue, int fadeTime, int startTime)
		{
			var sound_resource_manager = GameManager.Instance.SoundResourceManager;

			// 存在チェック
			if (!this.CheckAMBData(soundName))
			{
				Stop(this.soundSource);
				return;
			}

			var clip = sound_resource_manager.GetAudioClip(soundName);

			muteFlag = this.ConfigMuteCheck();

			// The scene volume is on a 0–100 scale and scales the config volume: 50 with master 80
			// and ambient 50 gives 0.5 × 0.4 = 0.2.
			float volume = (volumeValue / 100f) * this.ConfigVolume();

			this.soundSource.clip = clip;
			this.soundSource.volume = volume;
			// startTime is whole seconds into the clip; this path loops, while the title path
			// leaves loop unchanged.
			this.soundSource.time = startTime;
			this.soundSource.loop = true;

			SetSoundSourceParam(soundName, fadeTime, volume, startTime, false);
		}



		/// <summary>
		/// 指定した音量まで変更する
		/// </summary>
		/// <param name="changeVolume"></param>
		public void ChangeVolumeAmbSE(float changeVolume)
		{
			if (soundSource.clip == null)
				return;

			// 100段階から指定して再生前に変更する
			float ambSeVolume = changeVolume / 100;

			// The config volumes are not applied here: 60 simply becomes 0.6.
			this.soundSource.volume = ambSeVolume;

			volumeValue = changeVolume;
		}

		/// <summary>
		/// ミュート（無音）
		/// </summary>
		/// <param name="_muteFlag"></param>
		public void ChangeMuteAmbSE(bool _muteFlag)
		{
			this.soundSource.mute = _muteFlag;
			muteFlag = _muteFlag;
			// Muting saves volumeValue in beforeVolume and unmuting writes it back to volumeValue;
			// only the source's mute changes, not its volume.
			if (_muteFlag)
			{
				//　ミュートON
				beforeVolume = this.volumeValue;
			}
			else
			{
				// ミュートOFF
				this.volumeValue = beforeVolume;
			}
		}

		/// <summary>
		/// loopにしないようにする処理
		/// </summary>
		public void PlayAmbientSE()
		{
			Play(soundSource);
			this.FadeIn(soundSource);
			this.removeCoroutine = StartCoroutine(RemoveClip());
		}

		/// <summary>
		/// ambientSE再生終了
		/// </summary>
		public void StopAmbientSE()
		{
			// Removazble is given to the fade-out, and the coroutine is stopped so RemoveClip does
			// not also destroy the clip when playback ends.
			FadeOut(Removazble, soundSource, null);
			if (this.removeCoroutine != null)
			{
				StopCoroutine(removeCoroutine);
			}
		}

		/// <summary>
		/// 削除処理
		/// </summary>
		private void Removazble()
		{
			var sound_resource_manager = GameManager.Instance.SoundResourceManager;
			sound_resource_manager.DestroyAudioClip(this.soundName);
		}

		/// <summary>
		/// 削除用
		/// </summary>
		/// <returns></returns>
		private IEnumerator RemoveClip()
		{
			// Checked each frame; the clip named by soundName is destroyed as soon as the source
			// stops playing.
			yield return new WaitUntil(() => !soundSource.isPlaying);

			var sound_resource_manager = GameManager.Instance.SoundResourceManager;
			sound_resource_manager.DestroyAudioClip(this.soundName);
			yield return null;
		}

		/// <summary>
		///  configの効果音がOFFならMuteになるか検索する
		/// </summary>
		/// <returns></returns>
		public bool ConfigMuteCheck()
		{
			// Either the ambient switch or the master switch being off mutes the source and
			// returns true; mute is cleared only when both are on.
			if (!CaltaDex.System.UserSaveData.UserConfig.Sound.isAmbient)
			{
				//　outならMute
				soundSource.mute = true;
				return true;
			}

			if (!CaltaDex.System.UserSaveData.UserConfig.Sound.isMasterVol)
			{
				// ゲーム内全体音量OFFならMute
				soundSource.mute = true;
				return true;
			}
			else
			{
				// それ以外はMuteを解除
				soundSource.mute = false;
				return false;
			}
		}


		/// <summary>
		/// 念のため用に作ってます
		/// </summary>
		public int FadeTime
		{
			set
			{
				fadeTime = value;
			}
			get
			{
				return fadeTime;
			}
		}
		/// <summary>
		/// コンフィグの音量を取得する
		/// </summary>
		private float ConfigVolume()
		{
			// 値はコンフィグ音量済み
			int masterNum = CaltaDex.System.UserSaveData.UserConfig.Sound.MasterVolValue;
			int ambientNum = CaltaDex.System.UserSaveData.UserConfig.Sound.AmbientValue;
			float volume = (masterNum / 100f) * (ambientNum / 100f);

			if (muteFlag)
			{
				volume = 0f;
			}

			return volume;
		}

		/// <summary>
		/// ファイルの存在の有無を確認する
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		private bool CheckAMBData(string fileName)
		{
			// A false result from the base class's SetAudioData marks this controller as having no
			// data.
			if (!SetAudioData(AmbientSe_SoundPath, fileName))
			{
				//　何もない場合は、ループさせないようにする
				NonDataFlag = true;
				string str = "AmbientSE：" + fileName + "がありませんでした";	// デバッグ用
				return false;
			}
			return true;
		}

		/// <summary>
		/// 再生しているSEがなければループをしないようにする
		/// </summary>
		public bool NonAMBDataFlag
		{
			get
			{
				return NonDataFlag;
			}
		}
	}
}

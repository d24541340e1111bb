using UnityEngine;
using UnityEngine.Audio;

namespace CaltaDex.UI
{
	/// <summary>
	/// サウンドをここで一括管理
	/// </summary>
	public class AudioManager : SingletonMonoBehaviour<AudioManager>
	{
		/// <summary>SE channel numbers (the channel passed to SeSetUp_ForGame / PlaySE / PlaySysSE)</summary>
		public enum AUDIO_TYPE
		{
			AUDIO_SE1 = 0,
		}
		/// <summary>System SE channel numbers (the channel passed to SysSeSetUp_ForGame / PlaySysSE)</summary>
		public enum SysSEType
		{
			Domestic = 0,
		}
		/// <summary>
		/// コントロール
		/// </summary>
		private AudioController controller;
		/// <summary>
		/// SEコントロール
		/// </summary>
		private SoundEffectController seController;
		/// <summary>
		/// SystemSEコントロール
		/// </summary>
		private SystemSeController sysSeController;
		/// <summary>
		/// AmbientSEコントロール
		/// </summary>
		private AmbientSeController ambSeController;
		/// <summary>
		/// Voiceコントロール
		/// </summary>
		private VoiceController voiceController;
		/// <summary>
		/// イントロループコントロール
		/// </summary>
		private IntroloopController introloopController;
		/// <summary>
		/// ミキサー
		/// </summary>
		public AudioMixer audioMixer;

		/// <summary>
		/// 初期化処理(BGM→SE→oto)
		/// </summary>
		public void Init()
		{
			// The mixer is reloaded from Resources on every Init call, and all controllers created
			// below share this one instance. The asset must exist at this path, or the next line
			// fails on null.
			audioMixer = Resources.Load<AudioMixer>("Audio/Mixer/AudioMixer");
			// Unscaled time keeps mixer updates running while Time.timeScale is zero, so faders
			// still move during a game pause.
			audioMixer.updateMode = AudioMixerUpdateMode.UnscaledTime;

			// Each controller is built only while its field is null. Calling Init again reuses the
			// existing children and creates no duplicates.
			if (this.controller == null)
			{
				// Each controller gets its own GameObject so its AudioSources and coroutines stay
				// separate from the other sound kinds.
				this.controller = new GameObject("AudioController").AddComponent<AudioController>();
				// Parenting under the manager lets DontDestroyOnLoad below carry every controller
				// across scene loads along with it.
				this.controller.transform.SetParent(transform);
				// The second argument is the name of the mixer group this controller is tied to.
				// BGM, SoundEffect, Voice and SystemSE each get their own group.
				this.controller.Init(audioMixer, "BGM");
			}
			if (this.seController == null)
			{
				this.seController = new GameObject("SoundEffectController").AddComponent<SoundEffectController>();
				this.seController.transform.SetParent(transform);
				this.seController.Init(audioMixer, "SoundEffect");
				// The Set…Controller call runs after Init, so it sees the mixer and group already
				// assigned.
				this.seController.SetSoundEffectController();
			}
			if (this.voiceController == null)
			{
				voiceController = new GameObject("VoiceController").AddComponent<VoiceController>();
				voiceController.transform.SetParent(transform);
				voiceController.Init(audioMixer, "Voice");
				voiceController.SetVoiceController();
			}
			if (this.sysSeController == null)
			{
				sysSeController = new GameObject("SystemSeController").AddComponent<SystemSeController>();
				sysSeController.transform.SetParent(transform);
				sysSeController.Init(audioMixer, "SystemSE");
				sysSeController.SetSysteSeController();
			}
			if (this.ambSeController == null)
			{
				ambSeController = new GameObject("AmbientSeController").AddComponent<AmbientSeController>();
				ambSeController.transform.SetParent(transform);
				// Ambient SE takes no mixer or group. Its Init only adds a single AudioSource.
				ambSeController.Init();
			}
			if (this.introloopController == null)
			{
				// No Init here. The clips it chooses from come from its public allIntroloop array,
				// and nothing here selects one until a Set…BGM call runs.
				introloopController = new GameObject("IntroloopController").AddComponent<IntroloopController>();
				introloopController.transform.SetParent(this.gameObject.transform);
			}

			// This runs last, after every controller is parented, so none is left behind on a
			// scene change.
			DontDestroyOnLoad(this.gameObject);
		}

		/// <summary>
		/// 全ての音を停止する
		/// </summary>
		public void AllStopSound(bool flag = false)
		{
			// When flag is true, BGM is cut without a fade. Otherwise StopBGM uses whatever
			// FadeTime the controller currently holds.
			if (flag)
			{
				this.ForcedStopBGM();
			}
			else
			{
				this.StopBGM();
			}
			// SE is refreshed rather than stopped. Ambient SE is not part of this method;
			// StopAmbSE handles it.
			RefleshSE();
			StopSysSE();
			StopVoice();
		}

		/// <summary>
		/// TitleのBGMでストリームが忘れた場合
		/// </summary>
		public void TitleSetUp()
		{
			this.controller.TitleSoundSetUp();
		}

		/// <summary>
		/// MusicGalleryのSetUp
		/// </summary>
		public void MusicGallerySetUp()
		{
			this.controller.MusicGallerySoundSetUp();
		}

		/// <summary>
		/// MusicGalleryで次に再生する楽曲に変わった場合(Play中のみ呼ぶ)
		/// </summary>
		/// <param name="nextName"></param>
		public void MusicGalleryChangeSound(string nextName)
		{
			this.controller.MusicGalleryChangeSound(nextName);
		}

		/// <summary>
		/// アドベンチャーパート用
		/// </summary>
		/// <param name="_soundName"></param>
		/// <param name="_fadeTime"></param>
		/// <param name="_volumeValue"></param>
		/// <param name="_loopStartTime"></param>
		/// <param name="_isLoop"></param>
		public void AdventureSetUp(string _soundName, int _fadeTime, float _volumeValue, int _loopStartTime, bool _isLoop)
		{
			controller.AdventureSoundSetUp(_soundName, _fadeTime, _volumeValue, _loopStartTime, _isLoop);
		}
		/// <summary>
		/// BgmSetUp(Storyのゲーム進行中のみ)
		/// </summary>
		/// <param name="_bgmData"></param>
		/// <param name="flag"></param>
		public void SetBgmData_ForGame(string _bgmData, bool flag = false)
		{
			this.controller.SetBGMData(_bgmData, flag);
		}

		/// <summary>
		/// Bgmの音量を変更する
		/// </summary>
		/// <param name="changeVolume">変更後の音量</param>
		public void ChangeVolumeBGM(float changeVolume)
		{
			// Like most BGM calls below, this does nothing while the controller reports no BGM
			// data. Calls made before any BGM is set are dropped without error.
			if (this.controller.NonBGMDataFlag)
				return;
			this.controller.ChangeVolumeBGM(changeVolume);
		}

		/// <summary>
		/// Bgmの音量をフェイドオーバー回数で指定された値に超変する
		/// </summary>
		/// <param name="changeVolume">変更後の音量</param>
		public void ChangeFadeVolumeBGM(int fadeTime, float changeVolume)
		{
			// fadeTime is passed in the int units the controller uses; it is not converted here.
			if (this.controller.NonBGMDataFlag)
				return;
			this.controller.ChangeFadeVolumeBGM(fadeTime, changeVolume);
		}
		/// <summary>
		/// config実行時にBGM音量を適応させる
		/// </summary>
		public void SetConfigVolumeBGM()
		{
			this.controller.SetConfigVolume();
		}

		/// <summary>
		/// Bgmの音をミュートにする
		/// </summary>
		/// <param name="muteFlag"></param>
		public void ChangeMuteBGM(bool muteFlag)
		{
			if (this.controller.NonBGMDataFlag)
				return;
			this.controller.ChangeMuteBGM(muteFlag);
		}

		/// <summary>
		/// アドベンチャー・ノベルパートで使用
		/// </summary>
		public void PlayBGM()
		{
			if (this.controller.NonBGMDataFlag)
				return;
			this.controller.PlayBGM(false);
		}

		/// <summary>
		/// ポーズ処理
		/// </summary>
		public void PauseBGM()
		{
			if (this.controller.NonBGMDataFlag)
				return;
			this.controller.PauseBGM();
		}
		/// <summary>
		/// ポーズ解除
		/// </summary>
		public void UnPauseBGM()
		{
			if (this.controller.NonBGMDataFlag)
				return;
			this.controller.UnPauseBGM();
		}

		/// <summary>
		/// A fadeTime of 0 keeps the controller's current FadeTime. Any other value overwrites it,
		/// and the new value also applies to later fades.
		/// </summary>
		public void StopBGM(int fadeTime = 0)
		{
			if (this.controller.NonBGMDataFlag)
				return;
			if (fadeTime != 0)
			{
				controller.FadeTime = fadeTime;
			}
			this.controller.StopBGM(false);
		}
		/// <summary>
		/// フェードしないで止める
		/// </summary>
		public void ForcedStopBGM()
		{
			if (this.controller.NonBGMDataFlag)
				return;
			// true selects the no-fade stop, the same path AllStopSound(true) uses.
			this.controller.StopBGM(true);
		}

		/// <summary>
		/// title用
		/// </summary>
		public void PlayLoopBGM()
		{
			if (this.controller.NonBGMDataFlag)
				return;

			this.controller.PlayLoopBGM(false);
		}


		/// <summary>
		/// allfowardDataの始まりのBgmを停止させないようにする処理
		/// </summary>
		public void PlayLoopBGM_ForGame()
		{
			if (this.controller.NonBGMDataFlag)
				return;
			// While the controller reports a BGM change in progress, this call does nothing, so
			// the track already playing is not restarted.
			if (this.controller.changeBGMFlag)
				return;
			// true marks the in-game path. The title path above passes false.
			this.controller.PlayLoopBGM(true);
		}

		/// <summary>
		/// BGMのタイトル名を取得する
		/// </summary>
		/// <returns></returns>
		public string BgmTitle()
		{
			return this.controller.bgmTitleName;
		}

		public void SeSetUp(int selectChannel, string regFile)
		{
			// No data-flag check before setup: setup is what loads the SE data in the first place.
			this.seController.SetUp(selectChannel, regFile);
		}

		/// <summary>
		/// 設定画面のみ使用
		/// </summary>
		/// <param name="regFile"></param>
		public void TestSeSetUp(string regFile)
		{
			this.seController.TestSeSetUp(regFile);
		}


		/// <summary>
		/// アドベンチャー用
		/// </summary>
		/// <param name="voiceName"></param>
		/// <param name="volumeValue"></param>
		/// <param name="fadeTime"></param>
		/// <param name="startTime"></param>
		public void AdventureSeSetUp(int selectChannel, string voiceName, int volumeValue, int fadeTime, int startTime, int loopFlag)
		{
			this.seController.AdventureSeSetUp(selectChannel, voiceName, volumeValue, fadeTime, startTime, loopFlag);
		}

		/// <summary>
		/// SE変更用
		/// </summary>
		/// <param name="regFile"></param>
		public void SeSetUp_ForGame(string regFile, int channel = 0)
		{
			this.seController.SeSetUp_ForGame(regFile, channel);
		}


		/// <summary>
		/// SEの音量を変更する
		/// </summary>
		/// <param name="changeVolume">変更後の音量</param>
		public void ChangeVolumeSE(float changeVolume, int channel = 0)
		{
			// SE calls return early while the SE controller reports no data.
			if (this.seController.NonSEDataFlag)
				return;
			this.seController.ChangeVolumeSe(changeVolume, channel);
		}

		/// <summary>
		/// SEの音量をチャンネルを指定して、VolumeをFadeしながら超変する
		/// </summary>
		/// <param name="channel"></param>
		/// <param name="changeVolume"></param>
		/// <param name="fadeTime"></param>
		public void ChangeVolumeSE(int channel, float changeVolume, int fadeTime)
		{
			if (seController.NonSEDataFlag)
				return;
			this.seController.ChangeVolumeSe(channel, changeVolume, fadeTime);
		}

		/// <summary>
		/// SEの音をミュートにする
		/// </summary>
		/// <param name="muteFlag"></param>
		public void ChangeMuteSE(bool muteFlag)
		{
			if (this.seController.NonSEDataFlag)
				return;
			this.seController.ChangeMuteSe(muteFlag);
		}

		/// <summary>
		/// SEを再生する
		/// </summary>
		public void PlaySE(int channel = 0)
		{
			if (this.seController.NonSEDataFlag)
				return;
			this.seController.PlaySE(channel);
		}
		/// <summary>
		/// ループ再生
		/// </summary>
		/// <param name="channel"></param>
		public void PlayLoopSE(int channel = 0)
		{
			// No data-flag check here, unlike PlaySE, so the call always reaches the SE
			// controller.
			this.seController.PlayLoopSE(channel);
		}
		/// <summary>
		/// SEを停止する
		/// </summary>
		public void StopSE(int channel = 0, int fadeTime = 0)
		{
			this.seController.StopSE(channel, fadeTime);
		}
		/// <summary>
		/// 再生しているSEを更新させる
		/// </summary>
		public void RefleshSE()
		{
			if (this.seController.NonSEDataFlag)
				return;

			this.seController.RefreshList();
		}

		/// <summary>
		/// Mixerの可動域を設定できるNormalizeを指定し、AudioSourceにVolumeの設定を行う
		/// </summary>
		/// <param name="audioSource"></param>
		/// <param name="volume"></param>
		public void SetNormalizeMixerSE(AudioSource audioSource, float volume)
		{
			if (seController.NonSEDataFlag)
				return;
			// Every mixer group whose path matches "Normalize" is returned, and only the first is
			// used. The mixer needs at least one such group, or indexing [0] throws.
			AudioMixerGroup[] mixerGroup = audioMixer.FindMatchingGroups("Normalize");
			// The AudioSource is routed to that group, and its volume is set through the exposed
			// parameter of the same name.
			seController.SetMixerVolume(audioSource, volume, mixerGroup[0], "Normalize");
		}


		/// <summary>
		/// Titleでの状況用
		/// (allfowardで次に進む為か、configの数値だと思われる)
		/// </summary>
		/// <param name="regFile"></param>
		/// <param name="channel"></param>
		public void TestSysSeSetUp(string regFile, int channel = 0)
		{
			this.sysSeController.TestSystemSeSetUp(regFile, channel);
		}
		/// <summary>
		/// Advのゲーム進行中用
		/// </summary>
		/// <param name="playChannel"></param>
		/// <param name="soundName"></param>
		/// <param name="repeatFlag"></param>
		/// <param name="volumeValue"></param>
		/// <param name="fadeTime"></param>
		/// <param name="startTime"></param>
		public void AdventureSysSeSetUp(int playChannel, string soundName, int repeatFlag, int volumeValue, int fadeTime, int startTime)
		{
			this.sysSeController.AdventureSysSeSetUp(playChannel, soundName, repeatFlag, volumeValue, fadeTime, startTime);
		}
		/// <summary>
		/// ゲーム進行中のSE変更用
		/// </summary>
		/// <param name="_soundName"></param>
		public void SysSeSetUp_ForGame(string _soundName, int channel = 0)
		{
			this.sysSeController.SysSeSetUp_ForGame(_soundName, channel);
		}
		/// <summary>
		/// SEの音量を変更する
		/// </summary>
		/// <param name="changeVolume">変更後の音量</param>
		public void ChangeVolumeSysSE(float changeVolume, int channel = 0)
		{
			if (this.sysSeController.NonSysSeDataFlag)
				return;
			// The argument order is reversed for the controller: channel first, then volume.
			this.sysSeController.ChangeVolumeSysSE(channel, changeVolume);
		}

		/// <summary>
		/// SEの音をミュートにする
		/// </summary>
		/// <param name="muteFlag"></param>
		public void ChangeMuteSysSE(bool muteFlag)
		{
			if (this.sysSeController.NonSysSeDataFlag)
				return;
			this.sysSeController.ChangeMuteSysSE(muteFlag);
		}

		/// <summary>
		/// System効果音を再生する
		/// </summary>
		public void PlaySysSE(int channel = 0)
		{
			if (this.sysSeController.NonSysSeDataFlag)
				return;
			this.sysSeController.PlaySysSE(channel);
		}

		public void PlayLoopSysSE(int channel = 0)
		{
			if (this.sysSeController.NonSysSeDataFlag)
				return;
			this.sysSeController.PlayLoopSysSE(channel);
		}
		/// <summary>
		/// System効果音を停止する
		/// </summary>
		public void StopSysSE(int channel = 0)
		{
			if (this.sysSeController.NonSysSeDataFlag)
				return;
			this.sysSeController.StopSysSE(channel);
		}
		/// <summary>
		/// AdventureからNovelのコンフィグを表示する際、SysSeチャンネルの効果音をすべて停止させる
		/// </summary>
		public void StopAllSysSe()
		{
			if (this.sysSeController.NonSysSeDataFlag)
				return;
			// Every SysSE channel is stopped at once. StopSysSE only stops the one channel given.
			this.sysSeController.StopAtOnceAllSysSe();
		}

		/// <summary>
		/// 再生しているSEを更新させる
		/// </summary>
		public void RefleshSysSe()
		{
			if (this.sysSeController.NonSysSeDataFlag)
				return;

			this.sysSeController.RefreshList();
		}

		/// <summary>
		/// Titleで使うAmbientSEの再生
		/// </summary>
		/// <param name="regFile"></param>
		public void TestAmbientSeSetUp(string regFile)
		{
			this.ambSeController.TestAmbientSeSetUp(regFile);
		}
		/// <summary>
		/// Advパートで使いAmbientSE再生
		/// </summary>
		/// <param name="soundName"></param>
		/// <param name="volumeValue"></param>
		/// <param name="fadeTime"></param>
		/// <param name="startTime"></param>
		public void AdventureAmbSeSetUp(string soundName, int volumeValue, int fadeTime, int startTime)
		{
			this.ambSeController.AdventureAmbSeSetUp(soundName, volumeValue, fadeTime, startTime);
		}

		/// <summary>
		/// AmbientSEの音量を変更する
		/// </summary>
		/// <param name="changeVolume">変更後の音量</param>
		public void ChangeVolumeAmbSE(float changeVolume)
		{
			if (this.ambSeController.NonAMBDataFlag)
				return;
			this.ambSeController.ChangeVolumeAmbSE(changeVolume);
		}

		/// <summary>
		/// AmbientSEの音をミュートにする
		/// </summary>
		/// <param name="muteFlag"></param>
		public void ChangeMuteAmbSE(bool muteFlag)
		{
			if (this.ambSeController.NonAMBDataFlag)
				return;
			this.ambSeController.ChangeMuteAmbSE(muteFlag);
		}

		/// <summary>
		/// AmbientSEを再生する
		/// </summary>
		public void PlayAmbSE()
		{
			if (this.ambSeController.NonAMBDataFlag)
				return;
			this.ambSeController.PlayAmbientSE();
		}

		/// <summary>
		/// TitleLoopしているAmbientSEを停止する
		/// </summary>
		public void StopAmbSE()
		{
			// No data-flag check, so stopping still reaches the ambient controller after a failed
			// setup.
			this.ambSeController.StopAmbientSE();
		}

		/// <summary>
		/// Titleで使う時のみ
		/// </summary>
		/// <param name="voiceGroupValue"></param>
		public void TestVoiceSetUp(int voiceGroupValue)
		{
			this.voiceController.TestSetUp(voiceGroupValue);
		}


		/// <summary>
		/// AdventureのVoiceSetUp
		/// </summary>
		/// <param name="voiceName"></param>
		/// <param name="volumeValue"></param>
		/// <param name="fadeTime"></param>
		/// <param name="startTime"></param>
		public void VoiceSetUp(int selectChannel, string voiceName, int volumeValue, int fadeTime, int startTime)
		{
			this.voiceController.AdventureSetUp(selectChannel, voiceName, volumeValue, fadeTime, startTime);
		}

		/// <summary>
		/// チャンネルなし再生準備
		/// </summary>
		/// <param name="_charaVoiceName"></param>
		public void VoiceSetUp_NonChannel(string _charaVoiceName)
		{
			// The non-channel voice path uses SetVoiceData, then PlayVoice_NonChannel and
			// StopVoice_NonChannel. It does not share state with the channel-numbered methods.
			this.voiceController.SetVoiceData(_charaVoiceName);
		}
		/// <summary>
		/// Voiceの音量を変更する
		/// </summary>
		/// <param name="changeVolume">変更後の音量</param>
		public void ChangeVolumeVoice(float changeVolume, int channel = 0)
		{
			if (this.voiceController.NonVoiceDataFlag)
				return;
			// As with SysSE, the controller takes channel first, then volume.
			this.voiceController.ChangeVolumeVoice(channel, changeVolume);
		}

		/// <summary>
		/// Voiceの音をミュートにする
		/// </summary>
		/// <param name="muteFlag"></param>
		public void ChangeMuteVoice(bool muteFlag)
		{
			if (this.voiceController.NonVoiceDataFlag)
				return;
			this.voiceController.ChangeMuteVoice(muteFlag);
		}

		/// <summary>
		/// Voiceを再生する
		/// </summary>
		public void PlayVoice_NonChannel()
		{
			if (this.voiceController.NonVoiceDataFlag)
				return;
			this.voiceController.PlayVoice();
		}
		/// <summary>
		/// Voiceを再生する
		/// </summary>
		public void PlayVoice(int channel = 0)
		{
			if (this.voiceController.NonVoiceDataFlag)
				return;
			this.voiceController.PlayVoice(channel);
		}


		/// <summary>
		/// Voiceを停止する
		/// </summary>
		public void StopVoice_NonChannel()
		{
			if (this.voiceController.NonVoiceDataFlag)
				return;
			this.voiceController.StopVoice();
		}

		/// <summary>
		/// Voiceを停止する
		/// </summary>
		public void StopVoice(int channel = 0)
		{
			if (this.voiceController.NonVoiceDataFlag)
				return;
			this.voiceController.StopVoice(channel);
		}

		/// <summary>
		/// 指定したVoiceがConfigでMuteしているか取得する
		/// </summary>
		/// <param name="_charaVoiceName"></param>
		/// <returns></returns>
		public bool ScriptVoiceMuteCheck(string _charaVoiceName)
		{
			// No data-flag check. The mute state can be queried before any voice is loaded.
			return this.voiceController.ScriptVoiceMuteCheck(_charaVoiceName);
		}


		/// <summary>
		/// Titile用
		/// </summary>
		public void SetIntroloopTitileBGM()
		{
			introloopController.SetTitleBGM();
		}

		/// <summary>
		/// IntroloopBGM再生
		/// </summary>
		public void IntroloopPlay()
		{
			this.introloopController.IntroloopPlay();
		}
		#region プロパティ

		/// <summary>
		/// BGMループをするかどうか
		/// </summary>
		public bool LoopFlag
		{
			// The properties below forward straight to the controllers, with no data-flag checks.
			get
			{
				return controller.LoopFlag;
			}
			set { controller.LoopFlag = value; }
		}
		public bool PlayFlag
		{
			get
			{
				return controller.PlayFlag;
			}
		}
		/// <summary>
		/// BGMの再生が終了したかどうかのフラグ
		/// </summary>
		public bool EndFlag
		{
			get
			{
				return controller.endFlag;
			}
		}

		/// <summary>
		/// Itroloopの時だけ使うTitleBGMが変更されたフラグ
		/// </summary>
		public bool ChangeTitleBGMFlag
		{
			get { return controller.changeTitleBGMFlag; }
			set { controller.changeTitleBGMFlag = value; }
		}

		/// <summary>
		/// Intro音量
		/// </summary>
		public float IntroVolume
		{
			get
			{
				return controller.IntroVolume;
			}
		}

		/// <summary>
		/// BGM音量
		/// </summary>
		public float LoopVolume
		{
			get
			{
				return controller.LoopVolume;
			}
		}

		/// <summary>
		/// 音量変更用の値取得
		/// </summary>
		public float VolumeValue
		{
			get
			{
				return controller.VolumeValue;
			}
		}

		/// <summary>
		/// Configで変更する前の音量取得
		/// </summary>
		public float BeforeVolume
		{
			get { return controller.beforeVolume; }
		}

		/// <summary>
		/// BGM用フェードの間隔（アベンでで使用）
		/// </summary>
		public int FadeTimeBGM
		{
			get
			{
				return controller.FadeTime;
			}
			set
			{
				controller.FadeTime = value;
			}
		}

		public bool PauseFlagBGM
		{
			get
			{
				return controller.PauseFlag;
			}
		}
		/// <summary>
		/// Config表示で音を無理やり停止させているかフラグ
		/// </summary>
		public bool PauseFlag
		{
			get
			{
				// True while either the intro or the loop section is paused. PauseFlagBGM reads a
				// separate controller flag.
				if (controller.introPauseFlag || controller.loopPauseFlag)
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// BGMの今の再生時間をいじる
		/// </summary>
		public float AudioNowTime
		{
			get
			{
				return controller.AudiNowTime;
			}
			set
			{
				controller.AudiNowTime = value;
			}
		}

		/// <summary>
		/// 指定しているIntroloop及びループなしBGMの再生時間の長さを取得する
		/// </summary>
		public float AudioLength
		{
			get { return controller.AudioLength; }
		}

		/// <summary>
		/// IntroのAudioClip
		/// </summary>
		public AudioClip IntroClip
		{
			get
			{
				return controller.IntroClip;
			}
		}
		/// <summary>
		/// LoopのAudioClip
		/// </summary>
		public AudioClip LoopClip
		{
			get
			{
				return controller.LoopClip;
			}
		}

		/// <summary>
		/// IntroのBGMを再生中かどうかフラグ
		/// </summary>
		public bool IntroIsPlayingBGM
		{
			get { return controller.IntroIsPlaying; }
		}

		/// <summary>
		/// LoopのBGMを再生中かどうかフラグ
		/// </summary>
		public bool LoopIsPlayingBGM
		{
			get { return controller.LoopIsPlaying; }
		}

		/// <summary>
		/// 指定したチャンネルでのSEが流れているかのフラグ
		/// </summary>
		/// <param name="channel"></param>
		/// <returns></returns>
		public bool SePlayFlag(int channel = 0)
		{
			return this.seController.PlaySeFlag(channel);
		}

		/// <summary>
		/// Configで変更する前の音量取得
		/// </summary>
		public float BeforeSEVolume
		{
			get
			{
				return seController.beforeVolume;
			}
		}


		/// <summary>
		/// SE用フェードの間隔（アベンでで使用）
		/// </summary>
		public int FadeTimeSE
		{
			get
			{
				return seController.FadeTime;
			}
			set
			{
				seController.FadeTime = value;
			}
		}

		/// <summary>
		/// Configで変更する前の音量取得
		/// </summary>
		public float BeforeSysSEVolume
		{
			get { return this.sysSeController.beforeVolume; }
		}

		/// <summary>
		/// SE再生の再生しているのかフラグ
		/// </summary>
		public bool SysSEPlayFlag
		{
			get { return this.sysSeController.PlayFlag; }
		}

		/// <summary>
		/// 指定したチャンネルで再生しているのかフラグ
		/// </summary>
		public bool SysSeChannelPlayFlag(int channel = 0)
		{
			return this.sysSeController.ChannelPlayFlag(channel);
		}


		/// <summary>
		/// Configで変更する前の音量取得
		/// </summary>
		public float BeforeAmbSEVolume
		{
			get { return this.ambSeController.beforeVolume; }
		}

		/// <summary>
		/// AmbSE用フェードの間隔（アベンでで使用）
		/// </summary>
		public int FadeTimeAmbSE
		{
			get
			{
				return this.ambSeController.FadeTime;
			}
			set
			{
				this.ambSeController.FadeTime = value;
			}
		}
		/// <summary>
		/// Configで変更する前の音量取得
		/// </summary>
		public float BeforeVoiceVolume
		{
			get { return this.voiceController.beforeVolume; }
		}

		/// <summary>
		/// チャンネル使用時、VoiceーSEを再生しているかのフラグ
		/// </summary>
		public bool PlayVoiceFlag
		{
			get { return this.voiceController.PlayFlag; }
		}
		/// <summary>
		/// チャンネルなしでVoiceーSEを再生しているかのフラグ
		/// </summary>
		public bool PlayNonChannelVoiceFlag
		{
			get { return this.voiceController.PlayFlag_NonChannel; }
		}

		/// <summary>
		/// Titleで使う時のみ
		/// ループさせないようにするかのフラグ
		/// </summary>
		public bool IntroloopNonLoopFlag
		{
			// Reading or writing this needs introloopAudio, which is only assigned once a Set…BGM
			// call has matched a clip.
			get { return introloopController.ChangeNonLoop; }
			set { introloopController.ChangeNonLoop = value; }
		}

		/// <summary>
		/// Titleで使う時のみ
		/// Config表示からもどって来た時に使う
		/// </summary>
		public bool ChangeIntroloopBGMFlag
		{
			get { return introloopController.ChangeBGMFlag; }
			set { introloopController.ChangeBGMFlag = value; }
		}

		#endregion
	}
}

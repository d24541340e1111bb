/*
 * Picks one IntroloopAudio from allIntroloop for the title, the music gallery or an adventure
 * scene and sets its volume from the player's config and its intro and looping boundaries. It then
 * plays, stops or pauses that audio through the Introloop library's IntroloopPlayer singleton.
 * IntroloopPlay and ChangeNonLoop act on whatever introloopAudio holds, so a set-up method
 * normally runs first.
 */
using E7.Introloop;

using UnityEngine;


public class IntroloopController : MonoBehaviour
{
	/// <summary>
	/// IntroloopAudio
	/// </summary>
	public IntroloopAudio introloopAudio;

	/// <summary>
	/// Introloop用サウンドクリップ
	/// </summary>
	public IntroloopAudio[] allIntroloop;
	/// <summary>
	/// title用の楽曲が変更されているかのフラグ
	/// </summary>
	private bool changeFlag;

	/// <summary>
	/// titleでのBGMの再生
	/// </summary>
	public void SetTitleBGM()
	{
		CaltaDex.DataBaseHolder data_base_holder = CaltaDex.GameManager.Instance.AdvSystemCore.DatabaseHolder;
		CaltaDex.UiBgmSource bgm_source = data_base_holder.GetTitleBgm();
		CaltaDex.UiMusicList ui_music = data_base_holder.GetBgmMode(bgm_source.bgmfilename);

		data_base_holder.SetBgmRedingFlag(bgm_source.bgmfilename, true);

		// Matching is by substring, so a name that is part of another asset's name matches both.
		// The last match wins, and with no match the previous asset stays selected.
		for (int i = 0; i < allIntroloop.Length; i++)
		{
			if (this.allIntroloop[i].name.Contains(bgm_source.bgmfilename))
			{
				this.introloopAudio = allIntroloop[i];
			}
		}
		introloopAudio.Volume = ConfigVolume();
		introloopAudio.nonLooping = false;
		// The intro runs up to the loop position; looping then covers the rest of the clip, since
		// loopingBoundary is the full clip length.
		introloopAudio.introBoundary = Calculator.GetCalcMillisecond(bgm_source.bgmloopposition);
		introloopAudio.loopingBoundary = introloopAudio.ClipLength;
	}

	/// <summary>
	/// MusicGalleryのSetUp
	/// </summary>
	/// <param name="nextName"></param>
	public void SetMusicGalleryBGM(string nextName)
	{
		CaltaDex.DataBaseHolder data_base_holder = CaltaDex.GameManager.Instance.AdvSystemCore.DatabaseHolder;
		CaltaDex.UiMusicList ui_music = data_base_holder.GetBgmMode(nextName);

		for (int i = 0; i < allIntroloop.Length; i++)
		{
			if (this.allIntroloop[i].name.Contains(nextName))
			{
				this.introloopAudio = allIntroloop[i];
			}
		}
		// nonLooping is not set here, so the asset keeps its last value.
		this.introloopAudio.Volume = ConfigVolume();
		this.introloopAudio.introBoundary = Calculator.GetCalcMillisecond(ui_music.bgmLoopPosition);
		this.introloopAudio.loopingBoundary = this.introloopAudio.ClipLength;
	}

	/// <summary>
	/// Advパート
	/// </summary>
	/// <param name="_soundName"></param>
	/// <param name="_fadeTime"></param>
	/// <param name="_volumeValue"></param>
	/// <param name="_loopStartTime"></param>
	/// <param name="_isLoop"></param>
	public void SetAdventureBGM(string _soundName, int _fadeTime, float _volumeValue, int _loopStartTime, bool _isLoop)
	{
		CaltaDex.DataBaseHolder data_base_holde = CaltaDex.GameManager.Instance.AdvSystemCore.DatabaseHolder;
		CaltaDex.UiMusicList ui_music = data_base_holde.GetBgmMode(_soundName);

		for (int i = 0; i < allIntroloop.Length; i++)
		{
			if (this.allIntroloop[i].name.Contains(_soundName))
			{
				this.introloopAudio = allIntroloop[i];
			}
		}
		// The 0–100 scene volume scales the config volume: 50 with master 100 and BGM 80 gives 0.5
		// × 0.8 = 0.4.
		float volume = ((float)_volumeValue / 100f) * ConfigVolume();
		this.introloopAudio.Volume = volume;
		this.introloopAudio.nonLooping = !_isLoop;
		this.introloopAudio.introBoundary = Calculator.GetCalcMillisecond(_loopStartTime);
		this.introloopAudio.loopingBoundary = this.introloopAudio.ClipLength;
	}

	/// <summary>
	/// BGM再生
	/// </summary>
	public void IntroloopPlay()
	{
		IntroloopPlayer.Instance.Play(this.introloopAudio);
	}

	/// <summary>
	/// IntroloopBGM終了
	/// </summary>
	public void IntroloopStop()
	{
		IntroloopPlayer.Instance.Stop();
	}

	/// <summary>
	/// Introloop時に使用しているBGMを一時停止するメソッド
	/// </summary>
	public void IntroloopPause()
	{
		IntroloopPlayer.Instance.Pause();
	}

	/// <summary>
	/// BGMを変更するかどうかのフラグ
	/// </summary>
	public bool ChangeBGMFlag
	{
		get { return changeFlag; }
		set { changeFlag = value; }
	}

	/// <summary>
	/// NonLoop設定
	/// </summary>
	public bool ChangeNonLoop
	{
		get { return introloopAudio.nonLooping; }
		// Writes to the selected asset itself, so the value stays until a set-up overwrites it.
		set { introloopAudio.nonLooping = value; }
	}


	/// <summary>
	/// コンフィグの音量を取得する
	/// </summary>
	private float ConfigVolume()
	{
		// 値はコンフィグ音量済み
		int masterNum = CaltaDex.System.UserSaveData.UserConfig.Sound.MasterVolValue;
		int bgmNum = CaltaDex.System.UserSaveData.UserConfig.Sound.BgmValue;
		// Both settings are 0–100: master 80 and BGM 50 give 0.4, and no mute flag is applied.
		float volume = (masterNum / 100f) * (bgmNum / 100f);
		return volume;
	}
}

/*
 * Plays background music as an intro clip on one AudioSource, followed by an optional "_loop" clip
 * on a second AudioSource. Init must run first, because every other member uses the two sources it
 * adds. Each setup method (title, music gallery, adventure, SetBGMData) follows the same path. It
 * resets the state flags, reads the track's volume from the database, and checks whether the intro
 * and "_loop" files exist. It then assigns clips and hands the target volume and loop position to
 * the base class. PlayBGM or PlayLoopBGM then starts a coroutine that waits for the intro to end
 * and starts the loop source, while the pause flags stop a paused source from counting as
 * finished.
 */
using System;
using System.Collections;
using CaltaDex.System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;

namespace CaltaDex.UI
{
    /// <summary>
    /// オーディオ管理クラス
    /// </summary>
    public class AudioController : BaseSoundPlayer
    {
        /// <summary> サウンドプレイヤー </summary>
        AudioSource soundSource;

        /// <summary> ループ用サウンドプレイヤー </summary>
        AudioSource loopSource;

        /// <summary> BGMフォルダパス </summary>
        const string BGM_SoundPath = "/sound/bgm/";

        /// <summary>
        /// Holds the running LoopBGM or MidstreamLoopBGM coroutine. Each place that starts one
        /// stops the previous one first, directly or through StopBGM(true), so only one drives the
        /// sources at a time.
        /// </summary>
        Coroutine coroutine = null;
        #region プロパティ

        /// <summary> BGMのファイル名 </summary>
        public string bgmTitleName { get; private set; }

        /// <summary> 前回のサウンド音量 </summary>
        public float beforeVolume { get; private set; }

        /// <summary> サウンド再生終わり </summary>
        public bool endFlag { get; private set; }

        /// <summary> 最初の音声の一時停止フラグ </summary>
        public bool introPauseFlag { get; private set; }

        /// <summary> ループ音声の一時停止フラグ </summary>
        public bool loopPauseFlag { get; private set; }

        /// <summary> 最初のオーディオ再生中フラグ(trueで再生中) </summary>
        public bool introPlaying { get; private set; }

        /// <summary> ループオーディオ再生中フラグ(trueで再生中) </summary>
        public bool loopPlaying { get; private set; }

        /// <summary> ループ再生を始めるタイミングかどうか </summary>
        public bool loopNowPlayFlag { get; private set; }

        /// <summary> タイトル画面のBGM変更フラグ </summary>
        public bool changeTitleBGMFlag { get; set; }

        /// <summary> サウンド変更フラグ </summary>
        public bool changeBGMFlag { get; set; }
        #endregion

        /// <summary>
        /// 初期化
        /// 音声再生，音源ループ再生のAudioSource追加
        /// </summary>
        /// <param name="audioMixer"> オーディオミキサー </param>
        /// <param name="mixerName"> ミキサーの名前 </param>
        public void Init(AudioMixer audioMixer, string mixerName)
        {
            // Both sources sit on this GameObject: soundSource plays the intro and loopSource
            // plays the repeating part.
            soundSource = gameObject.AddComponent<AudioSource>();
            loopSource = gameObject.AddComponent<AudioSource>();

            //メインミキサー取得
            var mixers = audioMixer.FindMatchingGroups(mixerName);
            // Only the first group returned by FindMatchingGroups is used, for both sources. If no
            // group matches mixerName, the returned array is empty and indexing it throws.
            soundSource.outputAudioMixerGroup = mixers[0];
            loopSource.outputAudioMixerGroup = mixers[0];
        }

        /// <summary>
        /// タイトルのサウンド設定
        /// </summary>
        public void TitleSoundSetUp()
        {
            // Each setup method resets these flags first, so state left from the previous track
            // does not leak into the new one.
            introPlaying = true;
            loopPlaying = true;
            NonDataFlag = false;
            changeTitleBGMFlag = true;
            changeBGMFlag = false;

            // The title track is looked up in two steps: the title entry gives a file name, and
            // that name then selects the music row that holds the clip name and the per-track
            // volume.
            DataBaseHolder databaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;

            UiBgmSource tittBgm = databaseHolder.GetTitleBgm();
            UiMusicList muiscData = databaseHolder.GetBgmMode(tittBgm.bgmfilename);
            databaseHolder.SetBgmRedingFlag(tittBgm.bgmfilename, true);

            // This path checks the intro before it tries the "_loop" file, and returns without
            // touching the sources if the intro is missing.
            bgmTitleName = muiscData.bgmFileName;
            if (!CheckBGMData(muiscData.bgmFileName))
            {
                return;
            }

            // The mute check must come before ConfigVolume, because ConfigVolume returns 0 when
            // muteFlag is set. For example, with master 80, BGM 50 and a track volume of 75, the
            // result is 0.8 × 0.5 × 0.75 = 0.3.
            muteFlag = ConfigMuteCheck();
            float volume = ConfigVolume() * (muiscData.bgmVolumeValue / 100.0f);

            // A missing "_loop" file selects the single-clip path: only soundSource gets a clip,
            // and it starts at the beginning with a loop position of 0.
            if (!SetAudioData(BGM_SoundPath, bgmTitleName + "_loop", string.Empty))
            {
                if (!CheckBGMData(bgmTitleName))
                {
                    Stop(soundSource);
                    Stop(loopSource);
                    return;
                }
                SetClip(soundSource, GameManager.Instance.SoundResourceManager.GetAudioClip(muiscData.bgmName));
                soundSource.volume = volume;
                soundSource.time = 0.0f;
                // Renaming the clip to the database file name matters because ChangeVolumeBGM,
                // ChangeFadeVolumeBGM and Action later look up music data or destroy clips by
                // clip.name.
                soundSource.clip.name = muiscData.bgmFileName;

                SetSoundSourceParam(muiscData.bgmName, 0, volume, 0.0f, true);

                return;
            }

            if (!CheckBGMData(bgmTitleName))
            {
                Stop(soundSource);
                Stop(loopSource);
                return;
            }
            // Both files exist here: the intro goes to soundSource and the "_loop" clip to
            // loopSource.
            SetClip(soundSource, loopSource, GameManager.Instance.SoundResourceManager.GetAudioClip(muiscData.bgmName),
                GameManager.Instance.SoundResourceManager.GetAudioClip(muiscData.bgmName + "_loop"));
            if (soundSource != null && loopSource != null)
            {
                soundSource.volume = volume;
                loopSource.volume = volume;

                soundSource.time = 0.0f;
                loopSource.time = 0.0f;
                soundSource.clip.name = muiscData.bgmFileName;
                loopSource.clip.name = muiscData.bgmFileName + "_loop";
                // Unlike the gallery path, the title path lets the loop clip repeat on its own
                // once LoopBGM starts it.
                loopSource.loop = true;
            }
            // The loop position from the title entry passes through Calculator before it reaches
            // SetSoundSourceParam.
            float loopPos = Calculator.GetCalcMillisecond(tittBgm.bgmloopposition);
            SetSoundSourceParam(muiscData.bgmName, 0, volume, loopPos, true);
        }

        /// <summary>
        /// 音楽ギャラリーのサウンド設定
        /// </summary>
        public void MusicGallerySoundSetUp()
        {
            // The gallery plays a track once through, so looping is turned off on the source and
            // in loopFlag. LoopBGM copies loopFlag to loopSource.loop just before it plays the
            // loop clip.
            if (loopSource != null)
                loopSource.loop = false;

            // ループオプション無し
            loopFlag = false;
        }

        /// <summary>
        /// 音楽ギャラリーの曲名変更
        /// </summary>
        /// <param name="nextName"></param>
        public void MusicGalleryChangeSound(string nextName)
        {
            // The gallery track is chosen by the name passed in, and both flags that mark a BGM
            // change are cleared.
            introPlaying = true;
            loopPlaying = true;
            NonDataFlag = false;
            changeTitleBGMFlag = false;
            changeBGMFlag = false;

            DataBaseHolder databaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiMusicList muiscData = databaseHolder.GetBgmMode(nextName);
            SoundResourceManager soundResource = GameManager.Instance.SoundResourceManager;

            muteFlag = ConfigMuteCheck();
            float volume = ConfigVolume() * (muiscData.bgmVolumeValue / 100.0f);

            // The halfway-loop setting from the database goes to SetSoundSourceParam on both paths
            // instead of the fixed true that the title uses.
            if (!SetAudioData(BGM_SoundPath, nextName + "_loop", string.Empty))
            {
                if (!CheckBGMData(nextName))
                {
                    Stop(soundSource);
                    Stop(loopSource);
                    return;
                }
                SetClip(soundSource, soundResource.GetAudioClip(nextName));
                soundSource.volume = volume;
                soundSource.time = 0.0f;
                soundSource.clip.name = nextName;

                SetSoundSourceParam(muiscData.bgmName, 0, volume, 0.0f, muiscData.bgmHalfwayLoop);
                return;
            }
            if (!CheckBGMData(nextName))
            {
                Stop(soundSource);
                Stop(loopSource);
                return;
            }
            SetClip(soundSource, loopSource, soundResource.GetAudioClip(nextName),
                soundResource.GetAudioClip(nextName + "_loop"));

            // Both sources start at volume 0 on the two-clip path, while the computed volume is
            // passed separately to SetSoundSourceParam.
            soundSource.volume = 0.0f;
            loopSource.volume = 0.0f;
            soundSource.time = 0.0f;
            loopSource.time = 0.0f;
            soundSource.clip.name = nextName;
            loopSource.clip.name = nextName + "_loop";

            // The loop position comes from the music row here, whereas the title path reads it
            // from the title entry.
            float loopPos = Calculator.GetCalcMillisecond(muiscData.bgmLoopPosition);
            SetSoundSourceParam(nextName, 0, volume, loopPos, muiscData.bgmHalfwayLoop);
        }

        /// <summary>
        /// アドベンチャーのサウンド設定
        /// </summary>
        /// <param name="_soundName"> サウンド名 </param>
        /// <param name="_fadeTime"> フェードアウト時間 </param>
        /// <param name="_volumeValue"> 個別音量値 </param>
        /// <param name="_loopStartTime"> ループ再生位置(ミリ秒) </param>
        /// <param name="_isLoop"> ループ指定をするかどうか </param>
        public void AdventureSoundSetUp(string _soundName, int _fadeTime, float _volumeValue, int _loopStartTime,
                                    bool _isLoop)
        {
            introPlaying = true;
            loopPlaying = true;
            NonDataFlag = false;
            changeTitleBGMFlag = false;
            changeBGMFlag = false;

            DataBaseHolder dataBaseHodler = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiMusicList musicData = dataBaseHodler.GetBgmMode(_soundName);
            SoundResourceManager soundResource = GameManager.Instance.SoundResourceManager;
            // The track is marked as heard in the database before its files are checked, so it
            // gets marked even when the files turn out to be missing.
            GameManager.Instance.AdvSystemCore.DatabaseHolder.SetBgmRedingFlag(_soundName, true);

            muteFlag = ConfigMuteCheck();
            // The per-call value scales the result as a percentage. For example, _volumeValue 50
            // with config 0.4 and track volume 75 gives 0.5 × 0.4 × 0.75 = 0.15.
            float volume = (_volumeValue / 100.0f) * ConfigVolume() * (musicData.bgmVolumeValue / 100.0f);
            // A fade-out still running from the previous track is completed at once and released,
            // so its end state is applied before the new clips are set.
            if (fadeOutTween != null)
            {
                fadeOutTween.Complete();
                fadeOutTween = null;
            }

            if (!SetAudioData(BGM_SoundPath, _soundName + "_loop", string.Empty))
            {
                if (!CheckBGMData(_soundName))
                {
                    Stop(soundSource);
                    Stop(loopSource);
                    return;
                }
                SetClip(soundSource, soundResource.GetAudioClip(_soundName));
                soundSource.volume = volume;
                soundSource.time = 0.0f;
                soundSource.clip.name = _soundName;

                // The single-clip path uses a fixed fade time of 3000 with no loop position, and
                // ignores the caller's fade time, loop position and loop flag.
                SetSoundSourceParam(musicData.bgmName, 3000, volume, 0.0f, musicData.bgmHalfwayLoop);
                return;
            }

            // On this two-clip path, a missing intro returns without stopping the sources, so
            // whatever is already playing keeps playing.
            if (!CheckBGMData(_soundName))
                return;

            SetClip(soundSource, loopSource, soundResource.GetAudioClip(_soundName),
                soundResource.GetAudioClip(_soundName + "_loop"));

            soundSource.volume = 0.0f;
            loopSource.volume = 0.0f;
            soundSource.time = 0.0f;
            loopSource.time = 0.0f;
            soundSource.clip.name = _soundName;
            loopSource.clip.name = _soundName + "_loop";

            // Only the two-clip path passes the caller's fade time, loop start and loop flag
            // through unchanged.
            SetSoundSourceParam(_soundName, _fadeTime, volume, _loopStartTime, _isLoop);
        }

        /// <summary>
        /// サウンドを設定
        /// </summary>
        /// <param name="_bgmData"></param>
        public void SetBGMData(string _bgmData, bool flag = false)
        {
            introPlaying = true;
            loopPlaying = true;
            NonDataFlag = false;
            changeBGMFlag = true;
            // soundName is the base-class record of the current track. The same track that is
            // still playing on either source returns early unless flag forces a restart, and only
            // that early return leaves changeBGMFlag true.
            if (soundName == _bgmData)
            {
                if (soundSource.isPlaying || loopSource.isPlaying)
                {
                    // With flag set, both sources are stopped directly, so the same track is set
                    // up again from the start.
                    if (flag)
                    {
                        changeBGMFlag = false;
                        soundSource.Stop();
                        loopSource.Stop();
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    changeBGMFlag = false;
                }
            }
            else
            {
                // A different track, or the same track that is no longer playing, always proceeds
                // with changeBGMFlag cleared.
                changeBGMFlag = false;
            }

            // Any pending fade-out is forced to its end before the new data is applied. Unlike
            // AdventureSoundSetUp, this call has no null check.
            fadeOutTween.Complete();
            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiMusicList musicData = dataBaseHolder.GetBgmMode(_bgmData);
            SoundResourceManager soundResource = GameManager.Instance.SoundResourceManager;

            muteFlag = ConfigMuteCheck();
            float volume = ConfigVolume() * (musicData.bgmVolumeValue / 100.0f);

            if (!SetAudioData(BGM_SoundPath, _bgmData + "_loop", string.Empty))
            {
                if (!CheckBGMData(_bgmData))
                {
                    Stop(soundSource);
                    Stop(loopSource);
                    return;
                }
                SetClip(soundSource, soundResource.GetAudioClip(_bgmData));
                soundSource.volume = volume;
                soundSource.time = 0.0f;
                soundSource.clip.name = _bgmData;

                // This method uses a fixed fade time of 500 on both the single-clip and the
                // two-clip paths.
                SetSoundSourceParam(musicData.bgmName, 500, volume, 0.0f, musicData.bgmHalfwayLoop);

                return;
            }
            if (!CheckBGMData(_bgmData))
            {
                Stop(soundSource);
                Stop(loopSource);
                return;
            }

            // Only the two-clip path marks the track as heard and reports it to the gallery
            // reading command.
            dataBaseHolder.SetBgmRedingFlag(_bgmData, true);
            var wrapperManager = GameManager.Instance.WrapperManager;
            wrapperManager.SetCommandWrapper.CommandManager.GalleryMusicReading.SetReadingId(_bgmData);

            SetClip(soundSource, loopSource, soundResource.GetAudioClip(_bgmData),
                soundResource.GetAudioClip(_bgmData + "_loop"));

            soundSource.volume = volume;
            loopSource.volume = volume;
            soundSource.time = 0.0f;
            loopSource.time = 0.0f;
            soundSource.clip.name = _bgmData;
            loopSource.clip.name = _bgmData + "_loop";

            float loopPos = Calculator.GetCalcMillisecond(musicData.bgmLoopPosition);
            SetSoundSourceParam(musicData.bgmName, 500, volume, loopPos, musicData.bgmHalfwayLoop);
        }

        /// <summary>
        /// BGM音量変更
        /// </summary>
        /// <param name="changeVolume"> 変更するボリューム </param>
        public void ChangeVolumeBGM(float changeVolume)
        {
            // Without an intro clip there is no name to look up, so the call does nothing.
            if (soundSource.clip == null)
                return;

            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            // The lookup key is the clip name set by the setup methods.
            UiMusicList musicData = dataBaseHolder.GetBgmMode(soundSource.clip.name);

            float musicValue = (musicData.bgmVolumeValue / 100.0f);
            // Both sources are set from the saved config and the track volume, not from
            // changeVolume. changeVolume is only recorded in volumeValue.
            soundSource.volume = ConfigVolume() * musicValue;
            if (loopSource.clip != null)
            {
                loopSource.volume = ConfigVolume() * musicValue;
            }
            volumeValue = changeVolume;
        }

        /// <summary>
        /// BGM音量変更(FadeIn)
        /// </summary>
        /// <param name="_fadeTime"> フェード時間 </param>
        /// <param name="changeVolume"> 変更するボリューム </param>
        public void ChangeFadeVolumeBGM(int _fadeTime, float changeVolume)
        {
            if (soundSource.clip == null)
                return;

            // fadeTime and the target volumeValue are both stored in base-class fields before
            // FadeIn is called.
            fadeTime = _fadeTime;

            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiMusicList musicData = dataBaseHolder.GetBgmMode(soundSource.clip.name);

            float musicValue = (musicData.bgmVolumeValue / 100.0f);
            float changerValue = changeVolume / 100.0f;

            // changeVolume is a percentage. For example, config 0.4, changeVolume 50 and track
            // volume 75 give a target of 0.4 × 0.5 × 0.75 = 0.15.
            volumeValue = ConfigVolume() * changerValue * musicValue;
            FadeIn(soundSource, loopSource);
        }

        /// <summary>
        /// 音量の設定
        /// </summary>
        public void SetConfigVolume()
        {
            // Each source is zeroed only if it exists and has a clip, so this is harmless before
            // Init or before any track is loaded.
            if (soundSource != null)
            {
                if (soundSource.clip != null)
                {
                    soundSource.volume = 0.0f;
                }
            }
            if (loopSource != null)
            {
                if (loopSource.clip != null)
                {
                    loopSource.volume = 0.0f;
                }
            }
            // volumeValue takes the current config volume, which is 0 while muteFlag is set.
            volumeValue = ConfigVolume();
        }

        /// <summary>
        /// ミュート
        /// </summary>
        /// <param name="_muteFlag"> trueでミュートにする </param>
        public void ChangeMuteBGM(bool _muteFlag)
        {
            // The mute flag goes to both sources and to the base-class muteFlag.
            soundSource.mute = _muteFlag;
            loopSource.mute = _muteFlag;
            muteFlag = _muteFlag;

            // Muting saves volumeValue and unmuting restores it. Unmuting without an earlier mute
            // restores beforeVolume's default of 0.
            if (_muteFlag)
            {
                beforeVolume = volumeValue;
            }
            else
            {
                volumeValue = beforeVolume;
            }
        }

        /// <summary>
        /// サウンドプレイ
        /// </summary>
        /// <param name="flag"> trueでフェードインしない </param>
        public void PlayBGM(bool flag = false)
        {
            // The intro is started only if it is not already playing, so calling this again does
            // not restart it.
            if (!soundSource.isPlaying)
            {
                Play(soundSource);
            }

            if (!flag)
            {
                FadeIn(soundSource, loopSource);
            }
            // Looping is turned off here. LoopBGM reapplies loopFlag right before it plays the
            // loop clip, so the loop clip repeats only if loopFlag is true then.
            loopSource.loop = false;
            // Any earlier coroutine is stopped before a new LoopBGM starts, so two coroutines
            // never both wait on the same sources.
            if (coroutine != null)
                StopCoroutine(coroutine);
            coroutine = StartCoroutine(LoopBGM());
        }

        /// <summary>
        /// 一時停止
        /// </summary>
        public void PauseBGM()
        {
            // Only the flag for the source that was playing is set. The LoopBGM wait conditions
            // use these flags, because Unity reports isPlaying as false for a paused source.
            if (soundSource.isPlaying)
            {
                Pause(soundSource);
                Pause(loopSource);
                introPauseFlag = true;
            }
            else if (loopSource.isPlaying)
            {
                // When the loop part is playing, loopPauseFlag keeps the second wait in LoopBGM or
                // MidstreamLoopBGM from treating the pause as the end.
                Pause(soundSource);
                Pause(loopSource);
                loopPauseFlag = true;
            }
            // pauseFlag is set even if neither source was playing. UnPauseBGM leaves it set, and
            // only the immediate branch of StopBGM clears it.
            pauseFlag = true;
        }

        /// <summary>
        /// 一時停止解除
        /// </summary>
        public void UnPauseBGM()
        {
            // Both sources are resumed and both pause flags cleared, whichever part was paused.
            UnPause(soundSource);
            UnPause(loopSource);
            introPauseFlag = false;
            loopPauseFlag = false;
        }

        /// <summary>
        /// サウンド停止
        /// </summary>
        /// <param name="flag"> trueでフェードアウトせずに停止 </param>
        public void StopBGM(bool flag = false)
        {
            // flag selects an immediate stop. Otherwise the base fade-out runs with Action as its
            // callback.
            if (flag)
            {
                // After a pause, both sources are stopped directly, rewound to 0, and pauseFlag is
                // cleared. Without a pause, the base Stop is used.
                if (!pauseFlag)
                {
                    Stop(soundSource);
                    Stop(loopSource);
                }
                else
                {
                    soundSource.Stop();
                    loopSource.Stop();
                    soundSource.time = 0.0f;
                    loopSource.time = 0.0f;
                    pauseFlag = false;
                }
                if (coroutine != null)
                    StopCoroutine(coroutine);
            }
            else
            {
                // The coroutine is stopped as soon as the fade-out begins, so LoopBGM cannot start
                // the loop clip during the fade.
                FadeOut(Action, soundSource, loopSource);
                if (coroutine != null)
                    StopCoroutine(coroutine);
            }
        }

        /// <summary>
        /// 紐付いているリソースクリップ破棄
        /// </summary>
        void Action()
        {
            // Action runs as the fade-out callback and stops the coroutine again before it
            // releases the clips.
            if (coroutine != null)
                StopCoroutine(coroutine);
            SoundResourceManager soundResource = GameManager.Instance.SoundResourceManager;
            // Clips are destroyed by name through the resource manager. This relies on the names
            // the setup methods gave them.
            soundResource.DestroyAudioClip(soundSource.clip.name);
            soundResource.DestroyAudioClip(loopSource.clip.name);
        }

        /// <summary>
        /// ループ音声再生
        /// </summary>
        /// <param name="flag"> フェードするかの判定 </param>
        public void PlayLoopBGM(bool flag = false)
        {
            // Unlike PlayBGM, this leaves loopSource.loop as it is, so the current loop setting
            // survives.
            if (coroutine != null)
                StopCoroutine(coroutine);
            if (!soundSource.isPlaying)
            {
                Play(soundSource);
            }

            if (!flag)
            {
                FadeIn(soundSource, loopSource);
            }
            coroutine = StartCoroutine(LoopBGM());
        }

        /// <summary>
        /// ループ音声再生
        /// </summary>
        /// <returns></returns>
        IEnumerator LoopBGM()
        {
            // endFlag stays false until the loop part has finished.
            endFlag = false;
            // With no loop clip, the intro source loops itself and keeps playing until it is
            // stopped or paused.
            if (loopSource.clip == null)
            {
                soundSource.loop = true;
            }
            // The intro counts as finished only when it has stopped and is not paused. A paused
            // intro also reports isPlaying false, and without the flag check the loop would start
            // during a pause.
            yield return new WaitUntil(() => soundSource.isPlaying == false && introPauseFlag == false);
            introPlaying = false;
            if (loopSource.clip == null)
            {
                yield return null;
            }
            // loopFlag is applied only now, after PlayBGM cleared the loop setting, so the
            // gallery's "play once" choice takes effect on the loop clip.
            loopSource.loop = loopFlag;
            // The loop part takes over at whatever volume the intro has reached, including any
            // fade applied to it.
            loopSource.volume = soundSource.volume;
            loopSource.Play();
            // While loopFlag is true, the loop source never stops on its own. This wait then ends
            // only by pause handling or by the coroutine being stopped.
            yield return new WaitUntil(() => loopSource.isPlaying == false && loopPauseFlag == false);
            soundSource.time = 0.0f;
            loopSource.time = 0.0f;
            loopPlaying = false;
            // Both sources are rewound before endFlag is set, so a replay starts from the top.
            endFlag = true;
            yield return null;
        }

        /// <summary>
        /// Used when a seek lands inside the loop part while the loop source is idle. It skips the
        /// intro wait and plays the loop clip directly.
        /// </summary>
        IEnumerator MidstreamLoopBGM()
        {
            // Unity runs a coroutine up to its first yield inside StartCoroutine, so the loop
            // source is already playing when the AudiNowTime setter sets its time.
            loopSource.Play();
            loopNowPlayFlag = true;

            // The same pause-aware wait as in LoopBGM. When it ends, both play flags clear,
            // endFlag is set, and both sources are rewound.
            yield return new WaitUntil(() => loopSource.isPlaying == false && loopPauseFlag == false);
            introPlaying = false;
            loopPlaying = false;
            endFlag = true;
            soundSource.time = 0.0f;
            loopSource.time = 0.0f;
            yield return null;
        }

        /// <summary>
        /// ループフラグ
        /// </summary>
        public bool LoopFlag
        {
            get { return loopFlag; }
            set
            {
                // true : ループ再生
                loopSource.loop = value;
                // The source is updated together with the stored flag, so a change also takes
                // effect on a loop clip that is already playing.
                loopFlag = value;
            }
        }

        /// <summary>
        /// 一時停止フラグ
        /// </summary>
        public bool PauseFlag { get { return pauseFlag; } }

        /// <summary>
        /// 再生フラグ
        /// </summary>
        public bool PlayFlag
        {
            get
            {
                // A paused source reports false here, so PlayFlag is false during a pause.
                if (soundSource.isPlaying || loopSource.isPlaying)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 再生中の音楽データの現在位置を返す、時間を調整する
        /// </summary>
        public float AudiNowTime
        {
            get
            {
                // The time is on one timeline: the intro covers 0 up to its length, and the loop
                // follows it.
                if (soundSource.isPlaying || introPauseFlag)
                {
                    return soundSource.time;
                }
                if (loopSource.isPlaying || loopPauseFlag)
                {
                    // For example, with a 12.5 s intro and the loop at 3 s, this returns 15.5.
                    return (loopSource.time + soundSource.clip.length);
                }
                return 0;
            }

            set
            {
                // A value equal to the intro length still counts as intro time and seeks
                // soundSource.
                if (value <= soundSource.clip.length)
                {
                    if (soundSource.isPlaying)
                    {
                        soundSource.time = value;
                    }
                    else
                    {
                        // If the intro is not playing, playback is restarted without a fade before
                        // seeking. This also covers seeking back from the loop part.
                        StopBGM(true);
                        PlayLoopBGM(true);
                        soundSource.time = value;
                    }

                    // The loop part is rewound so it starts from its beginning after the intro.
                    if (loopSource.clip != null)
                    {
                        loopSource.time = 0;
                    }
                }
                else if (loopSource.isPlaying)
                {
                    // Within the loop part, a value at or beyond the combined length is ignored.
                    float totalAudioTime = loopSource.clip.length + soundSource.clip.length;

                    if (value < totalAudioTime)
                    {

                        // For example, a 12.5 s intro, a 40 s loop and value 20 give
                        // loopSource.time = 7.5.
                        loopSource.time = value - soundSource.clip.length;
                    }
                }
                else
                {
                    // The loop source takes the intro's volume before the stop, since the stop
                    // goes through the base Stop.
                    loopSource.volume = soundSource.volume;
                    StopBGM(true);
                    // StopBGM(true) has already stopped the old coroutine, so the coroutine field
                    // can safely be replaced here.
                    coroutine = StartCoroutine(MidstreamLoopBGM());

                    float totalAudioTime = loopSource.clip.length + soundSource.clip.length;

                    if (value < totalAudioTime)
                    {
                        loopSource.time = value - soundSource.clip.length;
                    }
                }
            }
        }
        /// <summary>
        /// サウンド音量取得
        /// </summary>
        public float IntroVolume
        {
            get { return soundSource.volume; }
        }

        /// <summary>
        /// ループ音量
        /// </summary>
        public float LoopVolume
        {
            get { return loopSource.volume; }
        }

        /// <summary>
        /// 音量値取得
        /// </summary>
        public float VolumeValue
        {
            get { return volumeValue; }
        }

        /// <summary>
        /// フェードアウト時間
        /// </summary>
        public int FadeTime
        {
            get { return fadeTime; }
            set { fadeTime = value; }
        }

        /// <summary>
        /// 設定のミュートチェックを行う
        /// </summary>
        /// <returns> trueで音声ミュートあり</returns>
        public bool ConfigMuteCheck()
        {
            // BGMのミュートCheck
            if (!UserSaveData.UserConfig.Sound.isBgm)
            {
                // Turning off the BGM switch or the master switch mutes both sources. Callers
                // store the result in muteFlag, which then makes ConfigVolume return 0.
                soundSource.mute = true;
                loopSource.mute = true;
                return true;
            }

            // マスターボリュームのミュートCheck
            if (!UserSaveData.UserConfig.Sound.isMasterVol)
            {
                soundSource.mute = true;
                loopSource.mute = true;
                return true;
            }

            // Both sources are unmuted only when both switches are on.
            soundSource.mute = false;
            loopSource.mute = false;
            return false;
        }

        /// <summary>
        /// 設定音量取得
        /// </summary>
        /// <returns></returns>
        float ConfigVolume()
        {
            // マスター音量
            int masterValue = UserSaveData.UserConfig.Sound.MasterVolValue;
            // BGM音量
            int bgmValue = UserSaveData.UserConfig.Sound.BgmValue;
            // マスター音量一回を100で割った値 * BGM音量を100で割った値 = ボリューム
            float volume = (masterValue / 100.0f) * (bgmValue / 100.0f);
            // ミュートの場合は0.0fにする
            if (muteFlag)
            {
                volume = 0.0f;
            }

            return volume;
        }

        /// <summary>
        /// イントロクリップ
        /// </summary>
        public AudioClip IntroClip { get { return soundSource.clip; } }

        /// <summary>
        ///　ループクリップ
        /// </summary>
        public AudioClip LoopClip { get { return loopSource.clip; } }

        /// <summary>
        /// 最初の音声が再生されているかどうか
        /// </summary>
        public bool IntroIsPlaying { get { return introPlaying; } }

        /// <summary>
        /// ループ音声が再生されているかどうか
        /// </summary>
        public bool LoopIsPlaying { get { return loopPlaying; } }
        /// <summary>
        /// 読み込まれているBGMの長さ
        /// </summary>
        public float AudioLength
        {
            // BGMが読み込まれていない場合は長さを0にして設定する
            get
            {
                // The length is the sum of whichever clips are present, and 0 when neither source
                // or clip exists.
                float total = 0.0f;
                if (soundSource != null && loopSource != null)
                {
                    if (soundSource.clip != null && loopSource.clip != null)
                    {
                        total = soundSource.clip.length + loopSource.clip.length;
                    }
                    else if (soundSource.clip != null)
                    {
                        total = soundSource.clip.length;
                    }
                    else if (loopSource.clip != null)
                    {
                        total = loopSource.clip.length;
                    }
                }
                else if (soundSource != null)
                {
                    if (soundSource.clip != null)
                    {
                        total = soundSource.clip.length;
                    }
                }
                else if (loopSource != null)
                {
                    if (loopSource.clip != null)
                    {
                        total = loopSource.clip.length;
                    }
                }
                return total;
            }
        }

        /// <summary>
        /// BGM のデータがあるかどうかを確認
        /// </summary>
        /// <param name="fileName"> ファイル名 </param>
        bool CheckBGMData(string fileName)
        {
            // The intro file must be present; the "_loop" file is optional and is checked by the
            // callers. If the intro is missing, NonDataFlag is set, which each setup method first
            // resets to false.
            if (!SetAudioData(BGM_SoundPath, fileName, string.Empty))
            {
                // Only a missing intro sets NonDataFlag. Callers read it through NonBGMDataFlag.
                NonDataFlag = true;
                string message = "BGM：" + fileName + "がありませんでした";
                return false;
            }
            return true;
        }

        /// <summary>
        /// BGMデータが無いかどうかの確認
        /// </summary>
        public bool NonBGMDataFlag { get { return NonDataFlag; } }
    }
}

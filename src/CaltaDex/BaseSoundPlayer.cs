using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;

namespace CaltaDex
{
    /// <summary>
    /// Base of the sound players under AudioManager (BGM, ambient SE, SE, system SE, voice). It
    /// checks and loads the sound files, holds the parameters of the sound set up last and plays,
    /// pauses, stops and fades AudioSources. Times given to it (fadeTime) are milliseconds.
    /// </summary>
    public class BaseSoundPlayer : MonoBehaviour
    {
        /// <summary>Name of the sound set up last (the table name of the BGM, the SE file name).</summary>
        protected string soundName = string.Empty;
        /// <summary>Fade length in milliseconds for FadeIn / FadeOut.</summary>
        protected int fadeTime;
        /// <summary>Volume the next FadeIn goes to (0..1).</summary>
        protected float volumeValue;
        /// <summary>Loop position in seconds of the sound set up last.</summary>
        protected float loopPosition;
        /// <summary>Whether the loop part repeats.</summary>
        protected bool loopFlag;
        /// <summary>Muted by the config or by ChangeMute.</summary>
        protected bool muteFlag;
        /// <summary>Paused by Pause.</summary>
        protected bool pauseFlag;
        /// <summary>The last setup found no sound file; AudioManager then skips play calls.</summary>
        protected bool NonDataFlag;
        /// <summary>Running fade-out; Complete() jumps it to its end and runs its callback.</summary>
        protected Tween fadeOutTween;
        /// <summary>Running fade-in.</summary>
        private Tween fadeInTween;

        /// <summary>Master volume times the config's volume for this player (both 0..100), 0 while muted.</summary>
        protected float ConfigVolume(int configValue)
        {
            int masterNum = CaltaDex.System.UserSaveData.UserConfig.Sound.MasterVolValue;
            return muteFlag ? 0.0f : (masterNum / 100.0f) * (configValue / 100.0f);
        }

        /// <summary>
        /// Checks that directory + fileName exists and loads it into the SoundResourceManager.
        /// </summary>
        protected bool SetAudioData(string directory, string fileName)
        {
            return SetAudioData(directory, fileName, string.Empty);
        }

        /// <summary>
        /// Checks that directory + subDirectory + fileName exists and loads it into the
        /// SoundResourceManager, where GetAudioClip(fileName) then finds it.
        /// </summary>
        protected bool SetAudioData(string directory, string fileName, string subDirectory)
        {
            SoundResourceManager soundResource = GameManager.Instance.SoundResourceManager;
            return soundResource.LoadAudioClip(directory + subDirectory, fileName);
        }

        /// <summary>Sets one clip.</summary>
        protected void SetClip(AudioSource source, AudioClip clip)
        {
            source.clip = clip;
        }

        /// <summary>Sets the intro clip and the loop clip.</summary>
        protected void SetClip(AudioSource introSource, AudioSource loopSource, AudioClip introClip, AudioClip loopClip)
        {
            introSource.clip = introClip;
            loopSource.clip = loopClip;
        }

        /// <summary>Keeps the parameters of the sound just set up.</summary>
        protected void SetSoundSourceParam(string name, int fadeTime, float volume, float loopPosition, bool loop)
        {
            this.soundName = name;
            this.fadeTime = fadeTime;
            this.volumeValue = volume;
            this.loopPosition = loopPosition;
            this.loopFlag = loop;
        }

        protected void Play(AudioSource source)
        {
            source.Play();
        }

        protected void Pause(AudioSource source)
        {
            source.Pause();
        }

        protected void UnPause(AudioSource source)
        {
            source.UnPause();
        }

        protected void Stop(AudioSource source)
        {
            if (source != null)
            {
                source.Stop();
            }
        }

        /// <summary>Fades the source from its volume to volumeValue in fadeTime.</summary>
        protected void FadeIn(AudioSource source)
        {
            FadeIn(source, null);
        }

        /// <summary>
        /// Fades both sources (intro and loop part) together from the first one's volume to
        /// volumeValue in fadeTime; with no fade time the volume is set at once.
        /// </summary>
        protected void FadeIn(AudioSource source, AudioSource subSource)
        {
            fadeInTween = FadeVolume(fadeInTween, source, subSource, Mathf.Clamp01(volumeValue), fadeTime);
        }

        /// <summary>
        /// Fades both sources to silence in fadeTime, then stops them and calls onComplete. With
        /// no fade time this happens at once.
        /// </summary>
        protected void FadeOut(global::System.Action onComplete, AudioSource source, AudioSource subSource)
        {
            if (fadeInTween != null)
            {
                fadeInTween.Kill();
                fadeInTween = null;
            }
            float seconds = Calculator.GetCalcMillisecond(fadeTime);
            if (seconds <= 0.0f)
            {
                Stop(source);
                Stop(subSource);
                if (onComplete != null)
                {
                    onComplete();
                }
                return;
            }
            fadeOutTween = DOTween.To(() => source.volume, v =>
            {
                source.volume = v;
                if (subSource != null)
                {
                    subSource.volume = v;
                }
            }, 0.0f, seconds).OnComplete(() =>
            {
                Stop(source);
                Stop(subSource);
                if (onComplete != null)
                {
                    onComplete();
                }
            });
        }

        /// <summary>
        /// Moves the volume of source (and subSource) to endVolume in fadeTimeMs milliseconds,
        /// replacing the fade given in running. Returns the new tween, or null when set at once.
        /// </summary>
        protected Tween FadeVolume(Tween running, AudioSource source, AudioSource subSource, float endVolume, int fadeTimeMs)
        {
            if (running != null)
            {
                running.Kill();
            }
            float seconds = Calculator.GetCalcMillisecond(fadeTimeMs);
            if (seconds <= 0.0f)
            {
                source.volume = endVolume;
                if (subSource != null)
                {
                    subSource.volume = endVolume;
                }
                return null;
            }
            return DOTween.To(() => source.volume, v =>
            {
                source.volume = v;
                if (subSource != null)
                {
                    subSource.volume = v;
                }
            }, endVolume, seconds);
        }

        /// <summary>
        /// One numbered channel of a player that plays several sounds at once (SE, system SE,
        /// voice): its AudioSource and the sound set up on it.
        /// </summary>
        protected class Channel
        {
            public AudioSource source;
            /// <summary>File name of the clip set up on this channel.</summary>
            public string soundName = string.Empty;
            /// <summary>Volume the channel plays at (0..1), before muting.</summary>
            public float volume = 1.0f;
            /// <summary>Fade-in length in milliseconds for the next play.</summary>
            public int fadeTime;
            /// <summary>Running volume fade of this channel.</summary>
            public Tween fadeTween;
        }

        /// <summary>
        /// Creates count channels, each with its own AudioSource on this object, routed to the
        /// given mixer group.
        /// </summary>
        protected List<Channel> CreateChannels(int count, AudioMixerGroup group)
        {
            List<Channel> channels = new List<Channel>();
            for (int i = 0; i < count; i++)
            {
                Channel channel = new Channel();
                channel.source = gameObject.AddComponent<AudioSource>();
                channel.source.outputAudioMixerGroup = group;
                channels.Add(channel);
            }
            return channels;
        }

        /// <summary>
        /// Channel number to use: -1 asks for the first channel that is not playing (the last one
        /// when all play); other numbers wrap into the channel count.
        /// </summary>
        protected int SelectChannel(List<Channel> channels, int channel)
        {
            if (channel < 0)
            {
                for (int i = 0; i < channels.Count; i++)
                {
                    if (!channels[i].source.isPlaying)
                    {
                        return i;
                    }
                }
                return channels.Count - 1;
            }
            return channel % channels.Count;
        }

        /// <summary>
        /// Loads directory + fileName and puts it on the channel with the given volume, start time
        /// (milliseconds) and fade. False (and NonDataFlag set) when the file is missing; the
        /// channel is then stopped.
        /// </summary>
        protected bool SetChannel(Channel channel, string directory, string fileName, float volume, int startTime, int fadeTime)
        {
            if (!SetAudioData(directory, fileName))
            {
                NonDataFlag = true;
                Stop(channel.source);
                return false;
            }
            NonDataFlag = false;
            if (channel.fadeTween != null)
            {
                channel.fadeTween.Kill();
                channel.fadeTween = null;
            }
            channel.source.Stop();
            channel.source.clip = GameManager.Instance.SoundResourceManager.GetAudioClip(fileName);
            channel.soundName = fileName;
            channel.volume = volume;
            channel.fadeTime = fadeTime;
            channel.source.mute = muteFlag;
            channel.source.loop = false;
            channel.source.volume = volume;
            channel.source.time = Calculator.GetCalcMillisecond(startTime);
            return true;
        }

        /// <summary>Plays the channel's clip once or looping, fading in when it has a fade time.</summary>
        protected void PlayChannel(Channel channel, bool loop)
        {
            if (channel.source.clip == null)
            {
                return;
            }
            channel.source.loop = loop;
            if (channel.fadeTime > 0)
            {
                channel.source.volume = 0.0f;
            }
            Play(channel.source);
            channel.fadeTween = FadeVolume(channel.fadeTween, channel.source, null, channel.volume, channel.fadeTime);
        }

        /// <summary>Stops the channel, fading out first when fadeTimeMs is above 0.</summary>
        protected void StopChannel(Channel channel, int fadeTimeMs)
        {
            if (channel.fadeTween != null)
            {
                channel.fadeTween.Kill();
                channel.fadeTween = null;
            }
            if (fadeTimeMs <= 0 || !channel.source.isPlaying)
            {
                Stop(channel.source);
                return;
            }
            AudioSource source = channel.source;
            channel.fadeTween = DOTween.To(() => source.volume, v => source.volume = v, 0.0f,
                Calculator.GetCalcMillisecond(fadeTimeMs)).OnComplete(() => Stop(source));
        }

        /// <summary>Stops every channel and releases their clips.</summary>
        protected void ClearChannels(List<Channel> channels)
        {
            SoundResourceManager soundResource = GameManager.Instance.SoundResourceManager;
            foreach (Channel channel in channels)
            {
                StopChannel(channel, 0);
                if (channel.soundName != string.Empty)
                {
                    soundResource.DestroyAudioClip(channel.soundName);
                }
                channel.source.clip = null;
                channel.soundName = string.Empty;
            }
        }

        /// <summary>Mutes or unmutes every channel.</summary>
        protected void MuteChannels(List<Channel> channels, bool mute)
        {
            muteFlag = mute;
            foreach (Channel channel in channels)
            {
                channel.source.mute = mute;
            }
        }
    }
}

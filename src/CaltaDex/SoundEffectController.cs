using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace CaltaDex
{
    /// <summary>
    /// Sound effects of the game and of the scripts (\SE_PLAY ...), on numbered channels. Channel
    /// -1 takes a free channel; StopSE(0) stops every channel.
    /// </summary>
    public class SoundEffectController : BaseSoundPlayer
    {
        /// <summary>Folder of the SE files.</summary>
        private const string SE_SoundPath = "/sound/se/";
        /// <summary>Number of channels.</summary>
        private const int ChannelCount = 8;

        private AudioMixer audioMixer;
        private AudioMixerGroup mixerGroup;
        private List<Channel> channels = new List<Channel>();

        /// <summary>Volume (0..100 scale) kept by the last mute, given back on unmute.</summary>
        public float beforeVolume { get; private set; }

        /// <summary>The last setup found no file.</summary>
        public bool NonSEDataFlag
        {
            get { return NonDataFlag; }
        }

        /// <summary>Fade length in milliseconds used by the next setups.</summary>
        public int FadeTime
        {
            get { return fadeTime; }
            set { fadeTime = value; }
        }

        /// <summary>Takes the mixer and the group the channels play through.</summary>
        public void Init(AudioMixer audioMixer, string mixerName)
        {
            this.audioMixer = audioMixer;
            var mixers = audioMixer.FindMatchingGroups(mixerName);
            this.mixerGroup = mixers[0];
        }

        /// <summary>Creates the channels.</summary>
        public void SetSoundEffectController()
        {
            channels = CreateChannels(ChannelCount, mixerGroup);
        }

        /// <summary>Sets a file on a channel at the config volume.</summary>
        public void SetUp(int selectChannel, string regFile)
        {
            muteFlag = ConfigMuteCheck();
            SetChannel(channels[SelectChannel(channels, selectChannel)], SE_SoundPath, regFile, ConfigVolume(), 0, 0);
        }

        /// <summary>Config screen: sets the sample file on channel 0.</summary>
        public void TestSeSetUp(string regFile)
        {
            SetUp(0, regFile);
        }

        /// <summary>
        /// Script SE: volumeValue is a percentage of the config volume, fadeTime and startTime are
        /// milliseconds. Whether it loops is decided by PlaySE / PlayLoopSE.
        /// </summary>
        public void AdventureSeSetUp(int selectChannel, string soundName, int volumeValue, int fadeTime, int startTime, int loopFlag)
        {
            muteFlag = ConfigMuteCheck();
            float volume = (volumeValue / 100.0f) * ConfigVolume();
            SetChannel(channels[SelectChannel(channels, selectChannel)], SE_SoundPath, soundName, volume, startTime, fadeTime);
        }

        /// <summary>Game SE on a channel at the config volume.</summary>
        public void SeSetUp_ForGame(string regFile, int channel)
        {
            SetUp(channel, regFile);
        }

        /// <summary>Volume of a channel on a 0..100 scale, set at once.</summary>
        public void ChangeVolumeSe(float changeVolume, int channel)
        {
            Channel ch = channels[SelectChannel(channels, channel)];
            ch.volume = changeVolume / 100.0f;
            ch.source.volume = ch.volume;
            volumeValue = changeVolume;
        }

        /// <summary>Volume of a channel (percentage of the config volume), faded in fadeTime ms.</summary>
        public void ChangeVolumeSe(int channel, float changeVolume, int fadeTime)
        {
            Channel ch = channels[SelectChannel(channels, channel)];
            ch.volume = (changeVolume / 100.0f) * ConfigVolume();
            ch.fadeTween = FadeVolume(ch.fadeTween, ch.source, null, ch.volume, fadeTime);
            volumeValue = changeVolume;
        }

        /// <summary>Mutes every channel; unmuting gives back the volume kept at the mute.</summary>
        public void ChangeMuteSe(bool muteFlag)
        {
            MuteChannels(channels, muteFlag);
            if (muteFlag)
            {
                beforeVolume = volumeValue;
            }
            else
            {
                volumeValue = beforeVolume;
            }
        }

        public void PlaySE(int channel)
        {
            PlayChannel(channels[SelectChannel(channels, channel)], false);
        }

        public void PlayLoopSE(int channel)
        {
            PlayChannel(channels[SelectChannel(channels, channel)], true);
        }

        /// <summary>Stops one channel, or every channel for 0, fading out in fadeTime ms.</summary>
        public void StopSE(int channel, int fadeTime)
        {
            if (channel == 0)
            {
                foreach (Channel ch in channels)
                {
                    StopChannel(ch, fadeTime);
                }
                return;
            }
            StopChannel(channels[SelectChannel(channels, channel)], fadeTime);
        }

        /// <summary>Whether the channel is playing.</summary>
        public bool PlaySeFlag(int channel)
        {
            return channels[SelectChannel(channels, channel)].source.isPlaying;
        }

        /// <summary>Stops every channel and releases the clips.</summary>
        public void RefreshList()
        {
            ClearChannels(channels);
        }

        /// <summary>
        /// Routes the source to the group and sets the group's exposed volume parameter (decibels
        /// from a 0..1 volume).
        /// </summary>
        public void SetMixerVolume(AudioSource audioSource, float volume, AudioMixerGroup mixerGroup, string exposedName)
        {
            audioSource.outputAudioMixerGroup = mixerGroup;
            float decibel = volume <= 0.0f ? -80.0f : 20.0f * global::System.MathF.Log10(volume);
            audioMixer.SetFloat(exposedName, decibel);
        }

        /// <summary>SE off or master off in the config.</summary>
        private bool ConfigMuteCheck()
        {
            return !CaltaDex.System.UserSaveData.UserConfig.Sound.isSoundEffect
                || !CaltaDex.System.UserSaveData.UserConfig.Sound.isMasterVol;
        }

        private float ConfigVolume()
        {
            return ConfigVolume(CaltaDex.System.UserSaveData.UserConfig.Sound.SoundEffectValue);
        }
    }
}

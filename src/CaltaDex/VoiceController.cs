using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace CaltaDex
{
    /// <summary>
    /// Voices: numbered channels for the scripts (\VO_PLAY) and one source without a channel for
    /// the characters' lines of the game screens. StopVoice(0) stops every voice.
    /// </summary>
    public class VoiceController : BaseSoundPlayer
    {
        /// <summary>Folder of the voice files.</summary>
        private const string Voice_SoundPath = "/sound/voice/";
        /// <summary>Config sample voice of a voice group: "sample" + group number.</summary>
        private const string SampleVoiceName = "sample";
        /// <summary>Number of channels.</summary>
        private const int ChannelCount = 4;

        private AudioMixerGroup mixerGroup;
        private List<Channel> channels = new List<Channel>();
        /// <summary>The source without a channel.</summary>
        private Channel nonChannel;

        /// <summary>Volume (0..100 scale) kept by the last mute, given back on unmute.</summary>
        public float beforeVolume { get; private set; }

        /// <summary>The last setup found no file.</summary>
        public bool NonVoiceDataFlag
        {
            get { return NonDataFlag; }
        }

        /// <summary>Whether any channel is playing.</summary>
        public bool PlayFlag
        {
            get
            {
                foreach (Channel channel in channels)
                {
                    if (channel.source.isPlaying)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>Whether the voice without a channel is playing.</summary>
        public bool PlayFlag_NonChannel
        {
            get { return nonChannel != null && nonChannel.source.isPlaying; }
        }

        /// <summary>Takes the mixer group the voices play through.</summary>
        public void Init(AudioMixer audioMixer, string mixerName)
        {
            var mixers = audioMixer.FindMatchingGroups(mixerName);
            this.mixerGroup = mixers[0];
        }

        /// <summary>Creates the channels and the source without a channel.</summary>
        public void SetVoiceController()
        {
            channels = CreateChannels(ChannelCount, mixerGroup);
            nonChannel = CreateChannels(1, mixerGroup)[0];
        }

        /// <summary>Config screen: sets the sample voice of the group on channel 0.</summary>
        public void TestSetUp(int voiceGroupValue)
        {
            muteFlag = ConfigMuteCheck();
            SetChannel(channels[0], Voice_SoundPath, SampleVoiceName + voiceGroupValue.ToString(), ConfigVolume(), 0, 0);
        }

        /// <summary>
        /// Script voice: volumeValue is a percentage of the config volume, fadeTime and startTime
        /// are milliseconds.
        /// </summary>
        public void AdventureSetUp(int selectChannel, string voiceName, int volumeValue, int fadeTime, int startTime)
        {
            muteFlag = ConfigMuteCheck();
            float volume = (volumeValue / 100.0f) * ConfigVolume();
            SetChannel(channels[SelectChannel(channels, selectChannel)], Voice_SoundPath, voiceName, volume, startTime, fadeTime);
        }

        /// <summary>Sets a character's line on the source without a channel.</summary>
        public void SetVoiceData(string charaVoiceName)
        {
            muteFlag = ConfigMuteCheck();
            SetChannel(nonChannel, Voice_SoundPath, charaVoiceName, ConfigVolume(), 0, 0);
        }

        /// <summary>Volume of a channel on a 0..100 scale.</summary>
        public void ChangeVolumeVoice(int channel, float changeVolume)
        {
            Channel ch = channels[SelectChannel(channels, channel)];
            ch.volume = changeVolume / 100.0f;
            ch.source.volume = ch.volume;
            volumeValue = changeVolume;
        }

        /// <summary>Mutes every voice; unmuting gives back the volume kept at the mute.</summary>
        public void ChangeMuteVoice(bool muteFlag)
        {
            MuteChannels(channels, muteFlag);
            nonChannel.source.mute = muteFlag;
            if (muteFlag)
            {
                beforeVolume = volumeValue;
            }
            else
            {
                volumeValue = beforeVolume;
            }
        }

        /// <summary>Plays the voice without a channel.</summary>
        public void PlayVoice()
        {
            PlayChannel(nonChannel, false);
        }

        public void PlayVoice(int channel)
        {
            PlayChannel(channels[SelectChannel(channels, channel)], false);
        }

        /// <summary>Stops the voice without a channel.</summary>
        public void StopVoice()
        {
            StopChannel(nonChannel, 0);
        }

        /// <summary>Stops one channel, or every voice for 0.</summary>
        public void StopVoice(int channel)
        {
            if (channel == 0)
            {
                foreach (Channel ch in channels)
                {
                    StopChannel(ch, 0);
                }
                StopChannel(nonChannel, 0);
                return;
            }
            StopChannel(channels[SelectChannel(channels, channel)], 0);
        }

        /// <summary>Whether the config mutes voices (voice off or master off).</summary>
        public bool ScriptVoiceMuteCheck(string charaVoiceName)
        {
            return ConfigMuteCheck();
        }

        /// <summary>Voice off or master off in the config.</summary>
        private bool ConfigMuteCheck()
        {
            return !CaltaDex.System.UserSaveData.UserConfig.Sound.isVoice
                || !CaltaDex.System.UserSaveData.UserConfig.Sound.isMasterVol;
        }

        private float ConfigVolume()
        {
            return ConfigVolume(CaltaDex.System.UserSaveData.UserConfig.Sound.VoiceValue);
        }
    }
}

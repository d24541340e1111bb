using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace CaltaDex
{
    /// <summary>
    /// System sound effects (button cursor and click sounds, \SYSSE in the scripts) on numbered
    /// channels, at the SE volume of the config. StopSysSE(0) stops every channel.
    /// </summary>
    public class SystemSeController : BaseSoundPlayer
    {
        /// <summary>Folder of the system SE files.</summary>
        private const string SystemSe_SoundPath = "/sound/system/";
        /// <summary>Number of channels.</summary>
        private const int ChannelCount = 4;

        private AudioMixerGroup mixerGroup;
        private List<Channel> channels = new List<Channel>();

        /// <summary>Volume (0..100 scale) kept by the last mute, given back on unmute.</summary>
        public float beforeVolume { get; private set; }

        /// <summary>The last setup found no file.</summary>
        public bool NonSysSeDataFlag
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

        /// <summary>Takes the mixer group the channels play through.</summary>
        public void Init(AudioMixer audioMixer, string mixerName)
        {
            var mixers = audioMixer.FindMatchingGroups(mixerName);
            this.mixerGroup = mixers[0];
        }

        /// <summary>Creates the channels.</summary>
        public void SetSysteSeController()
        {
            channels = CreateChannels(ChannelCount, mixerGroup);
        }

        /// <summary>Button sounds: sets the file on the channel at the config volume.</summary>
        public void TestSystemSeSetUp(string regFile, int channel)
        {
            muteFlag = ConfigMuteCheck();
            SetChannel(channels[SelectChannel(channels, channel)], SystemSe_SoundPath, regFile, ConfigVolume(), 0, 0);
        }

        /// <summary>Game screens: the same as TestSystemSeSetUp.</summary>
        public void SysSeSetUp_ForGame(string soundName, int channel)
        {
            TestSystemSeSetUp(soundName, channel);
        }

        /// <summary>
        /// Script system SE: volumeValue is a percentage of the config volume, fadeTime and
        /// startTime are milliseconds. Whether it loops is decided by PlaySysSE / PlayLoopSysSE.
        /// </summary>
        public void AdventureSysSeSetUp(int playChannel, string soundName, int repeatFlag, int volumeValue, int fadeTime, int startTime)
        {
            muteFlag = ConfigMuteCheck();
            float volume = (volumeValue / 100.0f) * ConfigVolume();
            SetChannel(channels[SelectChannel(channels, playChannel)], SystemSe_SoundPath, soundName, volume, startTime, fadeTime);
        }

        /// <summary>Volume of a channel on a 0..100 scale.</summary>
        public void ChangeVolumeSysSE(int channel, float changeVolume)
        {
            Channel ch = channels[SelectChannel(channels, channel)];
            ch.volume = changeVolume / 100.0f;
            ch.source.volume = ch.volume;
            volumeValue = changeVolume;
        }

        /// <summary>Mutes every channel; unmuting gives back the volume kept at the mute.</summary>
        public void ChangeMuteSysSE(bool muteFlag)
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

        public void PlaySysSE(int channel)
        {
            PlayChannel(channels[SelectChannel(channels, channel)], false);
        }

        public void PlayLoopSysSE(int channel)
        {
            PlayChannel(channels[SelectChannel(channels, channel)], true);
        }

        /// <summary>Stops one channel, or every channel for 0.</summary>
        public void StopSysSE(int channel)
        {
            if (channel == 0)
            {
                StopAtOnceAllSysSe();
                return;
            }
            StopChannel(channels[SelectChannel(channels, channel)], 0);
        }

        /// <summary>Stops every channel at once.</summary>
        public void StopAtOnceAllSysSe()
        {
            foreach (Channel channel in channels)
            {
                StopChannel(channel, 0);
            }
        }

        /// <summary>Whether the channel is playing.</summary>
        public bool ChannelPlayFlag(int channel)
        {
            return channels[SelectChannel(channels, channel)].source.isPlaying;
        }

        /// <summary>Stops every channel and releases the clips.</summary>
        public void RefreshList()
        {
            ClearChannels(channels);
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

// Stand-in for UnityEngine.Audio.AudioMixer/AudioMixerGroup (engine audio): a mixer asset whose groups are found by name and whose exposed values are kept; nothing is mixed.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public enum AudioMixerUpdateMode
    {
        UnscaledTime = 1
    }

    public class AudioMixer : Object
    {
        private readonly Dictionary<string, AudioMixerGroup> groups = new Dictionary<string, AudioMixerGroup>();
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();

        protected AudioMixer()
        {
        }

        public AudioMixerUpdateMode updateMode { get; set; }

        /// <summary>The mixer has no data here, so every path names one group, made on first request.</summary>
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            string key = subPath ?? string.Empty;
            AudioMixerGroup g;
            if (!groups.TryGetValue(key, out g))
            {
                g = new AudioMixerGroup();
                g.name = key;
                groups[key] = g;
            }
            return new[] { g };
        }

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }
    }

    public class AudioMixerGroup : Object
    {
        internal AudioMixerGroup()
        {
        }

    }
}

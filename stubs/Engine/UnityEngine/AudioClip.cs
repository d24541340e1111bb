// Stand-in for UnityEngine.AudioClip (engine audio): a sound asset with a length; no samples. A placeholder clip lasts DefaultLength seconds.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>Stand-in only: the length of a clip that has no data (a blank placeholder).</summary>
        public const float DefaultLength = 1f;

        private int m_Samples;
        private int m_Channels = 2;
        private int m_Frequency = 44100;

        private AudioClip()
        {
            m_Samples = (int)(DefaultLength * m_Frequency);
        }

        public float length
        {
            get { return m_Frequency <= 0 ? 0f : (float)m_Samples / m_Frequency; }
        }

        public int samples
        {
            get { return m_Samples; }
        }

        public int channels
        {
            get { return m_Channels; }
        }

        public int frequency
        {
            get { return m_Frequency; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            var clip = new AudioClip();
            clip.name = name;
            clip.m_Samples = lengthSamples;
            clip.m_Channels = channels;
            clip.m_Frequency = frequency;
            return clip;
        }

        public bool LoadAudioData()
        {
            return true;
        }

        public bool UnloadAudioData()
        {
            return true;
        }
    }
}

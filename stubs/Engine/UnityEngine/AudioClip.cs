// Stand-in for UnityEngine.AudioClip (engine audio): a sound asset with a length; no samples. A placeholder clip lasts DefaultLength seconds.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>Stand-in only: the length of a clip that has no data (a blank placeholder).</summary>
        public const float DefaultLength = 1f;

        private int m_Samples;
        private int m_Frequency = 44100;

        private AudioClip()
        {
            m_Samples = (int)(DefaultLength * m_Frequency);
        }

        public float length
        {
            get { return m_Frequency <= 0 ? 0f : (float)m_Samples / m_Frequency; }
        }
    }
}

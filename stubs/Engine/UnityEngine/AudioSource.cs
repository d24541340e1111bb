// Stand-in for UnityEngine.AudioSource (engine audio): plays nothing, but isPlaying stays true for the clip's length on the frame clock, honouring time, loop, Pause, Stop and one-shots.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        private static readonly List<AudioSource> playingSources = new List<AudioSource>();
        private static bool hooked;

        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private float m_Pitch = 1f;
        [SerializeField] private bool m_Mute;
        [SerializeField] private bool m_Loop;
        [SerializeField] private AudioMixerGroup m_OutputAudioMixerGroup;

        private float m_Time;
        private bool m_Playing;
        private bool m_Paused;
        private readonly List<float> m_OneShots = new List<float>();

        public AudioClip clip
        {
            get { return m_Clip; }
            set
            {
                if (m_Clip == value)
                {
                    return;
                }
                // A new clip stops the old one.
                m_Clip = value;
                m_Playing = false;
                m_Paused = false;
                m_Time = 0f;
            }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public AudioMixerGroup outputAudioMixerGroup
        {
            get { return m_OutputAudioMixerGroup; }
            set { m_OutputAudioMixerGroup = value; }
        }

        /// <summary>Playback position in seconds, within the clip.</summary>
        public float time
        {
            get { return m_Time; }
            set
            {
                float len = m_Clip == null ? 0f : m_Clip.length;
                m_Time = value < 0f ? 0f : (value > len ? len : value);
            }
        }

        public bool isPlaying
        {
            get { return (m_Playing && !m_Paused) || m_OneShots.Count > 0; }
        }

        public void Play()
        {
            if (m_Clip == null)
            {
                return;
            }
            if (m_Playing && !m_Paused)
            {
                m_Time = 0f;
            }
            m_Playing = true;
            m_Paused = false;
            Hook(this);
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_Time = 0f;
            m_OneShots.Clear();
        }

        public void Pause()
        {
            if (m_Playing)
            {
                m_Paused = true;
            }
        }

        public void UnPause()
        {
            if (m_Playing)
            {
                m_Paused = false;
            }
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        /// <summary>
        /// volumeScale is ignored here; in Unity it scales the one-shot's loudness.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                return;
            }
            m_OneShots.Add(clip.length);
            Hook(this);
        }

        private static void Hook(AudioSource s)
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.Tick += Advance;
            }
            if (!playingSources.Contains(s))
            {
                playingSources.Add(s);
            }
        }

        // Once a frame: playing sources move on; a finished clip stops (or wraps when looping).
        private static void Advance()
        {
            float dt = EngineLoop.FrameTime;
            foreach (var s in playingSources.ToArray())
            {
                if (s == null)
                {
                    playingSources.Remove(s);
                    continue;
                }
                if (!s.isActiveAndEnabled)
                {
                    // A disabled source or an inactive object stops its sound.
                    s.Stop();
                }
                s.Step(dt);
                if (!s.m_Playing && s.m_OneShots.Count == 0)
                {
                    playingSources.Remove(s);
                }
            }
        }

        private void Step(float dt)
        {
            // A negative pitch still moves time forward here, by its absolute value; Unity plays
            // the clip backwards.
            float step = dt * (m_Pitch < 0f ? -m_Pitch : m_Pitch);
            for (int i = m_OneShots.Count - 1; i >= 0; i--)
            {
                m_OneShots[i] -= step;
                if (m_OneShots[i] <= 0f)
                {
                    m_OneShots.RemoveAt(i);
                }
            }
            if (!m_Playing || m_Paused)
            {
                return;
            }
            if (m_Clip == null)
            {
                m_Playing = false;
                m_Time = 0f;
                return;
            }
            float len = m_Clip.length;
            m_Time += step;
            if (m_Time >= len)
            {
                if (m_Loop && len > 0f)
                {
                    while (m_Time >= len)
                    {
                        m_Time -= len;
                    }
                }
                else
                {
                    m_Playing = false;
                    m_Time = 0f;
                }
            }
        }
    }
}

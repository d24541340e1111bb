// Stand-in for E7.Introloop.IntroloopPlayer (intro-loop music package): the music player singleton; it keeps what plays and its position on the frame clock, and sounds nothing.
using UnityEngine;

namespace E7.Introloop
{
    public class IntroloopPlayer : MonoBehaviour
    {
        private static IntroloopPlayer instance;

        private IntroloopAudio current;
        private float position;
        private bool playing;
        private bool paused;
        private static bool hooked;

        /// <summary>The player, made on first use on an object kept across scene loads.</summary>
        public static IntroloopPlayer Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("IntroloopPlayer");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<IntroloopPlayer>();
                }
                return instance;
            }
        }

        public void Play(IntroloopAudio audio, float fadeLengthSeconds = 0, float startTime = 0)
        {
            current = audio;
            position = startTime;
            playing = audio != null;
            paused = false;
            if (!hooked)
            {
                hooked = true;
                EngineLoop.Tick += Advance;
            }
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            position = 0f;
        }

        public void Pause()
        {
            if (playing)
            {
                paused = true;
            }
        }

        // Plays the intro, then repeats the part between the boundaries; a non-looping audio ends at its length.
        private static void Advance()
        {
            var p = instance;
            if (p == null || !p.playing || p.paused || p.current == null)
            {
                return;
            }
            var a = p.current;
            p.position += EngineLoop.FrameTime;
            if (a.nonLooping)
            {
                if (p.position >= a.ClipLength)
                {
                    p.Stop();
                }
                return;
            }
            float end = a.loopingBoundary > a.introBoundary ? a.loopingBoundary : a.ClipLength;
            float loop = end - a.introBoundary;
            while (loop > 0f && p.position >= end)
            {
                p.position -= loop;
            }
        }
    }
}

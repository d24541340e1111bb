// Stand-in for E7.Introloop.IntroloopAudio (intro-loop music package): a music asset with intro and loop boundaries (public fields, as this project's copy has them) and a volume.
using UnityEngine;

namespace E7.Introloop
{
    public class IntroloopAudio : Object
    {
        public float introBoundary;
        public float loopingBoundary;
        public bool nonLooping;

        [SerializeField] private float volume = 1f;

        protected IntroloopAudio()
        {
        }

        public float Volume
        {
            get { return volume; }
            set { volume = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }

        /// <summary>The clip's length: no clip is there, so AudioClip.DefaultLength.</summary>
        public float ClipLength
        {
            get { return AudioClip.DefaultLength; }
        }
    }
}

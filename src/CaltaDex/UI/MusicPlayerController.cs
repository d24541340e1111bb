using UnityEngine.Events;

namespace CaltaDex.UI
{
    /// <summary>
    /// Player panel of the music gallery (view "MusicPlayerPanel"): plays a track and offers
    /// next, previous, shuffle and shuffle off, which the gallery listens to.
    /// </summary>
    public class MusicPlayerController : UIBaseObjectController
    {
        public UnityEvent onNext = new UnityEvent();
        public UnityEvent onPrev = new UnityEvent();
        public UnityEvent onShuffle = new UnityEvent();
        public UnityEvent onShuffleReset = new UnityEvent();

        /// <summary>Wires the panel's buttons to the events.</summary>
        public void PanelEvent()
        {
            throw new global::System.NotImplementedException();
        }

        /// <summary>Plays the track musicName, showing titleName.</summary>
        public void PlayMusic(string musicName, string titleName, bool isLoop)
        {
            throw new global::System.NotImplementedException();
        }
    }
}

using TMPro;
using UnityEngine.Events;

namespace CaltaDex.UI
{
    /// <summary>
    /// Player panel of the music gallery (view "MusicPlayerPanel"): plays a track and offers
    /// pause, next, previous, shuffle and shuffle off, which the gallery listens to. Children:
    /// Title (the track's title), PauseButton, PrevButton, NextButton, ShuffleButton (a toggle).
    /// </summary>
    public class MusicPlayerController : UIBaseObjectController
    {
        public UnityEvent onNext = new UnityEvent();
        public UnityEvent onPrev = new UnityEvent();
        public UnityEvent onShuffle = new UnityEvent();
        public UnityEvent onShuffleReset = new UnityEvent();

        private TextMeshProUGUI titleText;
        private ButtonController pauseButton;
        private ButtonController prevButton;
        private ButtonController nextButton;
        private ToggleButtonController shuffleButton;

        /// <summary>Sound name of the track played last (null before the first).</summary>
        public string MusicName { get; private set; }

        /// <summary>True while the track is paused.</summary>
        public bool IsPause { get; private set; }

        /// <summary>Finds the panel's parts.</summary>
        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);
            titleText = FindChild(gameObject, "Title").GetComponent<TextMeshProUGUI>();
            pauseButton = FindChild(gameObject, "PauseButton").GetComponent<ButtonController>();
            prevButton = FindChild(gameObject, "PrevButton").GetComponent<ButtonController>();
            nextButton = FindChild(gameObject, "NextButton").GetComponent<ButtonController>();
            shuffleButton = FindChild(gameObject, "ShuffleButton").GetComponent<ToggleButtonController>();
        }

        /// <summary>Wires the panel's buttons to the events.</summary>
        public void PanelEvent()
        {
            pauseButton.onUp.AddListener(Pause);
            prevButton.onUp.AddListener(() =>
            {
                onPrev.Invoke();
            });
            nextButton.onUp.AddListener(() =>
            {
                onNext.Invoke();
            });
            shuffleButton.ToggleComponent.onValueChanged.AddListener(isOn =>
            {
                if (isOn)
                {
                    onShuffle.Invoke();
                }
                else
                {
                    onShuffleReset.Invoke();
                }
            });
        }

        /// <summary>Plays the track musicName, showing titleName.</summary>
        public void PlayMusic(string musicName, string titleName, bool isLoop)
        {
            if (IsPause)
            {
                AudioManager.Instance.ForcedStopBGM();
                IsPause = false;
            }
            AudioManager.Instance.MusicGallerySetUp();
            AudioManager.Instance.MusicGalleryChangeSound(musicName);
            AudioManager.Instance.LoopFlag = isLoop;
            AudioManager.Instance.PlayBGM();
            MusicName = musicName;
            if (titleText != null)
            {
                titleText.text = titleName;
            }
        }

        /// <summary>Pauses the track playing, or plays on from where it was paused.</summary>
        public void Pause()
        {
            if (string.IsNullOrEmpty(MusicName))
            {
                return;
            }
            if (IsPause)
            {
                AudioManager.Instance.UnPauseBGM();
            }
            else
            {
                AudioManager.Instance.PauseBGM();
            }
            IsPause = !IsPause;
        }
    }
}

using CaltaDex.AdvSystem;

namespace CaltaDex.UI
{
    /// <summary>
    /// Event (scene) gallery: thumbnails of the story scenes to replay, one page per character.
    /// A scene the player has seen (its \RPSET ran) replays from its label in replay mode; its
    /// \RPEND then goes back to the title, which reopens this gallery on the same page
    /// (StatusManager.isSceneEventPanelNumber).
    /// </summary>
    public class SceneGalleryController : GalleryPages
    {
        protected override string Kind => GalleryData.Event;

        protected override UiGalleryCount.Resource CountResource => UiGalleryCount.Resource.Event;

        /// <summary>Nothing is left open on this gallery's pages.</summary>
        public override void ParameterReset(int selectCharaId)
        {
        }

        /// <summary>
        /// Replays the scene: its script runs from its label in the ADV screen, in replay mode.
        /// </summary>
        protected override void Open(GalleryData entry)
        {
            StatusManager.isSceneEventPanelNumber = CurrentPage;
            StatusManager.isSceneFromTitle = false;
            StatusManager.messageContinuation = StatusManager.MessageTextMode.Normal;
            GameManager.Instance.WrapperManager.ReplayModeWrapper.SetReplayMode(true);
            AudioManager.Instance.LoopFlag = false;
            AudioManager.Instance.StopBGM(0);
            GameManager.Instance.AdvSystemCore.LoadScenarioFile(entry.script, entry.name);
            SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
        }
    }
}

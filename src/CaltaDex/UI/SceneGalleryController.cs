using System.Collections.Generic;
using System.Linq;
using CaltaDex.AdvSystem;

namespace CaltaDex.UI
{
    /// <summary>
    /// Event (scene) gallery: thumbnails of the story scenes to replay, one page per character.
    /// A scene the player has seen (its \RPSET ran) replays from its label in replay mode; its
    /// \RPEND then goes back to the title, which reopens this gallery on the same page
    /// (StatusManager.isSceneEventPanelNumber).
    /// </summary>
    public class SceneGalleryController : GalleryBase
    {
        private const string LastDirectoryName = "extra/";

        private UiGalleryCount uiGalleryCount = null;

        public override void Initialize()
        {
            uiGalleryCount = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetGalleryCount();
            GalleryViewList = GetComponentsInChildren<GalleryViewController>(true).ToList();
            CurrentPage = 0;

            SystemCommonUI systemCommonUI = FindChild(gameObject, "SystemCommonUI").GetComponent<SystemCommonUI>();
            systemCommonUI.Initialize(LastDirectoryName, "gallery");

            GalleryData[] events = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetGalleryArray(GalleryData.Event);
            for (int i = 0; i < GalleryViewList.Count; i++)
            {
                int page = i + 1;
                GalleryViewList[i].Setup(events.Where(g => g.page == page).ToArray(), Replay);
            }
        }

        public void UpdateScene()
        {
        }

        /// <summary>The thumbnails of character characterValue (1-based) after a tab change.</summary>
        public override void ChangeThumbnailSprite(int characterValue)
        {
            int index = characterValue - 1;
            if (index >= 0 && index < GalleryViewList.Count)
            {
                GalleryViewList[index].ChangeThumbnailSprite();
            }
        }

        public override int GetReleaseCount()
        {
            return uiGalleryCount.countReadingValue[(int)UiGalleryCount.Resource.Event];
        }

        public override int GetTotalCount()
        {
            return uiGalleryCount.countAllValue[(int)UiGalleryCount.Resource.Event];
        }

        /// <summary>Nothing is left open on this gallery's pages.</summary>
        public override void ParameterReset(int selectCharaId)
        {
        }

        /// <summary>
        /// Replays the scene: its script runs from its label in the ADV screen, in replay mode.
        /// </summary>
        private void Replay(GalleryData entry)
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

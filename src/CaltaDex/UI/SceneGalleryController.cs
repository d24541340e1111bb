using System.Collections.Generic;
using System.Linq;

namespace CaltaDex.UI
{
    /// <summary>
    /// Event (scene) gallery: thumbnails of the story scenes to replay, one page per character.
    /// </summary>
    public class SceneGalleryController : GalleryBase
    {
        private UiGalleryCount uiGalleryCount = null;

        public override void Initialize()
        {
            uiGalleryCount = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetGalleryCount();
            GalleryViewList = GetComponentsInChildren<GalleryViewController>(true).ToList();
            CurrentPage = 0;
        }

        public void UpdateScene()
        {
        }

        public override void ChangeThumbnailSprite(int characterValue)
        {
            throw new global::System.NotImplementedException();
        }

        public override int GetReleaseCount()
        {
            return uiGalleryCount.countReadingValue[(int)UiGalleryCount.Resource.Event];
        }

        public override int GetTotalCount()
        {
            return uiGalleryCount.countAllValue[(int)UiGalleryCount.Resource.Event];
        }

        public override void ParameterReset(int selectCharaId)
        {
            throw new global::System.NotImplementedException();
        }
    }
}

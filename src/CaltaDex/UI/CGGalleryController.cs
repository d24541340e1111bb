using System.Collections.Generic;
using System.Linq;

namespace CaltaDex.UI
{
    /// <summary>
    /// Visual (CG) gallery: thumbnails of the CGs, one page per character.
    /// </summary>
    public class CGGalleryController : GalleryBase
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
            return uiGalleryCount.countReadingValue[(int)UiGalleryCount.Resource.Visual];
        }

        public override int GetTotalCount()
        {
            return uiGalleryCount.countAllValue[(int)UiGalleryCount.Resource.Visual];
        }

        public override void ParameterReset(int selectCharaId)
        {
            throw new global::System.NotImplementedException();
        }

        /// <summary>Releases the CG thumbnails loaded for the gallery.</summary>
        public void Destroy()
        {
            LoadSprites loadSprites = new LoadSprites();
            loadSprites.RemoveCGThumbnail();
        }
    }
}

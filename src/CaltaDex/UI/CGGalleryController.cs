using System.Collections.Generic;
using System.Linq;

namespace CaltaDex.UI
{
    /// <summary>
    /// Visual (CG) gallery: thumbnails of the CGs, one page per character. The CGs the player has
    /// seen (shown by a script's \CG as an event CG) can be opened full screen; the others are
    /// locked.
    /// </summary>
    public class CGGalleryController : GalleryBase
    {
        private const string LastDirectoryName = "extra/";

        private UiGalleryCount uiGalleryCount = null;

        private CGViewController cgView = null;

        public override void Initialize()
        {
            uiGalleryCount = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetGalleryCount();
            GalleryViewList = GetComponentsInChildren<GalleryViewController>(true).ToList();
            CurrentPage = 0;

            // The Back / Title / Exit bar; its help window also shows the character tabs' help.
            SystemCommonUI systemCommonUI = FindChild(gameObject, "SystemCommonUI").GetComponent<SystemCommonUI>();
            systemCommonUI.Initialize(LastDirectoryName, "gallery");

            // Page i lists the entries of character i + 1.
            GalleryData[] visual = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetGalleryArray(GalleryData.Visual);
            for (int i = 0; i < GalleryViewList.Count; i++)
            {
                int page = i + 1;
                GalleryViewList[i].Setup(visual.Where(g => g.page == page).ToArray(), ShowCG);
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
            return uiGalleryCount.countReadingValue[(int)UiGalleryCount.Resource.Visual];
        }

        public override int GetTotalCount()
        {
            return uiGalleryCount.countAllValue[(int)UiGalleryCount.Resource.Visual];
        }

        /// <summary>Back to the thumbnails: a CG open full screen is closed.</summary>
        public override void ParameterReset(int selectCharaId)
        {
            if (cgView != null)
            {
                cgView.Close();
            }
            cgView = null;
        }

        /// <summary>Opens an unlocked CG full screen over the gallery.</summary>
        private void ShowCG(GalleryData entry)
        {
            ParameterReset(CurrentPage);
            cgView = UIManager.Create<CGViewController>(gameObject, "CGViewController", string.Empty, true);
            cgView.Show(entry.name);
        }

        /// <summary>Releases the CG thumbnails loaded for the gallery.</summary>
        public void Destroy()
        {
            LoadSprites loadSprites = new LoadSprites();
            loadSprites.RemoveCGThumbnail();
        }
    }
}

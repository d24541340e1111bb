using System.Linq;

namespace CaltaDex.UI
{
    /// <summary>
    /// A gallery of thumbnail pages, one page per character, filled from gallery.tsv: the part the
    /// visual (CG) and event (scene) galleries share. Each names its entries' kind and count, and
    /// what a click on an unlocked entry opens.
    /// </summary>
    public abstract class GalleryPages : GalleryBase
    {
        private const string LastDirectoryName = "extra/";

        private UiGalleryCount uiGalleryCount = null;

        /// <summary>The kind of the gallery.tsv entries shown (GalleryData.Visual, GalleryData.Event).</summary>
        protected abstract string Kind { get; }

        /// <summary>The gallery count's entry of that kind.</summary>
        protected abstract UiGalleryCount.Resource CountResource { get; }

        /// <summary>Opens an unlocked entry.</summary>
        protected abstract void Open(GalleryData entry);

        public override void Initialize()
        {
            uiGalleryCount = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetGalleryCount();
            GalleryViewList = GetComponentsInChildren<GalleryViewController>(true).ToList();
            CurrentPage = 0;

            // The Back / Title / Exit bar; its help window also shows the character tabs' help.
            SystemCommonUI systemCommonUI = FindChild(gameObject, "SystemCommonUI").GetComponent<SystemCommonUI>();
            systemCommonUI.Initialize(LastDirectoryName, "gallery");

            // Page i lists the entries of character i + 1.
            GalleryData[] entries = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetGalleryArray(Kind);
            for (int i = 0; i < GalleryViewList.Count; i++)
            {
                int page = i + 1;
                GalleryViewList[i].Setup(entries.Where(g => g.page == page).ToArray(), Open);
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
            return uiGalleryCount.countReadingValue[(int)CountResource];
        }

        public override int GetTotalCount()
        {
            return uiGalleryCount.countAllValue[(int)CountResource];
        }
    }
}

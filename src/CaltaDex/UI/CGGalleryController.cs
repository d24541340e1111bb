namespace CaltaDex.UI
{
    /// <summary>
    /// Visual (CG) gallery: thumbnails of the CGs, one page per character. The CGs the player has
    /// seen (shown by a script's \CG as an event CG) can be opened full screen; the others are
    /// locked.
    /// </summary>
    public class CGGalleryController : GalleryPages
    {
        private CGViewController cgView = null;

        protected override string Kind => GalleryData.Visual;

        protected override UiGalleryCount.Resource CountResource => UiGalleryCount.Resource.Visual;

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
        protected override void Open(GalleryData entry)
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

using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

namespace CaltaDex.UI
{
    /// <summary>
    /// One page of thumbnails of a gallery (view "GalleryViewController"), listed by GalleryBase.GalleryViewList.
    /// Setup puts one thumbnail button per entry under the page ("Thumbnail1", ...): an entry the
    /// player has seen shows its title and thumbnail and can be clicked; a locked one shows "???"
    /// and cannot.
    /// </summary>
    public class GalleryViewController : UIBaseObjectController
    {
        private const string ThumbnailDirectory = "thumbs/";

        private const string LockedText = "???";

        /// <summary>Thumbnail buttons of the page, in the order of the entries.</summary>
        public List<ButtonController> Thumbnails { get; private set; }

        private GalleryData[] entries = new GalleryData[0];

        /// <summary>
        /// Builds the page for entries; clicking an unlocked thumbnail calls onSelect with its entry.
        /// </summary>
        public void Setup(GalleryData[] pageEntries, UnityAction<GalleryData> onSelect)
        {
            if (Thumbnails != null)
            {
                foreach (ButtonController old in Thumbnails)
                {
                    if (old != null)
                    {
                        Destroy(old.gameObject);
                    }
                }
            }
            Thumbnails = new List<ButtonController>();
            entries = pageEntries;

            for (int i = 0; i < entries.Length; i++)
            {
                GalleryData entry = entries[i];
                ButtonController button = UIManager.Create<ButtonController>(gameObject, "Thumbnail" + (i + 1), string.Empty, true);
                if (entry.galleryReadingFlag)
                {
                    button.SetText(entry.title);
                    button.onUp.AddListener(() =>
                    {
                        onSelect(entry);
                    });
                }
                else
                {
                    button.SetText(LockedText);
                    button.SetInteractive(false);
                }
                Thumbnails.Add(button);
            }
            ChangeThumbnailSprite();
        }

        /// <summary>
        /// Shows the thumbnails (gis/thumbs/&lt;thumbnail&gt;.png) of the unlocked entries; locked ones
        /// stay blank.
        /// </summary>
        public void ChangeThumbnailSprite()
        {
            LoadSprites loadSprites = new LoadSprites();
            for (int i = 0; i < entries.Length && i < Thumbnails.Count; i++)
            {
                Image image = Thumbnails[i].GetComponent<Image>();
                if (image == null)
                {
                    continue;
                }
                if (entries[i].galleryReadingFlag)
                {
                    loadSprites.CGThumbnail(entries[i].thumbnail);
                    image.sprite = ImageController.LoadSprite(ThumbnailDirectory + entries[i].thumbnail);
                }
                else
                {
                    image.sprite = null;
                }
            }
        }
    }
}

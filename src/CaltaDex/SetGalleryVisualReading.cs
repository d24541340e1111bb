using System;

namespace CaltaDex
{
    /// <summary>
    /// The gallery entries (visual) the player has seen.
    /// </summary>
    [Serializable]
    public class SetGalleryVisualReading : GalleryReading
    {
        protected override void MarkRead(DataBaseHolder holder, string id)
        {
            holder.SetGalleryReadingFlag(GalleryData.Visual, id, true);
        }
    }
}

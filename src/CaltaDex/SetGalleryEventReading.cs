using System;

namespace CaltaDex
{
    /// <summary>
    /// The gallery entries (event) the player has seen.
    /// </summary>
    [Serializable]
    public class SetGalleryEventReading : GalleryReading
    {
        protected override void MarkRead(DataBaseHolder holder, string id)
        {
            holder.SetGalleryReadingFlag(GalleryData.Event, id, true);
        }
    }
}

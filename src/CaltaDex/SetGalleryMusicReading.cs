using System;

namespace CaltaDex
{
    /// <summary>
    /// The BGMs the player has heard, for the music gallery.
    /// </summary>
    [Serializable]
    public class SetGalleryMusicReading : GalleryReading
    {
        protected override void MarkRead(DataBaseHolder holder, string id)
        {
            holder.SetBgmRedingFlag(id, true);
        }
    }
}

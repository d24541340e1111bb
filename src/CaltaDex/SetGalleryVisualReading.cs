using System;
using System.Collections.Generic;

namespace CaltaDex
{
    /// <summary>
    /// The gallery entries (visual) the player has seen.
    /// </summary>
    [Serializable]
    public class SetGalleryVisualReading
    {
        public List<string> readingIds = new List<string>();

        /// <summary>Records an entry as seen.</summary>
        public void SetReadingId(string id)
        {
            if (!readingIds.Contains(id))
            {
                readingIds.Add(id);
            }
        }

        /// <summary>Marks every recorded entry as seen in the database (unlocked in the gallery).</summary>
        public void SetReadingFlag()
        {
            DataBaseHolder holder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            foreach (string id in readingIds)
            {
                holder.SetGalleryReadingFlag(GalleryData.Visual, id, true);
            }
        }
    }
}

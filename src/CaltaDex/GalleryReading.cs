using System;
using System.Collections.Generic;

namespace CaltaDex
{
    /// <summary>
    /// The gallery entries of one kind the player has seen or heard, kept in the user data;
    /// SetReadingFlag marks them in the database, each kind as its own class says.
    /// </summary>
    [Serializable]
    public abstract class GalleryReading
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

        /// <summary>Marks every recorded entry in the database (unlocked in the gallery).</summary>
        public void SetReadingFlag()
        {
            DataBaseHolder holder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            foreach (string id in readingIds)
            {
                MarkRead(holder, id);
            }
        }

        protected abstract void MarkRead(DataBaseHolder holder, string id);
    }
}

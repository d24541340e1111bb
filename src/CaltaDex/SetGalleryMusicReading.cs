using System;
using System.Collections.Generic;

namespace CaltaDex
{
    /// <summary>
    /// The BGMs the player has heard, for the music gallery.
    /// </summary>
    [Serializable]
    public class SetGalleryMusicReading
    {
        public List<string> readingIds = new List<string>();

        /// <summary>Records a BGM name as heard.</summary>
        public void SetReadingId(string id)
        {
            if (!readingIds.Contains(id))
            {
                readingIds.Add(id);
            }
        }

        /// <summary>Marks every recorded BGM as heard in the database.</summary>
        public void SetReadingFlag()
        {
            DataBaseHolder holder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            foreach (string id in readingIds)
            {
                holder.SetBgmRedingFlag(id, true);
            }
        }
    }
}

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

        /// <summary>Unlocks the recorded entries in the gallery (the galleries fill this in).</summary>
        public void SetReadingFlag()
        {
            throw new NotImplementedException();
        }
    }
}

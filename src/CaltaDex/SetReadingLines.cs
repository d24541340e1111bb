using System;
using System.Collections.Generic;

namespace CaltaDex
{
    /// <summary>
    /// The text blocks the player has read, as "file:line" keys (skip mode passes only these).
    /// </summary>
    [Serializable]
    public class SetReadingLines
    {
        public List<string> readingLines = new List<string>();

        public void SetReadingLine(string fileName, int line)
        {
            string key = fileName + ":" + line;
            if (!readingLines.Contains(key))
            {
                readingLines.Add(key);
            }
        }

        public bool IsReadingLine(string fileName, int line)
        {
            return readingLines.Contains(fileName + ":" + line);
        }
    }
}

using System;

namespace CaltaDex
{
    /// <summary>
    /// The picture a save made during a recollection shows in its panel; empty otherwise.
    /// </summary>
    [Serializable]
    public class SetThumbFile
    {
        [Serializable]
        public class ThumbFileData
        {
            public string ThumbFileName = string.Empty;
        }

        public ThumbFileData ThumbFile = new ThumbFileData();

        public void SetThumbFileName(string fileName)
        {
            ThumbFile.ThumbFileName = fileName;
        }
    }
}

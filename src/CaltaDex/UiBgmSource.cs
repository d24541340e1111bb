using System;

namespace CaltaDex
{
    /// <summary>
    /// The title BGM: its sound name and loop position in milliseconds.
    /// </summary>
    [Serializable]
    public class UiBgmSource
    {
        public string bgmfilename;
        public int bgmloopposition;

        public UiBgmSource(string bgmfilename, int bgmloopposition)
        {
            this.bgmfilename = bgmfilename;
            this.bgmloopposition = bgmloopposition;
        }
    }
}

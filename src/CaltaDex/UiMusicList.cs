using System;

namespace CaltaDex
{
    /// <summary>
    /// What the sound players and the music gallery need of a BGM: names, volume (percent),
    /// loop settings (loop position in milliseconds) and whether the player has heard it.
    /// </summary>
    [Serializable]
    public class UiMusicList
    {
        public string bgmName;
        public string bgmFileName;
        public string bgmTitle;
        public int bgmVolumeValue;
        public bool bgmHalfwayLoop;
        public int bgmLoopPosition;
        public bool galleryReadingFlag;

        public UiMusicList(string bgmName, string bgmFileName, string bgmTitle, int bgmVolumeValue,
            bool bgmHalfwayLoop, int bgmLoopPosition)
        {
            this.bgmName = bgmName;
            this.bgmFileName = bgmFileName;
            this.bgmTitle = bgmTitle;
            this.bgmVolumeValue = bgmVolumeValue;
            this.bgmHalfwayLoop = bgmHalfwayLoop;
            this.bgmLoopPosition = bgmLoopPosition;
            galleryReadingFlag = false;
        }
    }
}

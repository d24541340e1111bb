using System;

namespace CaltaDex
{
    /// <summary>
    /// State the script commands leave behind: the current text and speaker, the thumbnail of a
    /// recollection, the lines read and the gallery entries seen. Saved with the game.
    /// </summary>
    [Serializable]
    public class SetCommandManager
    {
        public SetTextCurrentValue TextCurrentValue = new SetTextCurrentValue();
        public SetThumbFile ThumbFile = new SetThumbFile();
        public SetReadingLines ReadingLines = new SetReadingLines();
        public SetGalleryVisualReading GalleryVisualReading = new SetGalleryVisualReading();
        public SetGalleryEventReading GalleryEventReading = new SetGalleryEventReading();
        public SetGalleryMusicReading GalleryMusicReading = new SetGalleryMusicReading();

        /// <summary>Scenario file and line of the page on screen; a loaded save shows it again.</summary>
        public string scriptFileName = string.Empty;
        public int scriptLineNumber;

        public SetCommandManager()
        {
        }

        /// <summary>
        /// Takes the per-save state (current text, thumbnail, script position) of a loaded save. The read lines and
        /// gallery entries belong to the player, not the save, and stay.
        /// </summary>
        public void ResetSaveData(PackSaveData packSaveData)
        {
            TextCurrentValue = packSaveData.CommandMgr.TextCurrentValue;
            ThumbFile = packSaveData.CommandMgr.ThumbFile;
            scriptFileName = packSaveData.CommandMgr.scriptFileName;
            scriptLineNumber = packSaveData.CommandMgr.scriptLineNumber;
        }
    }
}

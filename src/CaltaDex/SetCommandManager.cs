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

        /// <summary>
        /// The lines read and the gallery entries seen are the player's: they come from the user
        /// data (UserSaveData.Load at the start) when it holds them.
        /// </summary>
        public SetCommandManager()
        {
            if (CaltaDex.System.UserSaveData.ReadingLines != null)
            {
                ReadingLines = CaltaDex.System.UserSaveData.ReadingLines;
            }
            if (CaltaDex.System.UserSaveData.GalleryVisualReading != null)
            {
                GalleryVisualReading = CaltaDex.System.UserSaveData.GalleryVisualReading;
            }
            if (CaltaDex.System.UserSaveData.GalleryEventReading != null)
            {
                GalleryEventReading = CaltaDex.System.UserSaveData.GalleryEventReading;
            }
            if (CaltaDex.System.UserSaveData.GalleryMusicReading != null)
            {
                GalleryMusicReading = CaltaDex.System.UserSaveData.GalleryMusicReading;
            }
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

namespace CaltaDex.System
{
    /// <summary>
    /// The user data shared by every save slot, kept in SaveUtility.UserSaveDataFileName: the
    /// settings (UserConfig), the slot locks (one bit mask per save page), the read lines and
    /// gallery flags, and the save page last shown. Load reads it at the start; until then (and
    /// on a first start) the settings are the defaults.
    /// </summary>
    public static class UserSaveData
    {
        /// <summary>Lock bit masks, one per page (BitOperation, position = slot index + 1); null = nothing locked.</summary>
        public static int[] IsSaveDataLock;
        /// <summary>The settings.</summary>
        public static UserConfigData UserConfig = new UserConfigData();
        public static SetReadingLines ReadingLines;
        public static SetGalleryVisualReading GalleryVisualReading;
        public static SetGalleryEventReading GalleryEventReading;
        public static SetGalleryMusicReading GalleryMusicReading;
        /// <summary>Save/load page shown last.</summary>
        public static int SavePageNum;

        /// <summary>
        /// Reads the user data file at the start. On a first start (no file) the defaults are
        /// written, which also makes the save folder.
        /// </summary>
        public static void Load()
        {
            DataEncrypt dataEncrypt = new DataEncrypt();
            PackUserSaveData data;
            if (dataEncrypt.ReadAndDecript(SaveUtility.UserSaveDataFileName, out data))
            {
                SetParam(data.IsSaveDataLock, data.UserConfig != null ? data.UserConfig : new UserConfigData(),
                    data.ReadingLines, data.GalleryVisualReading, data.GalleryEventReading,
                    data.GalleryMusicReading, data.SavePageNum);
                StatusManager.isSaveLoadCurrentPageNum = data.SavePageNum;
            }
            else
            {
                dataEncrypt.Pack(SaveUtility.UserSaveDataFileName,
                    new PackUserSaveData(IsSaveDataLock, UserConfig, null, null, null, null, 0));
            }
        }

        /// <summary>Takes the values just written to (or read from) the user data file.</summary>
        public static void SetParam(int[] isSaveDataLock, UserConfigData userConfig, SetReadingLines readingLines,
            SetGalleryVisualReading galleryVisualReading, SetGalleryEventReading galleryEventReading,
            SetGalleryMusicReading galleryMusicReading, int savePageNum)
        {
            IsSaveDataLock = isSaveDataLock;
            UserConfig = userConfig;
            ReadingLines = readingLines;
            GalleryVisualReading = galleryVisualReading;
            GalleryEventReading = galleryEventReading;
            GalleryMusicReading = galleryMusicReading;
            SavePageNum = savePageNum;
        }
    }
}

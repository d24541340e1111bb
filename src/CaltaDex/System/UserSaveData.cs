namespace CaltaDex.System
{
    /// <summary>
    /// The user data shared by every save slot, kept in SaveUtility.UserSaveDataFileName: the
    /// settings (UserConfig), the slot locks (one bit mask per save page), the read lines and
    /// gallery flags, and the save page last shown. It is read when first used; on a first start
    /// the defaults are written, which also makes the save folder.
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

        static UserSaveData()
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
                // First start: the defaults go to the file, so the save folder exists from now on.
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

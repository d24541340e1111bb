/*
 * Groups the per-user state kept apart from save slots: slot locks, configuration, read-line and
 * gallery unlock records, and a save page number. The constructor only stores the references it is
 * given.
 */
namespace CaltaDex
{
    /// <summary>What UserSaveData.dat holds (see CaltaDex.System.UserSaveData).</summary>
    public class PackUserSaveData
    {
        public int[] IsSaveDataLock;
        public UserConfigData UserConfig;
        public SetReadingLines ReadingLines;
        public SetGalleryVisualReading GalleryVisualReading;
        public SetGalleryEventReading GalleryEventReading;
        public SetGalleryMusicReading GalleryMusicReading;
        public int SavePageNum;

        public PackUserSaveData(int[] isSaveDataLock, UserConfigData userConfig, SetReadingLines readingLines,
            SetGalleryVisualReading galleryVisualReading, SetGalleryEventReading galleryEventReading,
            SetGalleryMusicReading galleryMusicReading, int savePageNum)
        {
            // References are stored as given, not copied, so later changes to these objects show
            // in this pack.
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

namespace CaltaDex
{
    /// <summary>
    /// Recollection mode: a scene replayed from the event gallery. The flag is shared by every
    /// instance, since scripts and the gallery each make their own.
    /// </summary>
    public class ReplayMode
    {
        private static bool isReplay;

        public ReplayMode()
        {
        }

        public bool GetReplayMode()
        {
            return isReplay;
        }

        public void SetReplayMode(bool isValue)
        {
            isReplay = isValue;
        }

        /// <summary>
        /// \RPSET: a replayable scene starts at labelName; having seen it unlocks it in the event
        /// gallery.
        /// </summary>
        public void ReplaySet(string labelName)
        {
            GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryEventReading.SetReadingId(labelName);
        }

        /// <summary>
        /// \RPEND: the end of a replayable scene. In a replay it goes back to the title, which
        /// reopens the event gallery; in the story it does nothing.
        /// </summary>
        public void ReplayEnd()
        {
            if (!isReplay)
            {
                return;
            }
            isReplay = false;
            new JumpToTitle().JumpTitle();
        }
    }
}

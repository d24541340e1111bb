namespace Constants
{
    /// <summary>
    /// Values shared by the dungeon screens.
    /// </summary>
    public static class Values
    {
        /// <summary>
        /// Guild facility ids, the keys of GuildStatusManager.s_structureStatus.
        /// </summary>
        public enum StructType
        {
            BACKPACK = 6,
        }
    }
}

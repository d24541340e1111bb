namespace GuildMaster
{
    /// <summary>
    /// Keys of the saved screen settings in GuildStatusManager.s_sortItem.
    /// </summary>
    public class OtherStatusSaveKey
    {
        /// <summary>
        /// Entry 0 is the item list screen's; entry 1 is the adventurer detail screen's, whose
        /// item filter is saved under this key.
        /// </summary>
        public enum ButtonType
        {
            s_sideQuestOrderSortKey = 1,
        }
    }
}

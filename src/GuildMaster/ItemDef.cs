namespace GuildMaster
{
    /// <summary>
    /// Item definitions shared by the item screens.
    /// </summary>
    public class ItemDef
    {
        /// <summary>
        /// Item group ids (gd_item.groupid). Tools are the misc group: they cannot be selected
        /// for enhancement.
        /// </summary>
        public enum ItemGroupType
        {
            Tool = 4,
        }
    }
}

namespace GuildMaster
{
    /// <summary>
    /// Filter buttons of the equipment item list on the adventurer detail screen.
    /// </summary>
    public class RefineGroupConfig
    {
        /// <summary>
        /// The value is the item group id the button filters by (0 = all). The cursor images
        /// follow the four button images in this order.
        /// </summary>
        public enum ButtonImageType
        {
            all = 0,
            weapon = 1,
            armor = 2,
            acc = 3,
        }
    }
}

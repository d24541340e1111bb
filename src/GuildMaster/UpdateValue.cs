namespace GuildMaster
{
    /// <summary>
    /// Ids of the guild facilities that raise a limit as they are upgraded.
    /// </summary>
    public class UpdateValue
    {
        /// <summary>
        /// The value is the facility id, the key of GuildStatusManager.s_structureStatus.
        /// </summary>
        public enum GUILD_STRUCTURE
        {
            backpack = 6,
        }
    }
}

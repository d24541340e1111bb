namespace GuildMaster
{
    /// <summary>
    /// Constants of the guild screens.
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// Initial value of an id that has no database row yet.
        /// </summary>
        public const int DATABASE_INIT_MINUS_1 = -1;
    }
}

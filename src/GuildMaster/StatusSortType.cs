namespace GuildMaster
{
    /// <summary>
    /// Sort order of item lists (dropdown order).
    /// </summary>
    public enum StatusSortType
    {
        Default,
        Receive,
        Price,
        Atk,
        Def,
    }
}

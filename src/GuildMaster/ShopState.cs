namespace GuildMaster
{
    /// <summary>
    /// Selection state of a shop entry.
    /// </summary>
    public enum ShopState
    {
        None,
        Select,
    }
}

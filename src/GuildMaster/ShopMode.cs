namespace GuildMaster
{
    /// <summary>
    /// Shop page; the int value is the index of the page's scroll view.
    /// </summary>
    public enum ShopMode
    {
        Buy = 0,
        Sell = 1,
    }
}

namespace GuildMaster
{
    /// <summary>
    /// Item list filter. The values are the category group ids: 0 shows all, 1 weapons, 2 armor, 3 accessories, 4 misc items.
    /// </summary>
    public enum ItemRefineType
    {
        ITEMREFINE_TYPE_ALL = 0,
        ITEMREFINE_TYPE_WEAPON = 1,
        ITEMREFINE_TYPE_ARMOR = 2,
        ITEMREFINE_TYPE_ACCESSORY = 3,
        ITEMREFINE_TYPE_MISC = 4,
    }
}

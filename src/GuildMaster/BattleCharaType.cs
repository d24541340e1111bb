namespace GuildMaster
{
    /// <summary>
    /// Side of a battle character; the int value is the charatype of Actor and the merged groups.
    /// </summary>
    public enum BattleCharaType
    {
        Player = 0,
        Enemy = 1,
    }
}

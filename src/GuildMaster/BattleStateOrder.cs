namespace GuildMaster
{
    /// <summary>
    /// The battle states in the order a battle runs through them.
    /// </summary>
    public enum BattleStateOrder
    {
        BattleInit,
        BattleStart,
        CommandSelect,
        InCombat,
        TurnEnd,
        BattleEnd,
    }
}

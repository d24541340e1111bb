namespace GuildMaster
{
    /// <summary>
    /// How the current battle stands after a turn.
    /// </summary>
    public enum BattleFinishState
    {
        None,
        NextTurn,
        Win,
        Lose,
        Getaway,
    }
}

namespace GuildMaster
{
    /// <summary>
    /// Condition status of a battle character: Disabled (1) marks one that has fallen and can no longer act.
    /// </summary>
    public enum BattleEabled
    {
        Enabled = 0,
        Disabled = 1,
    }
}

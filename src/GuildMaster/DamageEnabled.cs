namespace GuildMaster
{
    /// <summary>
    /// Whether an enchant deals damage (its damageFlag).
    /// </summary>
    public enum DamageEnabled
    {
        Disabled = 0,
        Enabled = 1,
    }
}

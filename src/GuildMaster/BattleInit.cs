namespace GuildMaster
{
    /// <summary>
    /// First battle state, run from BattleManager.Initialize before the characters are created:
    /// it builds the battle groups of the party and the enemies.
    /// </summary>
    public class BattleInit : BattleState
    {
        public BattleInit()
        {
        }

        public override void Exec()
        {
            // The battle set-up is filled in by the battle issue.
            throw new global::System.NotImplementedException();
        }
    }
}

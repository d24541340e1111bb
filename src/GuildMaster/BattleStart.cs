namespace GuildMaster
{
    /// <summary>
    /// Battle state at the start of every turn, before the commands are chosen.
    /// </summary>
    public class BattleStart : BattleState
    {
        public BattleStart()
        {
        }

        public override void Exec()
        {
            // The turn opening is filled in by the battle issue.
            throw new global::System.NotImplementedException();
        }
    }
}

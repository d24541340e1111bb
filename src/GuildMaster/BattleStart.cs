namespace GuildMaster
{
    /// <summary>
    /// Battle state at the start of every turn, before the commands are chosen: the turn's
    /// outcome is open again, and the members choose their commands.
    /// </summary>
    public class BattleStart : BattleState
    {
        public BattleStart()
        {
        }

        public override void Exec()
        {
            BattleManager.Instance.IsBattleFinish = BattleFinishState.None;
            BattleManager.Instance.BattleStateChange(BattleStateOrder.CommandSelect);
        }
    }
}

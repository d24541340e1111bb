namespace GuildMaster
{
    /// <summary>
    /// One state of a battle. BattleManager.BattleStateChange finalizes the current state and
    /// runs Exec on the next. The base state does nothing: it stands in before the first change.
    /// </summary>
    public class BattleState
    {
        public BattleState()
        {
        }

        /// <summary>
        /// Starts the state's work.
        /// </summary>
        public virtual void Exec()
        {
        }

        /// <summary>
        /// Stops what the state still runs before the next state starts.
        /// </summary>
        public virtual void Finalization()
        {
        }
    }
}

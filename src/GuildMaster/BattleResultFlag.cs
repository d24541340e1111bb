namespace GuildMaster
{
    /// <summary>
    /// Result of a battle as kept in LoadSceneParam.battleResultFlag.
    /// </summary>
    public enum BattleResultFlag
    {
        Win = 0,
        Lose = 1,
    }
}

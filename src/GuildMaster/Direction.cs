namespace GuildMaster
{
    /// <summary>
    /// Move direction index on the research map.
    /// </summary>
    public enum Direction
    {
        UP,
        DOWN,
        LEFT,
        RIGHT,
    }
}

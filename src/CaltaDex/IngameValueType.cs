namespace CaltaDex
{
    /// <summary>
    /// Values of an on/off INGAME flag.
    /// </summary>
    public enum IngameValueType : int
    {
        OFF = 0,
        ON = 1,
    }
}

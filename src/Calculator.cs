/// <summary>
/// Unit conversions shared by the sound players and the message window: the scripts and the
/// sound tables give times in milliseconds, the engine takes seconds.
/// </summary>
public static class Calculator
{
    /// <summary>Milliseconds to seconds: 1500 gives 1.5.</summary>
    public static float GetCalcMillisecond(int millisecond)
    {
        return millisecond / 1000.0f;
    }
}

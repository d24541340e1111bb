namespace CaltaDex.UI
{
    /// <summary>Process a graphic command waits for (synchronize).</summary>
    public enum TargetProcess
    {
        Graphic,
        Sound,
        Message,
    }
}

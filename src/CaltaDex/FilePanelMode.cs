namespace CaltaDex
{
    /// <summary>Mode of the save/load screen: normal, or choosing the slot to swap with.</summary>
    public enum FilePanelMode
    {
        Normal,
        Change,
    }
}

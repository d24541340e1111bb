namespace CaltaDex.UI
{
    /// <summary>
    /// Panel holding the controls of a screen (view "ControlPanel").
    /// </summary>
    public class ControlPanel : UIBaseObjectController
    {
    }
}

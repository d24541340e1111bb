namespace CaltaDex.UI
{
    /// <summary>
    /// Full-screen view of one CG of the gallery (view "CGViewController").
    /// </summary>
    public class CGViewController : UIBaseObjectController
    {
    }
}

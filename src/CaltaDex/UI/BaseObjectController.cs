namespace CaltaDex.UI
{
    /// <summary>
    /// Plain UI object: the common operations of UIBaseObjectController on an object that has no control of its own (panels, slots, groups).
    /// </summary>
    public class BaseObjectController : UIBaseObjectController
    {
    }
}

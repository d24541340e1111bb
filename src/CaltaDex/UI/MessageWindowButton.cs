namespace CaltaDex.UI
{
    /// <summary>
    /// The menu button strip of the message window. While isLock is set the window does not
    /// show or hide it on hover.
    /// </summary>
    public class MessageWindowButton : UIBaseObjectController
    {
        public bool isLock;
    }
}

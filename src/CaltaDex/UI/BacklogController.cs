namespace CaltaDex.UI
{
    /// <summary>
    /// Backlog screen (view "BacklogController"): the messages read so far in the story.
    /// </summary>
    public class BacklogController : UIBaseObjectController
    {
        public void Initialize()
        {
            throw new global::System.NotImplementedException();
        }
    }
}

namespace CaltaDex.UI
{
    /// <summary>
    /// Debug screen (view "DebugScreenController"): jumps to screens and sets values for testing.
    /// </summary>
    public class DebugScreenController : UIBaseObjectController
    {
        public void Initialize()
        {
            throw new global::System.NotImplementedException();
        }

        public void UpdateScene()
        {
            throw new global::System.NotImplementedException();
        }
    }
}

namespace CaltaDex.UI
{
    /// <summary>
    /// Settings screen (view "ConfigController"): volumes, text speed and the other user settings.
    /// </summary>
    public class ConfigController : UIBaseObjectController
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

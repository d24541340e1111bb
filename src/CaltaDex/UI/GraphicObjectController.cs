namespace CaltaDex.UI
{
    /// <summary>
    /// One picture shown by the ADV graphic layer (view "GraphicObject").
    /// </summary>
    public class GraphicObjectController : UIBaseObjectController
    {
    }
}

namespace CaltaDex.UI
{
    /// <summary>
    /// One page of thumbnails of a gallery (view "GalleryViewController"), listed by GalleryBase.GalleryViewList.
    /// </summary>
    public class GalleryViewController : UIBaseObjectController
    {
    }
}

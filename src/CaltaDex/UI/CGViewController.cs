namespace CaltaDex.UI
{
    /// <summary>
    /// Full-screen view of one CG of the gallery (view "CGViewController"). The picture is
    /// gis/cg/&lt;file&gt;.png, as the scripts show it; a click anywhere closes the view.
    /// </summary>
    public class CGViewController : UIBaseObjectController
    {
        private const string GraphicRoot = "gis/cg";

        private const string GraphicDirectory = "cg/";

        /// <summary>The CG shown.</summary>
        public string FileName { get; private set; }

        /// <summary>Shows the CG fileName; the CG gallery is in its View state until Close.</summary>
        public void Show(string fileName)
        {
            FileName = fileName;
            ImageController cgImage = FindChild(gameObject, "CGImage").GetComponent<ImageController>();
            new LoadSprites().StandCharFace(GraphicRoot, fileName);
            // Through the base type, as the DB setup does: the image keeps its name.
            ((UIBaseObjectController)cgImage).SetupComponent(GraphicDirectory + fileName);
            GetComponent<ButtonController>().onUp.AddListener(Close);
            StatusManager.cgGalleryState = StatusManager.CGGalleryState.View;
        }

        /// <summary>Back to the thumbnails.</summary>
        public void Close()
        {
            StatusManager.cgGalleryState = StatusManager.CGGalleryState.Main;
            Destroy(gameObject);
        }
    }
}

using System;

namespace CaltaDex
{
    /// <summary>
    /// One row of the gallery table: a CG of the visual gallery (kind "visual", name = the CG file
    /// a script shows with \CG) or a scene of the event gallery (kind "event", name = the label of
    /// its \RPSET, script = the scenario file holding it). page is the 1-based character tab the
    /// entry is listed under; thumbnail the file under gis/thumbs/. galleryReadingFlag is set once
    /// the player has seen it (SetGalleryVisualReading / SetGalleryEventReading.SetReadingFlag).
    /// </summary>
    [Serializable]
    public class GalleryData
    {
        public const string Visual = "visual";
        public const string Event = "event";

        public int id;
        public string kind;
        public int page;
        public string name;
        public string script;
        public string thumbnail;
        public string title;
        public bool galleryReadingFlag;

        public GalleryData(int id, string kind, int page, string name, string script, string thumbnail, string title)
        {
            this.id = id;
            this.kind = kind;
            this.page = page;
            this.name = name;
            this.script = script;
            this.thumbnail = thumbnail;
            this.title = title;
            galleryReadingFlag = false;
        }
    }
}

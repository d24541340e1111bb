namespace CaltaDex.System
{
    /// <summary>Fixed system settings.</summary>
    public class Sysconf
    {
        public static readonly Sysconf Instance = new Sysconf();

        /// <summary>Seconds a scene change fades.</summary>
        public float SCENECHANGE_FADETIME = 0.5f;

        /// <summary>Scrollbar step of one backlog scroll (mouse wheel or arrow button).</summary>
        public float BACKLOG_VIEW_SCROLL_VALUE = 0.05f;
    }
}

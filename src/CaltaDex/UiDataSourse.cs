/*
 * Holds one layout row as plain public fields. The constructor copies its seventeen arguments one
 * to one without checks, and the Serializable attribute lets serializers read and write these
 * public fields directly.
 */
using System;

namespace CaltaDex
{
    /// <summary>
    /// One row of the CaltaDex layout table (uigis): where a UI part is drawn, its image module,
    /// its sounds and help text. Positions are float so they go straight into vectors.
    /// </summary>
    [Serializable]
    public class UiDataSourse
    {
        public int uigisid;
        public string uigispage;
        public string uigismodulename;
        public string uigistaskname;
        public bool uigisvisible;
        public bool uigisenabled;
        /// <summary>
        /// The initial and the display X/Y pairs are set independently; neither is derived from the
        /// other here.
        /// </summary>
        public float uigisinitialX;
        public float uigisinitialY;
        public float uigisdispX;
        public float uigisdispY;
        public string uigissndclickfileName;
        public string uigissndcursorfilename;
        public int uigisareawidth;
        public int uigisareaheight;
        /// <summary>
        /// The maximum comes before the minimum, both here and in the constructor's parameters, so
        /// positional callers must keep that order.
        /// </summary>
        public int uigismaxvalue;
        public int uigisminvalue;
        public string uigishelptext;

        /// <summary>
        /// Null strings and a minimum above the maximum are stored as given; nothing is trimmed,
        /// clamped or swapped.
        /// </summary>
        public UiDataSourse(int id, string page, string modulename, string taskname, bool visible, bool enabled,
            float initialX, float initialY, float dispX, float dispY, string sndClick, string sndCursor,
            int areawidth, int areaheight, int maxvalue, int minvalue, string helptext)
        {
            uigisid = id;
            uigispage = page;
            uigismodulename = modulename;
            uigistaskname = taskname;
            uigisvisible = visible;
            uigisenabled = enabled;
            uigisinitialX = initialX;
            uigisinitialY = initialY;
            uigisdispX = dispX;
            uigisdispY = dispY;
            uigissndclickfileName = sndClick;
            uigissndcursorfilename = sndCursor;
            uigisareawidth = areawidth;
            uigisareaheight = areaheight;
            uigismaxvalue = maxvalue;
            uigisminvalue = minvalue;
            uigishelptext = helptext;
        }
    }
}

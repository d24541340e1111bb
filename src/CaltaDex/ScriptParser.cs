using System.Collections.Generic;

namespace CaltaDex
{
    /// <summary>
    /// The scenario interpreter: the file being read, the text being shown and the face panel
    /// the current line asks for.
    /// </summary>
    public class ScriptParser
    {
        /// <summary>File name of the scenario being read.</summary>
        public string nowReadFileName = string.Empty;

        /// <summary>Text of the current \text block, as shown.</summary>
        public string MessageViewText = string.Empty;

        /// <summary>Non-zero while a face panel is being loaded.</summary>
        public int onLoadFlag;

        public List<string> facePanelBodyList = new List<string>();
        public List<string> facePanelFaceList = new List<string>();
        public string facePanelBodyRootPath = string.Empty;
        public string facePanelFaceRootPath = string.Empty;
        public List<string> facePanelBodyFileName = new List<string>();
        public List<string> facePanelFaceFileName = new List<string>();
    }
}

using System;

namespace CaltaDex
{
    /// <summary>
    /// One backlog entry: a text block as shown, who spoke it and its voice.
    /// </summary>
    [Serializable]
    public class BackLogData
    {
        public string charaName;
        public string message;
        public string voiceFile;

        public BackLogData(string charaName, string message, string voiceFile)
        {
            this.charaName = charaName;
            this.message = message;
            this.voiceFile = voiceFile;
        }
    }
}

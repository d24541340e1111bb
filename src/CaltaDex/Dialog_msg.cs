using System;

namespace CaltaDex
{
    /// <summary>
    /// One row of the dialog message table: the text shown for a message key.
    /// </summary>
    [Serializable]
    public class Dialog_msg
    {
        public int id;
        public string name;
        public string message;

        public Dialog_msg(int id, string name, string message)
        {
            this.id = id;
            this.name = name;
            this.message = message;
        }
    }
}

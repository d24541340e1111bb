using System;

namespace CaltaDex
{
    /// <summary>
    /// One row of the system sound table: the clip file played for a system sound name.
    /// </summary>
    [Serializable]
    public class System_SE
    {
        public int id;
        public string name;
        public string file_name;

        public System_SE(int id, string name, string file_name)
        {
            this.id = id;
            this.name = name;
            this.file_name = file_name;
        }
    }
}

using System.Collections.Generic;

namespace CaltaDex
{
    /// <summary>
    /// The script variables a save carries, copied from GlobalManager when made; on load they go
    /// back through GlobalManager.ResetAllVariable.
    /// </summary>
    public class SaveVariableData
    {
        /// <summary>INGAME variables.</summary>
        public Dictionary<string, string> saveIngames;
        /// <summary>PERMAN variables.</summary>
        public Dictionary<string, string> savePermans;
        /// <summary>Local variables of the running script.</summary>
        public Dictionary<string, string> saveLocalVariable;

        public SaveVariableData()
        {
            GlobalManager globalManager = SingletonMonoBehaviour<GlobalManager>.Instance;
            saveIngames = new Dictionary<string, string>(globalManager.GetAllIngames());
            savePermans = new Dictionary<string, string>(globalManager.GetAllPermans());
            saveLocalVariable = new Dictionary<string, string>(globalManager.GetAllLocalVariable());
        }
    }
}

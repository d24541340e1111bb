using UnityEngine;

namespace CaltaDex
{
    /// <summary>Program-level operations of the system menus.</summary>
    public class SystemCore
    {
        /// <summary>Ends the program (title Exit, system bar Exit).</summary>
        public void Check_Exit()
        {
            Application.Quit();
        }
    }
}

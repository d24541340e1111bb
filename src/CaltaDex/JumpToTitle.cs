using System;

namespace CaltaDex
{
    /// <summary>
    /// \JUMPTOTITLE: leaves the scenario for the title screen.
    /// </summary>
    public class JumpToTitle
    {
        public JumpToTitle()
        {
        }

        public void JumpTitle()
        {
            throw new NotImplementedException();
        }
    }
}

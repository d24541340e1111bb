/*
 * Forwards title-screen jumps to one JumpToTitle instance, which is created on first use and
 * reused afterwards.
 */
using CaltaDex;

namespace CaltaDex.System
{
    public class JumpToTitleWrapper
    {
        private JumpToTitle jumpToTitle;

        public JumpToTitleWrapper()
        { }

        public void JumpTitle()
        {
            if (jumpToTitle == null)
            {
                jumpToTitle = new JumpToTitle();
            }
            jumpToTitle.JumpTitle();
        }
    }
}

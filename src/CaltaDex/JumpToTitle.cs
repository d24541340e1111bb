namespace CaltaDex
{
    /// <summary>
    /// \JUMPTOTITLE: leaves the scenario for the title screen as the menus' Title does; the
    /// pictures, waits and menu of the scenario go with it.
    /// </summary>
    public class JumpToTitle
    {
        public JumpToTitle()
        {
        }

        public void JumpTitle()
        {
            SystemUtility.GetInstance().TitleButton_Click();
        }
    }
}

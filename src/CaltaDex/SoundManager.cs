namespace CaltaDex
{
    /// <summary>
    /// Names of the system SE channels. The value is the channel number passed to
    /// AudioManager.TestSysSeSetUp / PlaySysSE.
    /// </summary>
    public static class SoundManager
    {
        public enum SystemSECategory
        {
            /// <summary>Cursor and click sounds of the buttons (channel 0).</summary>
            button_cursor = 0,
        }
    }
}

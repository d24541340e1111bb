using System;

namespace CaltaDex.UI
{
    /// <summary>
    /// The ADV screen: message window, message text, waits. Each frame it lets the script run on.
    /// </summary>
    public class AdventureController : UIBaseObjectController
    {
        public static MessageTextController GetMessageText()
        {
            throw new NotImplementedException();
        }

        public static MessageWindowController GetMessageWindow()
        {
            throw new NotImplementedException();
        }

        public void Initialize()
        {
            throw new NotImplementedException();
        }

        public void UpdateScene()
        {
            throw new NotImplementedException();
        }
    }
}

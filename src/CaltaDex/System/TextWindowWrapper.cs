/*
 * Drives the adventure message window and its text through the controllers AdventureController
 * returns, fetching them again on each call. Clearing text also holds the script for the length of
 * the fade through the WaitWrapper that GameManager exposes.
 */
using UnityEngine;
using CaltaDex;
using CaltaDex.UI;

namespace CaltaDex.System
{
    public class TextWindowWrapper
    {
        MessageWindowController messageWindowController;
        MessageTextController   messageTextController;

        public TextWindowWrapper()
        { }

        public void ShowMessageWindow(MessageWindowController.DispValue dispValue, int fadeTime)
        {
            messageWindowController = AdventureController.GetMessageWindow();

            messageWindowController.Show(dispValue, fadeTime);

            MessageTextController messageTextController = AdventureController.GetMessageText();

            // The text follows the window: it fades in when the window is shown, and any other
            // display value fades it out over the same time.
            if(dispValue == MessageWindowController.DispValue.Show)
            {
                messageTextController.FadeInMessage(fadeTime);
            }
            else
            {
                messageTextController.FadeOutMessage(fadeTime);
            }
        }

        public void MessageChange(string flameValue, MessageWindowController.DispValue dispValue, int fadeTime)
        {

        }

        public void MessageClear(int fadeTime)
        {
            // The wait reuses fadeTime, so a fadeTime of 500 gives a wait of the same 500.
            messageTextController = AdventureController.GetMessageText();
            messageTextController.FadeOutMessage(fadeTime);

            //ウインドウ非表示にメッセージ表示が重なるので、ウェイトします
            GameManager.Instance.WrapperManager.WaitWrapper.Wait(fadeTime, WaitScriptController.CancelType.AllTypeCancel, null);
        }

        public void MessagePosition(int xPos, int yPos)
        {
            messageTextController = AdventureController.GetMessageText();
            // Only the text is moved here; the window itself is not touched.
            messageTextController.SetPosition(xPos, yPos);
        }
    }
}

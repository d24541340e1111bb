using UnityEngine;
using CaltaDex.System;

namespace CaltaDex.UI
{
    /// <summary>
    /// The ADV screen (view "AdventureController"): message window, message text, waits and the
    /// click area. Each frame it lets the script run on when StatusManager.isNextOrder is set, and
    /// a click (or Return / Space) reads the page, ends a click wait or cuts a wait short.
    /// </summary>
    public class AdventureController : UIBaseObjectController
    {
        private static AdventureController current;

        private MessageWindowController messageWindow;
        private MessageTextController messageText;
        private WaitScriptController waitScript;

        protected override void Awake()
        {
            base.Awake();
            current = this;
        }

        public static MessageTextController GetMessageText()
        {
            if (current.messageText == null)
            {
                current.messageText = current.GetComponentInChildren<MessageTextController>(true);
            }
            return current.messageText;
        }

        public static MessageWindowController GetMessageWindow()
        {
            if (current.messageWindow == null)
            {
                current.messageWindow = current.GetComponentInChildren<MessageWindowController>(true);
            }
            return current.messageWindow;
        }

        public void Initialize()
        {
            current = this;
            GetMessageWindow().SetupComponent(string.Empty);
            waitScript = GetComponentInChildren<WaitScriptController>(true);

            ButtonController clickArea = transform.Find("ClickArea").GetComponent<ButtonController>();
            clickArea.onUp.AddListener(Click);
            ButtonController textArea = GameObject.Find("MessageWindowObject/Colider/Colider").GetComponent<ButtonController>();
            textArea.onUp.AddListener(Click);

            // The window stays closed until the first page.
            StatusManager.isShowMessageWindow = false;
            GetMessageWindow().CloseMessageWindow();
        }

        /// <summary>A click on the ADV screen.</summary>
        public void Click()
        {
            if (StatusManager.isShowPopupmenu || StatusManager.isShowDialog || StatusManager.isCanNotClick)
            {
                return;
            }
            if (StatusManager.UserActionWait != WaitScriptController.UserActionWaitType.None)
            {
                waitScript.UserAction();
                return;
            }
            if (waitScript.IsWaiting)
            {
                waitScript.WaitCancel();
                return;
            }
            GetMessageText().Click();
        }

        public void UpdateScene()
        {
            // A right click opens the pop-up menu (the menu's own right click closes it).
            if (Input.GetMouseButtonDown(1) && !StatusManager.isCanNotClick)
            {
                AdvSystemUtility.GetInstance().MenuButton_Click();
                return;
            }

            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space))
            {
                Click();
            }

            AdvSystemCore core = GameManager.Instance.AdvSystemCore;
            ScriptParser parser = core.ScriptParser;
            if (parser.IsDialogWait)
            {
                DialogWrapper dialog = GameManager.Instance.WrapperManager.DialogWrapper;
                if (dialog.GetDialogResult() != DialogObjectController.ResultNone)
                {
                    parser.DialogAnswered(dialog.GetDialogTargetLabel());
                    StatusManager.isNextOrder = true;
                }
                return;
            }

            if (StatusManager.isNextOrder && !StatusManager.isScriptWait && !parser.IsEnd)
            {
                core.ScriptProgress();
            }
        }
    }
}

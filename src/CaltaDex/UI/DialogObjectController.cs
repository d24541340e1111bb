using UnityEngine;
using TMPro;

namespace CaltaDex.UI
{
    /// <summary>
    /// Confirmation window (view "DialogWindow"): a message, a yes (or OK) button and a no
    /// button. View: children "MessageText" (text), "YesButton" and "NoButton"
    /// (ButtonControllers). When a button is pressed the window remembers the answer and closes.
    /// </summary>
    public class DialogObjectController : UIBaseObjectController
    {
        /// <summary>Answer: none yet.</summary>
        public const int ResultNone = 0;
        /// <summary>Answer: yes / OK.</summary>
        public const int ResultYes = 1;
        /// <summary>Answer: no.</summary>
        public const int ResultNo = 2;

        /// <summary>Button type of a window with the OK button only.</summary>
        public const string ButtonTypeOk = "OK";

        private TextMeshProUGUI messageText;
        private ButtonController yesButton;
        private ButtonController noButton;
        private int dialogResult = ResultNone;
        private string okTarget = string.Empty;
        private string noTarget = string.Empty;
        private bool isFound = false;

        protected override void Awake()
        {
            base.Awake();
            FindParts();
        }

        /// <summary>
        /// Shows the window for a script: showText, the button type (ButtonTypeOk for a single OK
        /// button, anything else yes and no) and the labels to go to for each answer.
        /// </summary>
        public void Show(string showText, string buttonType, string okTarget, string noTarget)
        {
            FindParts();
            this.okTarget = okTarget;
            this.noTarget = noTarget;
            dialogResult = ResultNone;
            SetMessage(showText);
            SetOkOnly(buttonType == ButtonTypeOk);
            yesButton.onUp.AddListener(() => Answer(ResultYes));
            noButton.onUp.AddListener(() => Answer(ResultNo));
            StatusManager.isShowDialog = true;
            SetActive(true);
        }

        /// <summary>The answer: ResultNone, ResultYes or ResultNo.</summary>
        public int GetDialogResult()
        {
            return dialogResult;
        }

        /// <summary>The label of the answer given (empty before an answer).</summary>
        public string GetTargetLabel()
        {
            if (dialogResult == ResultYes)
            {
                return okTarget;
            }
            if (dialogResult == ResultNo)
            {
                return noTarget;
            }
            return string.Empty;
        }

        public ButtonController GetYesButton()
        {
            FindParts();
            return yesButton;
        }

        public ButtonController GetNoButton()
        {
            FindParts();
            return noButton;
        }

        public void SetMessage(string text)
        {
            FindParts();
            if (messageText != null)
            {
                messageText.text = text;
            }
        }

        public string GetMessage()
        {
            FindParts();
            return messageText != null ? messageText.text : string.Empty;
        }

        /// <summary>With true only the yes button shows, as the OK button.</summary>
        public void SetOkOnly(bool flag)
        {
            FindParts();
            noButton.SetActive(!flag);
        }

        private void Answer(int result)
        {
            dialogResult = result;
            StatusManager.isShowDialog = false;
            Destroy(gameObject);
        }

        private void FindParts()
        {
            if (isFound)
            {
                return;
            }
            isFound = true;
            Transform text = transform.Find("MessageText");
            messageText = text != null ? text.GetComponent<TextMeshProUGUI>() : GetComponentInChildren<TextMeshProUGUI>(true);
            yesButton = transform.Find("YesButton").GetComponent<ButtonController>();
            noButton = transform.Find("NoButton").GetComponent<ButtonController>();
        }
    }
}

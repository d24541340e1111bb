using System;
using System.Collections;
using UnityEngine;
using TMPro;
using DG.Tweening;

namespace CaltaDex.UI
{
    /// <summary>
    /// The message text of the ADV screen: shows a \text page (whole, at once), and when the
    /// player clicks lets the script go on. In auto mode a page goes on by itself after a while,
    /// in skip mode on the next frame.
    /// </summary>
    public class MessageTextController : UIBaseObjectController
    {
        /// <summary>The message window's current fade, which the text waits for.</summary>
        public static event Func<Tween> TweenEvent;

        /// <summary>Seconds a page stays in auto mode.</summary>
        private const float AutoSeconds = 2.0f;

        private TextMeshProUGUI messageText;
        private bool isWaitingClick;
        private Coroutine modeCoroutine;

        /// <summary>True while a page is shown and waits for the player.</summary>
        public bool IsWaitingClick
        {
            get { return isWaitingClick; }
        }

        private TextMeshProUGUI MessageText
        {
            get
            {
                if (messageText == null)
                {
                    messageText = GetComponent<TextMeshProUGUI>();
                }
                return messageText;
            }
        }

        /// <summary>
        /// Shows a page: opens the message window if it is hidden, puts the speaker on the name
        /// plate and the text in place, then waits for a click.
        /// </summary>
        public void ShowMessage(string charaName, string text)
        {
            MessageWindowController window = AdventureController.GetMessageWindow();
            if (!StatusManager.isShowMessageWindow)
            {
                window.OpenMessageWindow();
            }
            CanvasGroup group = window.GetComponent<CanvasGroup>();
            if (group != null && group.alpha < 1f)
            {
                window.OpenAlphaMessageWindow();
            }
            window.nameFramText = charaName;

            MessageText.text = text;
            SetAlpha(1f);
            StatusManager.isMessageShowing = false;
            isWaitingClick = true;

            if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto)
            {
                modeCoroutine = StartCoroutine(NextAfter(AutoSeconds));
            }
            else if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
            {
                modeCoroutine = StartCoroutine(NextAfter(0f));
            }
        }

        private IEnumerator NextAfter(float seconds)
        {
            if (seconds > 0f)
            {
                yield return new WaitForSeconds(seconds);
            }
            else
            {
                yield return null;
            }
            modeCoroutine = null;
            Click();
        }

        /// <summary>The player read the page: the script goes on.</summary>
        public void Click()
        {
            if (!isWaitingClick)
            {
                return;
            }
            isWaitingClick = false;
            StatusManager.isNextOrder = true;
        }

        public void FadeInMessage(int fadeTime)
        {
            TakeWindowTween();
            SetAlpha(1f);
        }

        public void FadeOutMessage(int fadeTime)
        {
            TakeWindowTween();
            SetAlpha(0f);
        }

        /// <summary>
        /// The window's fade registered through TweenEvent; the handlers are dropped, since the
        /// window registers again on every show. Nothing is drawn, so the text changes at once.
        /// </summary>
        private Tween TakeWindowTween()
        {
            Func<Tween> handler = TweenEvent;
            TweenEvent = null;
            return handler != null ? handler() : null;
        }

        private void SetAlpha(float alpha)
        {
            Color color = MessageText.color;
            color.a = alpha;
            MessageText.color = color;
        }

        /// <summary>Leaves skip mode.</summary>
        public void SkipStop()
        {
            StopModeCoroutine();
            StatusManager.messageTextMode = StatusManager.MessageTextMode.Normal;
        }

        /// <summary>Leaves auto mode.</summary>
        public void StopAutoMessage()
        {
            StopModeCoroutine();
            StatusManager.messageTextMode = StatusManager.MessageTextMode.Normal;
        }

        private void StopModeCoroutine()
        {
            if (modeCoroutine != null)
            {
                StopCoroutine(modeCoroutine);
                modeCoroutine = null;
            }
        }

        /// <summary>Waits until the script has put its next page up (or has stopped).</summary>
        public Coroutine WaitNextMessage()
        {
            return StartCoroutine(WaitNext());
        }

        private IEnumerator WaitNext()
        {
            while (StatusManager.isNextOrder)
            {
                yield return null;
            }
        }
    }
}

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;
using TMPro;

namespace CaltaDex.UI
{
    /// <summary>
    /// Notice (view "NoticeWindow"): a message, with an optional icon, that closes by itself after
    /// its display time or when clicked, ends the input block (StatusManager.isNotUserAction), and
    /// then raises its end event. View: children
    /// "MessageText" (text) and optional "Icon" (ImageController); a CanvasGroup on the root is
    /// used for the fade.
    /// </summary>
    public class NoticeWindowController : UIBaseObjectController, IPointerClickHandler
    {
        /// <summary>Where the notice is placed on the screen.</summary>
        public enum PositionType
        {
            Center,
            Top,
            Bottom,
        }

        /// <summary>How the notice appears and goes.</summary>
        public enum AnimationType
        {
            None,
            Fade,
        }

        private const float FadeTime = 0.2f;
        private const float PositionOffsetY = 200f;

        private TextMeshProUGUI messageText;
        private ImageController icon;
        private UnityAction endEvent = null;
        private AnimationType animationType = AnimationType.None;
        private bool isCompel = false;
        private bool isClosing = false;

        protected override void Awake()
        {
            base.Awake();
            FindParts();
        }

        /// <summary>
        /// Sets the text, the icon (directory + file name, empty for none), the place and the text
        /// colour (HTML colour string, empty keeps the view's colour).
        /// </summary>
        public void SetParam(string showText, string iconImage, PositionType positionType, string colorValue)
        {
            FindParts();
            if (messageText != null)
            {
                messageText.text = showText;
                Color color;
                if (!string.IsNullOrEmpty(colorValue) && ColorUtility.TryParseHtmlString(colorValue, out color))
                {
                    messageText.color = color;
                }
            }

            if (icon != null)
            {
                if (string.IsNullOrEmpty(iconImage))
                {
                    icon.SetActive(false);
                }
                else
                {
                    icon.SetActive(true);
                    icon.ChangeSprite(iconImage);
                }
            }

            switch (positionType)
            {
                case PositionType.Top:
                    SetPosition(0, PositionOffsetY);
                    break;
                case PositionType.Bottom:
                    SetPosition(0, -PositionOffsetY);
                    break;
                default:
                    SetPosition(0, 0);
                    break;
            }
        }

        /// <summary>
        /// Shows the notice for viewTime milliseconds (0 or less: until clicked). With isCompel it
        /// cannot be closed by a click.
        /// </summary>
        public void Show(AnimationType animationType, int viewTime, bool isCompel)
        {
            this.animationType = animationType;
            this.isCompel = isCompel;
            isClosing = false;
            SetActive(true);

            CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
            if (canvasGroup != null)
            {
                if (animationType == AnimationType.Fade)
                {
                    canvasGroup.alpha = 0;
                    canvasGroup.DOFade(1f, FadeTime);
                }
                else
                {
                    canvasGroup.alpha = 1;
                }
            }

            if (viewTime > 0)
            {
                DOVirtual.DelayedCall(viewTime / 1000f, Close);
            }
        }

        /// <summary>Replaces oldText with newText in the message.</summary>
        public void ChangeMessageText(string oldText, string newText)
        {
            FindParts();
            if (messageText != null)
            {
                messageText.text = messageText.text.Replace(oldText, newText);
            }
        }

        /// <summary>Sets what runs once the notice has closed.</summary>
        public void SetEndEvent(UnityAction call)
        {
            endEvent = call;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!isCompel)
            {
                Close();
            }
        }

        /// <summary>Closes the notice (after its fade), then raises the end event.</summary>
        public void Close()
        {
            if (isClosing || this == null)
            {
                return;
            }
            // A timer still running finds isClosing set and does nothing.
            isClosing = true;

            CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
            if (animationType == AnimationType.Fade && canvasGroup != null)
            {
                canvasGroup.DOFade(0f, FadeTime);
                DOVirtual.DelayedCall(FadeTime, Finish);
            }
            else
            {
                Finish();
            }
        }

        private void Finish()
        {
            // A notice's end gives the input back (GuildStructureUI blocks it up to its level-up notice).
            StatusManager.isNotUserAction = false;
            if (this != null)
            {
                Destroy(gameObject);
            }
            if (endEvent != null)
            {
                UnityAction call = endEvent;
                endEvent = null;
                call();
            }
        }

        private void FindParts()
        {
            if (messageText == null)
            {
                Transform text = transform.Find("MessageText");
                messageText = text != null ? text.GetComponent<TextMeshProUGUI>() : GetComponentInChildren<TextMeshProUGUI>(true);
            }
            if (icon == null)
            {
                Transform iconTrans = transform.Find("Icon");
                if (iconTrans != null)
                {
                    icon = iconTrans.GetComponent<ImageController>();
                }
            }
        }
    }
}

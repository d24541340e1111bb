using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

namespace CaltaDex.UI
{
    /// <summary>
    /// Full-screen panel used to fade the screen out (cover) and in (uncover). It fades the
    /// CanvasGroup on its object; the Image on it gives the colour.
    /// </summary>
    public class FadePanel : UIBaseObjectController
    {
        private CanvasGroup canvasGroup;
        private Image image;

        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);
            FindParts();
        }

        /// <summary>
        /// Fades in (isFadeIn: from covered to clear) or out (from clear to covered) over time
        /// seconds. With blockInput the panel catches the pointer while it is covering. onComplete
        /// runs when the fade ends.
        /// </summary>
        public void Play(bool isFadeIn, float time, bool blockInput, UnityAction onComplete = null)
        {
            FindParts();
            SetActive(true);

            float from = isFadeIn ? 1f : 0f;
            float to = isFadeIn ? 0f : 1f;
            if (image != null)
            {
                image.raycastTarget = blockInput;
            }

            if (canvasGroup != null)
            {
                canvasGroup.alpha = from;
                canvasGroup.DOFade(to, time);
            }

            DOVirtual.DelayedCall(time, () =>
            {
                if (this != null)
                {
                    if (canvasGroup != null)
                    {
                        canvasGroup.alpha = to;
                    }
                    // A clear panel lets the pointer through again.
                    if (isFadeIn && image != null)
                    {
                        image.raycastTarget = false;
                    }
                }
                if (onComplete != null)
                {
                    onComplete();
                }
            });
        }

        private void FindParts()
        {
            if (canvasGroup == null)
            {
                canvasGroup = GetComponent<CanvasGroup>();
            }
            if (image == null)
            {
                image = GetComponent<Image>();
            }
        }
    }
}

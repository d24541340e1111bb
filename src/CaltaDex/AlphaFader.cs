using DG.Tweening;
using TMPro;
using UnityEngine.UI;

namespace CaltaDex
{
    /// <summary>Fades an image or a text out to transparent.</summary>
    public class AlphaFader
    {
        /// <summary>Seconds of a fade.</summary>
        private const float FadeTime = 0.3f;

        public void FadeOutImage(Image image)
        {
            SequenceFadeOutImage(image);
        }

        public void FadeOutText(TextMeshProUGUI text)
        {
            SequenceFadeOutText(text);
        }

        /// <summary>The fade as a tween, to be put into a sequence.</summary>
        public Tween SequenceFadeOutImage(Image image)
        {
            return image.DOFade(0, FadeTime);
        }

        public Tween SequenceFadeOutText(TextMeshProUGUI text)
        {
            return text.DOFade(0, FadeTime);
        }
    }
}

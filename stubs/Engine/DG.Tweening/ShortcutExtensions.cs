// Stand-in for DG.Tweening ShortcutExtensions and the UI/audio/sprite/text modules (tween package): tweens of transforms, canvas groups, graphics, audio volume and text.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static T Targeted<T>(T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Targeted(DOTween.To(() => target.position, v => target.position = v, endValue, duration), target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.position, v => target.position = v, default(Vector3), duration);
            t.endFromStart = s => new Vector3(endValue, s.y, s.z);
            return Targeted(t, target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.position, v => target.position = v, default(Vector3), duration);
            t.endFromStart = s => new Vector3(s.x, endValue, s.z);
            return Targeted(t, target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Targeted(DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration), target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.localPosition, v => target.localPosition = v, default(Vector3), duration);
            t.endFromStart = s => new Vector3(endValue, s.y, s.z);
            return Targeted(t, target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.localPosition, v => target.localPosition = v, default(Vector3), duration);
            t.endFromStart = s => new Vector3(s.x, endValue, s.z);
            return Targeted(t, target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Targeted(DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration), target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Moves to the end position while jumping numJumps times jumpPower high; a Sequence, as in the package.</summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            if (numJumps < 1)
            {
                numJumps = 1;
            }
            var move = DOTween.To(() => target.position, v => target.position = v, endValue, duration);
            move.ease = Ease.Linear;
            move.evaluate = (start, end, f, loop) =>
            {
                float jf = f * numJumps;
                jf -= (float)Math.Floor(jf);
                if (f >= 1f)
                {
                    jf = 0f;
                }
                float up = jumpPower * 4f * jf * (1f - jf);
                return new Vector3(start.x + (end.x - start.x) * f, start.y + (end.y - start.y) * f + up, start.z + (end.z - start.z) * f);
            };
            var s = DOTween.Sequence();
            s.target = target;
            s.AppendTween(move);
            return s;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static int DOComplete(this Component target, bool withCallbacks = false)
        {
            return DOTween.Complete(target, withCallbacks);
        }
    }

    public static class DOTweenModuleUI
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            var t = DOTween.To(() => target.alpha, v => target.alpha = v, endValue, duration);
            t.target = target;
            return t;
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
        {
            var t = DOTween.ToAlpha(() => target.color, v => target.color = v, endValue, duration);
            t.target = target;
            return t;
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            var t = DOTween.ToAlpha(() => target.color, v => target.color = v, endValue, duration);
            t.target = target;
            return t;
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
        {
            var t = DOTween.To(() => target.color, v => target.color = v, endValue, duration);
            t.target = target;
            return t;
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Image target, Color endValue, float duration)
        {
            var t = DOTween.To(() => target.color, v => target.color = v, endValue, duration);
            t.target = target;
            return t;
        }

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
        {
            var t = DOTween.To(() => target.fillAmount, v => target.fillAmount = v, endValue, duration);
            t.target = target;
            return t;
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);
            t.target = target;
            return t;
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.sizeDelta, v => target.sizeDelta = v, endValue, duration);
            t.target = target;
            return t;
        }

        public static TweenerCore<float, float, FloatOptions> DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.value, v => target.value = v, endValue, duration);
            t.target = target;
            return t;
        }

        public static Tweener DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.verticalNormalizedPosition, v => target.verticalNormalizedPosition = v, endValue, duration);
            t.target = target;
            return t;
        }
    }

    public static class DOTweenModuleAudio
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this AudioSource target, float endValue, float duration)
        {
            if (endValue < 0f)
            {
                endValue = 0f;
            }
            else if (endValue > 1f)
            {
                endValue = 1f;
            }
            var t = DOTween.To(() => target.volume, v => target.volume = v, endValue, duration);
            t.target = target;
            return t;
        }
    }

    public static class DOTweenModuleSprite
    {
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            var t = DOTween.ToAlpha(() => target.color, v => target.color = v, endValue, duration);
            t.target = target;
            return t;
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            var t = DOTween.To(() => target.color, v => target.color = v, endValue, duration);
            t.target = target;
            return t;
        }
    }

    public static class ShortcutExtensionsTMPText
    {
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this TMP_Text target, float endValue, float duration)
        {
            var t = DOTween.ToAlpha(() => target.color, v => target.color = v, endValue, duration);
            t.target = target;
            return t;
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this TMP_Text target, Color endValue, float duration)
        {
            var t = DOTween.To(() => target.color, v => target.color = v, endValue, duration);
            t.target = target;
            return t;
        }

        /// <summary>Types the text in: the shown part grows from the start text to the end text.</summary>
        public static TweenerCore<string, string, StringOptions> DOText(this TMP_Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            var t = DOTween.Make<string, StringOptions>(() => target.text, v => target.text = v, endValue ?? string.Empty, duration,
                (a, b, f) => f >= 1f ? b : b.Substring(0, (int)(b.Length * f)));
            t.ease = Ease.Linear;
            t.target = target;
            return t;
        }
    }

    public enum ScrambleMode
    {
        None = 0,
        All = 1,
        Uppercase = 2,
        Lowercase = 3,
        Numerals = 4,
        Custom = 5
    }
}

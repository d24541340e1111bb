// Stand-in for DG.Tweening ShortcutExtensions and the UI/text modules (tween package): tweens of transforms, canvas groups, images and text.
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

        /// <summary>
        /// snapping is ignored in this stub; in the package, true rounds the tweened values to
        /// whole numbers.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.localPosition, v => target.localPosition = v, default(Vector3), duration);
            t.endFromStart = s => new Vector3(endValue, s.y, s.z);
            return Targeted(t, target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Targeted(DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration), target);
        }

        /// <summary>Moves to the end position while jumping numJumps times jumpPower high; a Sequence, as in the package.</summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            if (numJumps < 1)
            {
                numJumps = 1;
            }
            // snapping is not read here either, where the package would round the jump's positions
            // to whole numbers.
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
    }

    public static class DOTweenModuleUI
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            var t = DOTween.To(() => target.alpha, v => target.alpha = v, endValue, duration);
            t.target = target;
            return t;
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            var t = DOTween.ToAlpha(() => target.color, v => target.color = v, endValue, duration);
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
    }
}

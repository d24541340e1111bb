// Stand-in for DG.Tweening.DOTween and DOVirtual (tween package): making tweens of any value, delayed calls, killing by target.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTween
    {
        public static float timeScale = 1f;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static LoopType defaultLoopType = LoopType.Restart;
        public static bool defaultAutoKill = true;

        private class Initializer : IDOTweenInit
        {
        }

        /// <summary>
        /// The arguments are not read and the returned object sets nothing up in this stub, unlike
        /// the package, where Init applies the recycling, safe mode and log behaviour it is given.
        /// </summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            return new Initializer();
        }

        internal static TweenerCore<T, T, TOptions> Make<T, TOptions>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
            where TOptions : struct
        {
            var t = new TweenerCore<T, T, TOptions>();
            t.getter = getter;
            t.setter = setter;
            t.endValue = endValue;
            t.duration = duration;
            t.lerp = lerp;
            t.ease = defaultEaseType;
            t.loopType = defaultLoopType;
            t.autoKill = defaultAutoKill;
            t.Register();
            return t;
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make<float, FloatOptions>(getter, setter, endValue, duration, Lerps.Float);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make<Vector3, VectorOptions>(getter, setter, endValue, duration, Lerps.Vector3);
        }

        /// <summary>Tweens only the alpha of a colour; the other channels stay as they are at the start.</summary>
        public static TweenerCore<Color, Color, ColorOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            var t = Make<Color, ColorOptions>(getter, setter, default(Color), duration, Lerps.Color);
            t.endFromStart = start => new Color(start.r, start.g, start.b, endValue);
            t.plugOptions.alphaOnly = true;
            return t;
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            s.Register();
            return s;
        }

        public static int KillAll(bool complete = false)
        {
            int n = 0;
            foreach (var t in TweenRunner.All.ToArray())
            {
                if (t.killed)
                {
                    continue;
                }
                if (complete)
                {
                    TweenExtensions.Complete(t);
                }
                t.Kill();
                n++;
            }
            return n;
        }
    }

    public static class DOVirtual
    {
        /// <summary>Calls back once after the delay, on the frame clock.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            // ignoreTimeScale is not read in this stub; in the package, true makes the delayed
            // call run regardless of DOTween.timeScale.
            var t = new WaitTweener();
            t.duration = delay;
            t.ease = Ease.Linear;
            t.onStepComplete = callback;
            t.Register();
            return t;
        }
    }

    internal static class Lerps
    {
        internal static float Float(float a, float b, float f)
        {
            return a + (b - a) * f;
        }

        internal static Vector3 Vector3(Vector3 a, Vector3 b, float f)
        {
            return new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
        }

        internal static Color Color(Color a, Color b, float f)
        {
            return new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f);
        }
    }
}

// Stand-in for DG.Tweening TweenSettingsExtensions/TweenExtensions (tween package): loops, delay, ease, callbacks, sequence building, complete and kill.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t == null)
            {
                return t;
            }
            t.loops = loops == 0 ? 1 : (loops < 0 ? -1 : loops);
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null)
            {
                t.delay = delay;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onComplete = action;
            }
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null)
            {
                s.AppendTween(t);
            }
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s != null)
            {
                s.JoinTween(t);
            }
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Sends the tween to its end and calls back its completion; no effect on infinite loops.</summary>
        public static void Complete(this Tween t)
        {
            Complete(t, false);
        }

        /// <summary>
        /// withCallbacks is ignored here, so the nested tweens of a sequence fire their own
        /// callbacks as Goto passes them. In DOTween, a sequence's internal callbacks fire only
        /// when it is true.
        /// </summary>
        public static void Complete(this Tween t, bool withCallbacks)
        {
            if (t == null || t.killed || t.IsInfinite)
            {
                return;
            }
            t.Goto(t.FullDuration);
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed)
            {
                return;
            }
            if (complete)
            {
                Complete(t);
            }
            t.Kill();
        }
    }
}

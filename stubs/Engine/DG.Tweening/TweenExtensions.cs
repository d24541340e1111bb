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

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null)
            {
                return t;
            }
            SetLoops(t, loops);
            t.loopType = loopType;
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

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
            {
                t.ease = ease;
            }
            return t;
        }

        public static T SetAutoKill<T>(this T t) where T : Tween
        {
            return SetAutoKill(t, true);
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null)
            {
                t.autoKill = autoKillOnCompletion;
            }
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            return t;
        }

        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween
        {
            return t;
        }

        public static T SetId<T>(this T t, object objectId) where T : Tween
        {
            if (t != null)
            {
                t.id = objectId;
            }
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null)
            {
                t.target = target;
            }
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onStart = action;
            }
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onUpdate = action;
            }
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onStepComplete = action;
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

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onKill = action;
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

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null)
            {
                s.Insert(atPosition, t);
            }
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null)
            {
                s.AppendInterval(interval);
            }
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null)
            {
                s.InsertCallback(s.duration, callback);
            }
            return s;
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            if (s != null)
            {
                s.InsertCallback(atPosition, callback);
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

        public static void Pause(this Tween t)
        {
            if (t != null)
            {
                t.playing = false;
            }
        }

        public static void Play(this Tween t)
        {
            if (t != null)
            {
                t.playing = true;
            }
        }

        public static void TogglePause(this Tween t)
        {
            if (t != null)
            {
                t.playing = !t.playing;
            }
        }

        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t == null || t.killed)
            {
                return;
            }
            t.complete = false;
            t.completedLoops = 0;
            t.playing = true;
            t.Goto(includeDelay ? 0f : t.delay);
        }

        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t == null || t.killed)
            {
                return;
            }
            if (t.started)
            {
                t.Goto(t.delay);
            }
            t.complete = false;
            t.completedLoops = 0;
            t.position = includeDelay ? 0f : t.delay;
            t.playing = false;
        }

        public static bool IsActive(this Tween t)
        {
            return t != null && !t.killed;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && !t.killed && t.playing && !t.complete;
        }

        public static bool IsComplete(this Tween t)
        {
            return t != null && t.complete;
        }

        public static float Duration(this Tween t, bool includeLoops = true)
        {
            if (t == null)
            {
                return 0f;
            }
            if (!includeLoops)
            {
                return t.LoopDuration;
            }
            return t.IsInfinite ? float.PositiveInfinity : t.LoopDuration * t.loops;
        }

        public static float Elapsed(this Tween t, bool includeLoops = true)
        {
            if (t == null)
            {
                return 0f;
            }
            float p = t.position - t.delay;
            return p < 0f ? 0f : p;
        }

        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new WaitForTweenCompletion(t);
        }

        private sealed class WaitForTweenCompletion : CustomYieldInstruction
        {
            private readonly Tween tween;

            public WaitForTweenCompletion(Tween t)
            {
                tween = t;
            }

            public override bool keepWaiting
            {
                get { return tween != null && !tween.killed && !tween.complete; }
            }
        }
    }
}

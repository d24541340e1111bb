// Stand-in for DG.Tweening Tween/Tweener/Sequence (tween package): tweens that move their value on the frame clock, loop, wait, complete and call back when due.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart = 0,
        Yoyo = 1,
        Incremental = 2
    }

    /// <summary>
    /// Only ErrorsOnly is declared here; the DOTween enum also has Default and Verbose.
    /// </summary>
    public enum LogBehaviour
    {
        ErrorsOnly = 2
    }

    /// <summary>
    /// The values declared here match DOTween's, but InOutExpo, InOutCirc, InOutBack, the elastic
    /// and bounce eases and the other members are not declared. Any value without a case in
    /// Easing.Evaluate falls to its OutQuad default.
    /// </summary>
    public enum Ease
    {
        Linear = 1,
        InSine = 2,
        OutSine = 3,
        InOutSine = 4,
        InQuad = 5,
        OutQuad = 6,
        InOutQuad = 7,
        InCubic = 8,
        OutCubic = 9,
        InOutCubic = 10,
        InQuart = 11,
        OutQuart = 12,
        InOutQuart = 13,
        InQuint = 14,
        OutQuint = 15,
        InOutQuint = 16,
        InExpo = 17,
        OutExpo = 18,
        InCirc = 20,
        OutCirc = 21,
        InBack = 26,
        OutBack = 27,
    }

    public interface IDOTweenInit
    {
    }

    public abstract class Tween
    {
        public object target;
        public float timeScale = 1f;

        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true;

        internal float position;
        internal bool started;
        internal bool complete;
        internal bool killed;
        internal bool isSequenced;
        internal int completedLoops;

        internal TweenCallback onStepComplete;
        internal TweenCallback onComplete;

        internal Tween()
        {
        }

        internal abstract void Startup();

        internal abstract void ApplyAt(float eased, int loopIndex);

        /// <summary>True when what the tween sets is an engine object that was destroyed.</summary>
        internal virtual bool DrivesDestroyed()
        {
            return false;
        }

        internal virtual float LoopDuration
        {
            get { return duration; }
        }

        internal bool IsInfinite
        {
            get { return loops < 0; }
        }

        /// <summary>Delay plus every loop; infinite loops give float.MaxValue.</summary>
        internal float FullDuration
        {
            get { return IsInfinite ? float.MaxValue : delay + LoopDuration * loops; }
        }

        /// <summary>Moves the tween to an absolute time (delay included), setting its value and calling back what became due.</summary>
        internal void Goto(float pos)
        {
            if (killed)
            {
                return;
            }
            position = pos;
            if (pos < delay)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            float d = LoopDuration;
            float p = pos - delay;
            bool reachedEnd;
            int loopIndex;
            float fraction;
            if (d <= 0f)
            {
                reachedEnd = !IsInfinite;
                loopIndex = IsInfinite ? 0 : loops - 1;
                fraction = 1f;
            }
            else if (!IsInfinite && p >= d * loops)
            {
                reachedEnd = true;
                loopIndex = loops - 1;
                fraction = 1f;
            }
            else
            {
                reachedEnd = false;
                loopIndex = (int)(p / d);
                fraction = (p - loopIndex * d) / d;
            }
            float t = fraction;
            if (loopType == LoopType.Yoyo && (loopIndex % 2) == 1)
            {
                t = 1f - fraction;
            }
            ApplyAt(Easing.Evaluate(ease, t), loopType == LoopType.Yoyo ? 0 : loopIndex);
            int doneLoops = reachedEnd ? loops : loopIndex;
            while (completedLoops < doneLoops)
            {
                completedLoops++;
                if (onStepComplete != null)
                {
                    onStepComplete();
                }
                if (killed)
                {
                    return;
                }
            }
            if (reachedEnd && !complete)
            {
                complete = true;
                if (onComplete != null)
                {
                    onComplete();
                }
                if (autoKill)
                {
                    Kill();
                }
            }
        }

        internal void Kill()
        {
            if (killed)
            {
                return;
            }
            killed = true;
        }

        internal void Register()
        {
            TweenRunner.Add(this);
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
        }
    }

    /// <summary>A tween that only waits: DOVirtual.DelayedCall and callbacks in sequences.</summary>
    internal sealed class WaitTweener : Tweener
    {
        internal override void Startup()
        {
        }

        internal override void ApplyAt(float eased, int loopIndex)
        {
        }
    }

    public sealed class Sequence : Tween
    {
        private struct Item
        {
            public float start;
            public Tween tween;
        }

        private readonly List<Item> items = new List<Item>();
        private float lastStart;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal override float LoopDuration
        {
            get { return duration; }
        }

        internal void Insert(float atPosition, Tween t)
        {
            if (t == null)
            {
                return;
            }
            t.isSequenced = true;
            t.autoKill = false;
            TweenRunner.Remove(t);
            if (t.loops < 0)
            {
                t.loops = 1;
            }
            items.Add(new Item { start = atPosition, tween = t });
            lastStart = atPosition;
            float end = atPosition + t.FullDuration;
            if (end > duration)
            {
                duration = end;
            }
        }

        internal void AppendTween(Tween t)
        {
            Insert(duration, t);
        }

        internal void JoinTween(Tween t)
        {
            float at = lastStart;
            Insert(at, t);
            lastStart = at;
        }

        internal override void Startup()
        {
        }

        internal override void ApplyAt(float eased, int loopIndex)
        {
            float local = eased * duration;
            foreach (var item in items.ToArray())
            {
                var t = item.tween;
                float p = local - item.start;
                if (p < 0f)
                {
                    if (t.started && loopIndex > 0)
                    {
                        // A new loop of the sequence rewinds the parts not reached yet.
                        t.complete = false;
                        t.completedLoops = 0;
                        t.Goto(t.delay);
                    }
                    continue;
                }
                if (t.complete && loopIndex > 0 && p < t.FullDuration)
                {
                    t.complete = false;
                    t.completedLoops = 0;
                }
                if (t.complete)
                {
                    continue;
                }
                float full = t.FullDuration;
                t.Goto(p > full ? full : p);
            }
        }
    }

    /// <summary>Advances every playing tween once a frame on the engine clock.</summary>
    internal static class TweenRunner
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static bool hooked;

        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                UnityEngine.EngineLoop.Tick += Update;
            }
            if (!tweens.Contains(t))
            {
                tweens.Add(t);
            }
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        internal static List<Tween> All
        {
            get { return tweens; }
        }

        private static void Update()
        {
            float dt = UnityEngine.EngineLoop.FrameTime;
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || t.isSequenced)
                {
                    tweens.Remove(t);
                    continue;
                }
                // A tween whose engine object was destroyed stops without calling back.
                if (t.target is UnityEngine.Object uo && uo == null)
                {
                    t.killed = true;
                    tweens.Remove(t);
                    continue;
                }
                try
                {
                    t.Goto(t.position + dt * t.timeScale * DOTween.timeScale);
                }
                catch (Exception e)
                {
                    // Safe mode: a setter that reaches a destroyed object ("target or field is
                    // missing") kills its tween unlogged at the ErrorsOnly log level.
                    if (!t.DrivesDestroyed())
                    {
                        Console.Error.WriteLine("DOTween: a tween callback or setter threw, the tween is killed: " + e);
                    }
                    t.killed = true;
                }
                if (t.killed)
                {
                    tweens.Remove(t);
                }
            }
        }
    }

    internal static class Easing
    {
        internal static float Evaluate(Ease ease, float t)
        {
            const float PI = (float)Math.PI;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * PI / 2f);
                case Ease.OutSine:
                    return (float)Math.Sin(t * PI / 2f);
                case Ease.InOutSine:
                    return -((float)Math.Cos(PI * t) - 1f) / 2f;
                case Ease.InQuad:
                    return In(t, 2);
                case Ease.InOutQuad:
                    return InOut(t, 2);
                case Ease.InCubic:
                    return In(t, 3);
                case Ease.OutCubic:
                    return Out(t, 3);
                case Ease.InOutCubic:
                    return InOut(t, 3);
                case Ease.InQuart:
                    return In(t, 4);
                case Ease.OutQuart:
                    return Out(t, 4);
                case Ease.InOutQuart:
                    return InOut(t, 4);
                case Ease.InQuint:
                    return In(t, 5);
                case Ease.OutQuint:
                    return Out(t, 5);
                case Ease.InOutQuint:
                    return InOut(t, 5);
                case Ease.InExpo:
                    return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo:
                    return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InCirc:
                    return 1f - (float)Math.Sqrt(1 - t * t);
                case Ease.OutCirc:
                    return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InBack:
                    return 2.70158f * t * t * t - 1.70158f * t * t;
                case Ease.OutBack:
                    return 1f + 2.70158f * (float)Math.Pow(t - 1, 3) + 1.70158f * (float)Math.Pow(t - 1, 2);
                default:
                    // Ease.OutQuad is the default ease; the rest draw nothing different that matters here.
                    return Out(t, 2);
            }
        }

        private static float In(float t, int p)
        {
            return (float)Math.Pow(t, p);
        }

        private static float Out(float t, int p)
        {
            return 1f - (float)Math.Pow(1f - t, p);
        }

        private static float InOut(float t, int p)
        {
            return t < 0.5f ? (float)Math.Pow(2, p - 1) * (float)Math.Pow(t, p) : 1f - (float)Math.Pow(-2 * t + 2, p) / 2f;
        }
    }
}

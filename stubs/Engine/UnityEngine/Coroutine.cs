// Stand-in for UnityEngine.Coroutine and the yield instructions (engine): resumed by EngineLoop on the frame clock.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal Coroutines.Wait m_Wait;
        internal int m_YieldFrame;
        internal double m_ResumeAt;
        internal bool m_Done;
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !m_Predicate(); }
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return m_Predicate(); }
        }
    }

    /// <summary>
    /// Empty here, while Unity's AsyncOperation reports isDone and progress; a coroutine that
    /// yields one only waits a frame, as the last case of Step shows.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
    }

    // Stand-in part of the engine: the coroutine scheduler.
    internal static class Coroutines
    {
        internal enum Wait
        {
            Frame,
            Seconds,
            EndOfFrame,
            Coroutine,
        }

        private static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.m_Owner = owner;
            c.m_Routine = routine;
            c.m_Stack.Push(routine);
            s_Running.Add(c);
            owner.m_CoroutineCount++;
            Step(c);
            return c;
        }

        // Runs the coroutine until its next wait (nested enumerators run at once, as in the engine).
        private static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.m_Done)
                {
                    return;
                }
                if (!more)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0)
                    {
                        Finish(c);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                // Between frames (host calls) counts as the end of the previous frame.
                c.m_YieldFrame = EngineLoop.s_InFrame ? Time.s_FrameCount : Time.s_FrameCount - 1;
                if (y == null)
                {
                    c.m_Wait = Wait.Frame;
                    return;
                }
                WaitForSeconds ws = y as WaitForSeconds;
                if (ws != null)
                {
                    c.m_Wait = Wait.Seconds;
                    c.m_ResumeAt = Time.s_Time + ws.m_Seconds;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    c.m_Wait = Wait.EndOfFrame;
                    return;
                }
                Coroutine other = y as Coroutine;
                if (other != null)
                {
                    if (other.m_Done)
                    {
                        continue;
                    }
                    c.m_Wait = Wait.Coroutine;
                    other.m_Waiters.Add(c);
                    return;
                }
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                // Any other yielded object, such as an AsyncOperation, waits a single frame here;
                // Unity waits for an AsyncOperation to finish.
                c.m_Wait = Wait.Frame;
                return;
            }
        }

        private static void Finish(Coroutine c)
        {
            End(c);
            foreach (Coroutine w in c.m_Waiters.ToArray())
            {
                if (!w.m_Done && w.m_Wait == Wait.Coroutine)
                {
                    w.m_Wait = Wait.Frame;
                    Step(w);
                }
            }
            c.m_Waiters.Clear();
        }

        internal static void Stop(Coroutine c)
        {
            End(c);
        }

        private static void End(Coroutine c)
        {
            if (!c.m_Done)
            {
                c.m_Done = true;
                c.m_Owner.m_CoroutineCount--;
            }
            s_Running.Remove(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            if (owner.m_CoroutineCount == 0)
            {
                return;
            }
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (ReferenceEquals(c.m_Owner, owner))
                {
                    Stop(c);
                }
            }
        }

        // After Update: resume what waits for the next frame or for its seconds to pass.
        internal static void RunFrameWaits()
        {
            int frame = Time.s_FrameCount;
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (c.m_Done || c.m_YieldFrame >= frame)
                {
                    continue;
                }
                if (c.m_Wait == Wait.Frame || (c.m_Wait == Wait.Seconds && Time.s_Time >= c.m_ResumeAt - 1e-6))
                {
                    Step(c);
                }
            }
        }

        // After the frame's work: resume what waits for the end of the frame.
        internal static void RunEndOfFrame()
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (!c.m_Done && c.m_Wait == Wait.EndOfFrame)
                {
                    c.m_Wait = Wait.Frame;
                    Step(c);
                }
            }
        }
    }
}

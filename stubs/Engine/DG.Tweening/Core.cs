// Stand-in for DG.Tweening.Core / Plugins namespaces (tween package): getter/setter delegates, the typed tweener and the plugin option types.
using System;
using System.Linq;
using System.Reflection;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A tweener of one value: start read from the getter when it starts, end given or made from the start.</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue;
        public T2 endValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;

        internal Func<T2, T2> endFromStart;
        internal Func<T2, T2, float, T2> lerp;
        internal Func<T2, T2, float, int, T2> evaluate;

        internal TweenerCore()
        {
        }

        internal override void Startup()
        {
            startValue = (T2)(object)getter();
            if (endFromStart != null)
            {
                endValue = endFromStart(startValue);
            }
        }

        internal override void ApplyAt(float eased, int loopIndex)
        {
            T2 v;
            if (evaluate != null)
            {
                v = evaluate(startValue, endValue, eased, loopIndex);
            }
            else if (loopType == LoopType.Incremental && loopIndex > 0)
            {
                // Each loop carries on from where the last one ended.
                v = lerp(startValue, endValue, loopIndex + eased);
            }
            else
            {
                v = lerp(startValue, endValue, eased);
            }
            setter((T1)(object)v);
        }

        /// <summary>The setter's closure (or its own object) holds an engine object that was destroyed.</summary>
        internal override bool DrivesDestroyed()
        {
            object closure = setter.Target;
            if (closure is UnityEngine.Object owner)
            {
                return owner == null;
            }
            return closure != null && closure.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Any(f => f.GetValue(closure) is UnityEngine.Object o && o == null);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }

    public struct ColorOptions
    {
        public bool alphaOnly;
    }

    public struct VectorOptions
    {
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    /// <summary>Path data for path tweens; the code only imports this namespace.</summary>
    public class Path
    {
    }
}

// Stand-in part of the engine: sends Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        // Live behaviours sorted by [DefaultExecutionOrder], then by when they woke.
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static long s_Seq;

        // Most-derived parameterless method of that name, any visibility.
        internal static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> map;
            if (!s_Methods.TryGetValue(type, out map))
            {
                map = new Dictionary<string, MethodInfo>();
                s_Methods[type] = map;
            }
            MethodInfo mi;
            if (map.TryGetValue(name, out mi))
            {
                return mi;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (mi != null)
                {
                    break;
                }
            }
            map[name] = mi;
            return mi;
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo mi = Find(mb.GetType(), message);
            if (mi == null)
            {
                return;
            }
            try
            {
                object result = mi.Invoke(mb, null);
                IEnumerator routine = result as IEnumerator;
                // In this stub, any message whose method returns an IEnumerator runs as a
                // coroutine, unlike Unity, which allows this for Start but reports an error for a
                // coroutine Update.
                if (routine != null && (object)mb.m_GameObject != null && mb.m_GameObject.IsLive)
                {
                    Coroutines.Start(mb, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        private static int OrderOf(Type type)
        {
            object[] attrs = type.GetCustomAttributes(typeof(DefaultExecutionOrder), true);
            return attrs.Length > 0 ? ((DefaultExecutionOrder)attrs[0]).order : 0;
        }

        private static void Register(MonoBehaviour mb)
        {
            mb.m_Registered = true;
            mb.m_Order = OrderOf(mb.GetType());
            mb.m_Seq = ++s_Seq;
            int i = s_Behaviours.Count;
            while (i > 0 && s_Behaviours[i - 1].m_Order > mb.m_Order)
            {
                i--;
            }
            s_Behaviours.Insert(i, mb);
        }

        // Brings every behaviour under go to the state its activation asks for.
        internal static void Refresh(GameObject go)
        {
            RefreshMany(new List<GameObject> { go });
        }

        // Several hierarchies at once (a scene load): Awake/OnEnable follow [DefaultExecutionOrder] across all.
        internal static void RefreshMany(List<GameObject> roots)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in roots)
            {
                if (!go.m_Destroyed)
                {
                    Collect(go.transform, list);
                }
            }
            // Awake and OnEnable run in [DefaultExecutionOrder] order within one activation.
            foreach (MonoBehaviour mb in System.Linq.Enumerable.OrderBy(list, b => OrderOf(b.GetType())))
            {
                RefreshBehaviour(mb);
            }
        }

        private static void Collect(Transform t, List<MonoBehaviour> list)
        {
            foreach (Component c in t.m_GameObject.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    list.Add(mb);
                }
            }
            foreach (Transform ch in t.m_Children.ToArray())
            {
                Collect(ch, list);
            }
        }

        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || (object)mb.m_GameObject == null)
            {
                return;
            }
            bool live = mb.m_GameObject.IsLive;
            if (live)
            {
                if (!mb.m_Awoken)
                {
                    mb.m_Awoken = true;
                    Register(mb);
                    Send(mb, "Awake");
                    if (mb.m_Destroyed || !mb.m_GameObject.IsLive)
                    {
                        return;
                    }
                }
                if (mb.m_Enabled && !mb.m_EnabledCalled)
                {
                    mb.m_EnabledCalled = true;
                    Send(mb, "OnEnable");
                }
                else if (!mb.m_Enabled && mb.m_EnabledCalled)
                {
                    Disable(mb);
                }
            }
            else
            {
                Disable(mb);
                if (mb.m_CoroutineCount > 0)
                {
                    Coroutines.StopAll(mb);
                }
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (mb.m_EnabledCalled)
            {
                mb.m_EnabledCalled = false;
                Send(mb, "OnDisable");
            }
        }

        internal static void DestroyBehaviour(MonoBehaviour mb)
        {
            Coroutines.StopAll(mb);
            if (mb.m_Awoken && !mb.m_DestroyCalled)
            {
                mb.m_DestroyCalled = true;
                Send(mb, "OnDestroy");
            }
            s_Behaviours.Remove(mb);
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_EnabledCalled && (object)mb.m_GameObject != null && mb.m_GameObject.IsLive;
        }

        internal static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (!mb.m_Started && Runs(mb))
                    {
                        mb.m_Started = true;
                        any = true;
                        Send(mb, "Start");
                    }
                }
            }
        }

        internal static void RunMessage(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started && Runs(mb))
                {
                    Send(mb, message);
                }
            }
        }
    }
}

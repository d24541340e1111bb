// Stand-in for UnityEngine.GameObject (engine): components, activation with OnEnable/OnDisable, Find of active objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Scene root objects in creation order.
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();

        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        // Not in the scene: a loaded view (prefab) template or a clone being built.
        internal bool m_IsAsset;
        internal bool m_DontDestroyOnLoad;
        private string m_Tag = "Untagged";

        public GameObject(string name) : this(name, EngineLoop.s_SceneBuilding, false)
        {
            if (EngineLoop.s_SceneBuilding)
            {
                EngineLoop.s_BuiltObjects.Add(this);
            }
        }

        internal GameObject(string name, bool asset, bool rectTransform)
        {
            m_Name = name;
            m_IsAsset = asset;
            Transform t = rectTransform ? new RectTransform() : new Transform();
            t.m_GameObject = this;
            m_Components.Add(t);
            if (!asset)
            {
                s_Roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)m_Components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is kept in this stub, unlike Unity, which rejects a tag that is not
            // defined in its tag list.
            set { m_Tag = value; }
        }

        /// <summary>
        /// Any value is stored in this stub, unlike Unity, which accepts only layers 0 to 31 and
        /// reports other values as errors.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform t = transform;
                while ((object)t != null)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                    t = t.m_Parent;
                }
                return true;
            }
        }

        // Active in the hierarchy and part of the running scene: the engine sends messages only then.
        internal bool IsLive
        {
            get { return !m_Destroyed && !m_IsAsset && activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            Lifecycle.Refresh(this);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = AddComponentInternal(componentType);
            Lifecycle.Refresh(this);
            return c;
        }

        internal Component AddComponentInternal(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return transform;
            }
            if (componentType == typeof(RectTransform) || NeedsRectTransform(componentType))
            {
                EnsureRectTransform();
                if (componentType == typeof(RectTransform))
                {
                    return transform;
                }
            }
            // This stub neither adds the components a type names with [RequireComponent] nor
            // refuses a second copy of a type marked [DisallowMultipleComponent]; Unity does both.
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        // UI components live on a RectTransform, as in the engine.
        private static bool NeedsRectTransform(Type t)
        {
            string ns = t.Namespace ?? "";
            return ns == "UnityEngine.UI" || ns == "TMPro" || ns == "UnityEngine.EventSystems" || t.Name == "Canvas";
        }

        internal void EnsureRectTransform()
        {
            Transform old = transform;
            if (old is RectTransform)
            {
                return;
            }
            RectTransform rt = new RectTransform();
            rt.m_GameObject = this;
            rt.m_Parent = old.m_Parent;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform ch in rt.m_Children)
            {
                ch.m_Parent = rt;
            }
            if ((object)old.m_Parent != null)
            {
                int i = old.m_Parent.m_Children.IndexOf(old);
                old.m_Parent.m_Children[i] = rt;
            }
            m_Components[0] = rt;
            old.m_Destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c is T)
                {
                    results.Add((T)(object)c);
                }
            }
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(transform, includeInactive, list, true);
            return list.Count > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(transform, includeInactive, list, false);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> results)
        {
            GetComponentsInChildren(false, results);
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            CollectInChildren(transform, includeInactive, results, false);
        }

        // Depth-first, self first, children in sibling order; inactive objects skipped unless asked.
        private static bool CollectInChildren<T>(Transform t, bool includeInactive, List<T> results, bool firstOnly)
        {
            GameObject go = t.m_GameObject;
            if (!includeInactive && !go.activeInHierarchy)
            {
                return false;
            }
            foreach (Component c in go.m_Components)
            {
                if (!c.m_Destroyed && c is T)
                {
                    results.Add((T)(object)c);
                    if (firstOnly)
                    {
                        return true;
                    }
                }
            }
            foreach (Transform ch in t.m_Children)
            {
                if (CollectInChildren(ch, includeInactive, results, firstOnly))
                {
                    return true;
                }
            }
            return false;
        }

        public T GetComponentInParent<T>()
        {
            Transform t = transform;
            while ((object)t != null)
            {
                if (t.m_GameObject.activeInHierarchy)
                {
                    T c = t.m_GameObject.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
                t = t.m_Parent;
            }
            return default(T);
        }

        // ---- lookup ----

        // Every object of the running scene, depth-first from the roots.
        internal static List<GameObject> LiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in s_Roots.ToArray())
            {
                Walk(root.transform, list);
            }
            return list;
        }

        private static void Walk(Transform t, List<GameObject> list)
        {
            if (!t.m_GameObject.m_ActiveSelf || t.m_GameObject.m_Destroyed)
            {
                return;
            }
            list.Add(t.m_GameObject);
            foreach (Transform ch in t.m_Children)
            {
                Walk(ch, list);
            }
        }

        // Active objects only; "a/b/c" is a path ("/a/b" starts at a root). A path whose first
        // object is active but a later one is not is still found, as Transform.Find would, when no
        // wholly active path matches.
        public static GameObject Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            GameObject inactive = null;
            foreach (GameObject go in LiveObjects())
            {
                if (go.m_Name != parts[0])
                {
                    continue;
                }
                if (fromRoot && (object)go.transform.m_Parent != null)
                {
                    continue;
                }
                Transform cur = go.transform;
                Transform any = go.transform;
                for (int i = 1; i < parts.Length && (object)cur != null; i++)
                {
                    Transform next = null;
                    foreach (Transform ch in cur.m_Children)
                    {
                        if (ch.m_GameObject.m_ActiveSelf && !ch.m_GameObject.m_Destroyed && ch.m_GameObject.m_Name == parts[i])
                        {
                            next = ch;
                            break;
                        }
                    }
                    cur = next;
                }
                if ((object)cur != null)
                {
                    return cur.m_GameObject;
                }
                for (int i = 1; i < parts.Length && (object)any != null; i++)
                {
                    Transform next = null;
                    foreach (Transform ch in any.m_Children)
                    {
                        if (!ch.m_GameObject.m_Destroyed && ch.m_GameObject.m_Name == parts[i])
                        {
                            next = ch;
                            break;
                        }
                    }
                    any = next;
                }
                if ((object)any != null && (object)inactive == null)
                {
                    inactive = any.m_GameObject;
                }
            }
            return inactive;
        }

        // ---- destruction ----

        internal void DestroyHierarchyNow()
        {
            if (m_Destroyed)
            {
                return;
            }
            List<GameObject> all = new List<GameObject>();
            CollectAll(transform, all);
            // OnDisable for what was enabled, then OnDestroy for what was awake.
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        Lifecycle.Disable(mb);
                    }
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        Lifecycle.DestroyBehaviour(mb);
                    }
                }
            }
            Transform t = transform;
            if ((object)t.m_Parent != null)
            {
                t.m_Parent.m_Children.Remove(t);
                t.m_Parent = null;
            }
            s_Roots.Remove(this);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                }
                go.m_Destroyed = true;
            }
        }

        private static void CollectAll(Transform t, List<GameObject> all)
        {
            all.Add(t.m_GameObject);
            foreach (Transform ch in t.m_Children.ToArray())
            {
                CollectAll(ch, all);
            }
        }

        internal void RemoveComponentNow(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Lifecycle.Disable(mb);
                Lifecycle.DestroyBehaviour(mb);
            }
            m_Components.Remove(c);
            c.m_Destroyed = true;
        }
    }
}

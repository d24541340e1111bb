// Stand-in part of the engine: Instantiate's deep copy of a hierarchy, with references inside it remapped.
#pragma warning disable SYSLIB0050 // the flags are read only to mirror which fields the engine serializes
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private sealed class RefComparer : IEqualityComparer<Object>
        {
            public bool Equals(Object x, Object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(Object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        private static readonly object Skip = new object();

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if ((object)srcGo == null && (object)srcComp == null)
            {
                Object copy = original.ShallowCopy();
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            if ((object)srcGo == null)
            {
                srcGo = srcComp.m_GameObject;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(new RefComparer());
            GameObject clone = CloneTree(srcGo.transform, map);
            clone.m_Name = srcGo.m_Name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                Component from = pair.Key as Component;
                if ((object)from != null)
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            Transform t = clone.transform;
            if ((object)parent != null)
            {
                Vector3 wp = t.m_LocalPosition;
                Quaternion wr = t.m_LocalRotation;
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                if (worldPositionStays && !position.HasValue)
                {
                    t.position = wp;
                    t.rotation = wr;
                }
            }
            if (position.HasValue)
            {
                t.position = position.Value;
            }
            if (rotation.HasValue)
            {
                t.rotation = rotation.Value;
            }
            Publish(clone);
            return (object)srcComp != null ? map[srcComp] : clone;
        }

        // Puts a finished clone into the running scene and wakes it.
        private static void Publish(GameObject clone)
        {
            if (EngineLoop.s_SceneBuilding)
            {
                EngineLoop.s_BuiltObjects.Add(clone);
                return;
            }
            MarkInScene(clone.transform, false);
            if ((object)clone.transform.m_Parent == null)
            {
                GameObject.s_Roots.Add(clone);
            }
            Lifecycle.Refresh(clone);
        }

        internal static void MarkInScene(Transform t, bool asset)
        {
            t.m_GameObject.m_IsAsset = asset;
            foreach (Transform ch in t.m_Children)
            {
                MarkInScene(ch, asset);
            }
        }

        private static GameObject CloneTree(Transform src, Dictionary<Object, Object> map)
        {
            GameObject sgo = src.m_GameObject;
            GameObject go = new GameObject(sgo.m_Name, true, src is RectTransform);
            go.m_ActiveSelf = sgo.m_ActiveSelf;
            go.tag = sgo.tag;
            go.layer = sgo.layer;
            map[sgo] = go;
            map[src] = go.transform;
            for (int i = 1; i < sgo.m_Components.Count; i++)
            {
                Component sc = sgo.m_Components[i];
                if (sc.m_Destroyed)
                {
                    continue;
                }
                Component c = (Component)Activator.CreateInstance(sc.GetType(), true);
                c.m_GameObject = go;
                go.m_Components.Add(c);
                map[sc] = c;
            }
            foreach (Transform sch in src.m_Children)
            {
                if (sch.m_Destroyed)
                {
                    continue;
                }
                GameObject child = CloneTree(sch, map);
                child.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(child.transform);
            }
            return go;
        }

        private static bool IsCoreBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
        }

        // Serialized state: public and [SerializeField] fields (all fields of engine types).
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            Behaviour fb = from as Behaviour;
            if ((object)fb != null)
            {
                ((Behaviour)to).m_Enabled = fb.m_Enabled;
            }
            for (Type t = from.GetType(); t != null && !IsCoreBase(t); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f, engine))
                    {
                        continue;
                    }
                    if (t == typeof(Transform) && (f.Name == "m_Parent" || f.Name == "m_Children"))
                    {
                        continue;
                    }
                    object v = CloneValue(f.GetValue(from), map, 0, true);
                    if (!ReferenceEquals(v, Skip))
                    {
                        f.SetValue(to, v);
                    }
                }
            }
        }

        private static bool Serialized(FieldInfo f, bool engine)
        {
            if (f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0)
            {
                return false;
            }
            return engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        private static object CloneValue(object v, Dictionary<Object, Object> map, int depth, bool fieldLevel)
        {
            // A null stays null here, while Unity's serializer gives a null field of a
            // [Serializable] class a new instance when it copies.
            if (v == null)
            {
                return null;
            }
            Object o = v as Object;
            if ((object)o != null)
            {
                Object r;
                return map.TryGetValue(o, out r) ? r : o;
            }
            Type type = v.GetType();
            if (type.IsValueType || v is string)
            {
                return v;
            }
            if (v is Delegate)
            {
                return fieldLevel ? Skip : null;
            }
            Array a = v as Array;
            if (a != null)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(CloneValue(a.GetValue(i), map, depth + 1, false), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v;
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object e in src)
                {
                    copy.Add(CloneValue(e, map, depth + 1, false));
                }
                return copy;
            }
            // The engine serializes the game's own [Serializable] classes, not the runtime's (Dictionary...).
            if ((type.Attributes & TypeAttributes.Serializable) != 0 && type.Assembly != typeof(Object).Assembly && type.Assembly != typeof(object).Assembly && depth < 8)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Unlike Unity, which copies only public and [SerializeField] fields,
                        // every field of a nested object is copied here, including private and
                        // readonly ones; only const and [NonSerialized] fields are skipped.
                        if (f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0)
                        {
                            continue;
                        }
                        object fv = CloneValue(f.GetValue(v), map, depth + 1, true);
                        f.SetValue(copy, ReferenceEquals(fv, Skip) ? null : fv);
                    }
                }
                return copy;
            }
            // Other objects are not serialized: a field keeps what the new component made.
            return fieldLevel ? Skip : v;
        }
    }
}

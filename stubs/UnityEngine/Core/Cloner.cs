// Stand-in for Unity's engine (UnityEngine): Instantiate, the copy of an object hierarchy with its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly MethodInfo s_memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object plain = original.ShallowCopy();
                plain.name = original.name + "(Clone)";
                return plain;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject copy = CopyTree(srcGo, map, pairs);
            copy.name = srcGo.name + "(Clone)";
            foreach ((Component from, Component to) in pairs)
            {
                CopyFields(from, to, map);
            }
            Place(copy.transform, srcGo.transform, parent, worldStays, pos, rot);
            copy.transform.SetInScene(parent == null || parent.gameObject.m_inScene);
            copy.Refresh();
            return original is GameObject ? copy : map[original];
        }

        static void Place(Transform t, Transform src, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (parent != null)
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
            }
            if (pos.HasValue)
            {
                t.position = pos.Value;
                t.rotation = rot.Value;
            }
            else if (parent == null || worldStays)
            {
                t.position = src.position;
                t.rotation = src.rotation;
            }
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject dst = new GameObject(src.name, false);
            dst.m_activeSelf = src.m_activeSelf;
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.isStatic = src.isStatic;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.CopyLocal(src.transform);
            if (src.transform is RectTransform sr && dst.transform is RectTransform dr)
            {
                dr.CopyRect(sr);
            }
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed)
                {
                    continue;
                }
                Component n = Create(c);
                n.m_gameObject = dst;
                dst.m_components.Add(n);
                if (n is Behaviour b)
                {
                    b.enabledRaw = ((Behaviour)c).enabled;
                    b.m_awoken = false;
                    b.m_started = false;
                    b.m_enabledCalled = false;
                    SceneRegistry.Behaviours.Add(b);
                }
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in src.transform.m_children)
            {
                GameObject cc = CopyTree(child.gameObject, map, pairs);
                cc.transform.m_parent = dst.transform;
                dst.transform.m_children.Add(cc.transform);
            }
            return dst;
        }

        static Component Create(Component c)
        {
            if (c.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
            {
                return (Component)Activator.CreateInstance(c.GetType(), true);
            }
            return (Component)c.ShallowCopy();
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!engine && !IsSerialized(f))
                    {
                        continue;
                    }
                    f.SetValue(to, Remap(f.GetValue(from), f.GetValue(to), map, engine, 0));
                }
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized || f.IsLiteral)
            {
                return false;
            }
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static object Remap(object value, object fresh, Dictionary<Object, Object> map, bool engine, int depth)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object n) ? n : o;
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string)
            {
                return value;
            }
            if (value is UnityEngine.Events.UnityEventBase)
            {
                // A copy's events start without the listeners added at run time, as in Unity.
                return fresh;
            }
            if (value is Delegate || type.Namespace == "UnityEngine.Events" || depth > 4)
            {
                return fresh ?? (engine ? value : null);
            }
            if (value is Array array && array.Rank == 1)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), null, map, engine, depth + 1), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(Remap(item, null, map, engine, depth + 1));
                }
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(value is IEnumerable) && type.Namespace?.StartsWith("System") != true)
            {
                object copy = s_memberwise.Invoke(value, null);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Fields))
                    {
                        f.SetValue(copy, Remap(f.GetValue(value), null, map, true, depth + 1));
                    }
                }
                return copy;
            }
            return fresh ?? (engine ? value : null);
        }
    }
}

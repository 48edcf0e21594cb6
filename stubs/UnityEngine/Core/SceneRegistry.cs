// Stand-in for Unity's engine (UnityEngine): the list of live objects of the running scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class SceneRegistry
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Behaviour> Behaviours = new List<Behaviour>();

        internal static IEnumerable<Object> EnumerateObjects(Type type)
        {
            bool wantGo = type.IsAssignableFrom(typeof(GameObject));
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.m_destroyed || !go.m_inScene || !go.activeInHierarchy)
                {
                    continue;
                }
                if (wantGo)
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.m_components.ToArray())
                {
                    if (!c.m_destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static GameObject FindByName(string name)
        {
            foreach (GameObject go in Objects)
            {
                if (!go.m_destroyed && go.m_inScene && go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        internal static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.m_destroyed && go.m_inScene && go.transform.parent == null)
                {
                    yield return go;
                }
            }
        }
    }
}

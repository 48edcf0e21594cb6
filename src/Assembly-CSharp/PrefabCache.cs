using System.Collections.Generic;
using UnityEngine;

// Prefabs loaded once from Resources and kept by name for the spawn pools.
public class PrefabCache
{
    private static PrefabCache m_instance;
    public static PrefabCache Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PrefabCache();
            }
            return m_instance;
        }
    }

    private Dictionary<string, GameObject> m_prefabs = new Dictionary<string, GameObject>();

    public GameObject CreateOne(string _path, string _name)
    {
        GameObject prefab = Get(_name);
        if (prefab == null)
        {
            prefab = Resources.Load(_path) as GameObject;
            m_prefabs[_name] = prefab;
        }
        return prefab;
    }

    public GameObject Get(string _name)
    {
        GameObject prefab;
        m_prefabs.TryGetValue(_name, out prefab);
        return prefab;
    }
}

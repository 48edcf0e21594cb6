/*
 * Singleton registry of prefabs loaded from Resources under string keys; Summon instantiates them
 * at a given position and rotation. AddPrefab keeps the first prefab registered for a key and only
 * warns on a missing path or a duplicate key. Summon logs an error and returns null for an unknown
 * key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SummonManager : SingletonCS<SummonManager>
{
    private readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

    public void AddPrefab(string pKey, string resourcePath)
    {
        var prefab = Resources.Load<GameObject>(resourcePath);
        if ((prefab != null) && (!_prefabs.ContainsKey(pKey)))
            _prefabs.Add(pKey, prefab);
        else
            Debug.LogWarning("Not found prefab in path " + resourcePath + " or already has.");
    }

    public GameObject Summon(string pKey, Vector3 pos, Quaternion rotation)
    {
        if (_prefabs.ContainsKey(pKey))
        {
            var newGo = _prefabs[pKey];

            var go = UnityEngine.Object.Instantiate(newGo) as GameObject;
            go.transform.position = pos;
            go.transform.rotation = rotation;
            return go;
        }
        else
            Debug.LogError("Not Has Prefab With Key " + pKey);
        return null;

    }

    public void Clear()
    {
        // Forgets only the cached prefab references; objects already summoned stay in the scene.
        _prefabs.Clear();
    }
}

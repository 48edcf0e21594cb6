// Stand-in for PoolManager (PathologicalGames): pools spawn through Object.Instantiate and despawn by deactivating, reusing despawned instances;
// a culling pool destroys the despawned instances above its cullAbove cullDelay seconds after a despawn takes it above.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> m_pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                SpawnPool pool;
                if (m_pools.TryGetValue(key, out pool) && pool != null)
                {
                    return pool;
                }
                Debug.LogError("PoolManager: no SpawnPool named " + key);
                return null;
            }
        }

        public bool ContainsKey(string poolName)
        {
            SpawnPool pool;
            return m_pools.TryGetValue(poolName, out pool) && pool != null;
        }

        public SpawnPool Create(string poolName)
        {
            GameObject owner = new GameObject(poolName + "Pool");
            SpawnPool pool = owner.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            Add(pool);
            return pool;
        }

        internal void Add(SpawnPool pool)
        {
            m_pools[pool.poolName] = pool;
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool found;
            if (m_pools.TryGetValue(pool.poolName, out found) && ReferenceEquals(found, pool))
            {
                m_pools.Remove(pool.poolName);
            }
        }
    }

    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        public bool cullDespawned;
        public int cullAbove = 50;
        public int cullDelay = 60;
        internal bool cullingActive;
        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        public PrefabPool(GameObject prefab) : this(prefab != null ? prefab.transform : null)
        {
        }

        internal int TotalCount
        {
            get { return spawned.Count + despawned.Count; }
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = string.Empty;
        public readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
            {
                poolName = name.Replace("Pool", string.Empty);
            }
            PoolManager.Pools.Add(this);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public PrefabPool CreatePrefabPool(PrefabPool prefabPool)
        {
            prefabPools[prefabPool.prefab.name] = prefabPool;
            while (prefabPool.TotalCount < prefabPool.preloadAmount)
            {
                Transform inst = NewInstance(prefabPool, Vector3.zero, Quaternion.identity);
                inst.gameObject.SetActive(false);
                prefabPool.despawned.Add(inst);
            }
            return prefabPool;
        }

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            PrefabPool pool;
            if (!prefabPools.TryGetValue(prefabName, out pool))
            {
                Debug.LogError("SpawnPool " + poolName + ": no prefab pool for " + prefabName);
                return null;
            }
            pool.despawned.RemoveAll(t => t == null);
            Transform inst;
            if (pool.despawned.Count > 0)
            {
                inst = pool.despawned[0];
                pool.despawned.RemoveAt(0);
                inst.position = pos;
                inst.rotation = rot;
            }
            else
            {
                inst = NewInstance(pool, pos, rot);
            }
            pool.spawned.Add(inst);
            inst.gameObject.SetActive(true);
            return inst;
        }

        public bool IsSpawned(Transform instance)
        {
            return FindPool(instance) != null;
        }

        public void Despawn(Transform instance, Transform parent)
        {
            PrefabPool pool = Keep(instance, parent);
            if (pool != null && pool.cullDespawned && !pool.cullingActive && pool.TotalCount > pool.cullAbove)
            {
                pool.cullingActive = true;
                StartCoroutine(CullDespawned(pool));
            }
        }

        PrefabPool Keep(Transform instance, Transform parent)
        {
            PrefabPool pool = FindPool(instance);
            if (pool == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": " + instance.name + " was not spawned here");
                return null;
            }
            pool.spawned.Remove(instance);
            instance.SetParent(parent);
            instance.gameObject.SetActive(false);
            pool.despawned.Add(instance);
            return pool;
        }

        IEnumerator CullDespawned(PrefabPool pool)
        {
            yield return new WaitForSeconds(pool.cullDelay);
            while (pool.TotalCount > pool.cullAbove && pool.despawned.Count > 0)
            {
                DestroyInstance(pool.despawned[0]);
                pool.despawned.RemoveAt(0);
            }
            pool.cullingActive = false;
        }

        public int Count
        {
            get
            {
                int count = 0;
                foreach (PrefabPool pool in prefabPools.Values)
                {
                    count += pool.spawned.Count;
                }
                return count;
            }
        }

        public void Clear()
        {
            foreach (PrefabPool pool in prefabPools.Values)
            {
                pool.spawned.ForEach(DestroyInstance);
                pool.despawned.ForEach(DestroyInstance);
                pool.spawned.Clear();
                pool.despawned.Clear();
            }
        }

        // The battle's clean-up (ResoucesLoading.RemoveAllDespawn): every spawned instance despawned and removed from the
        // pool, neither cut nor handed out by a spawn again, since ResoucesLoading's model cache keeps the battle's enemies
        // and gives them back without a spawn in the next battle.
        public void DespawnAll2()
        {
            foreach (PrefabPool pool in prefabPools.Values)
            {
                foreach (Transform inst in pool.spawned)
                {
                    if (inst != null)
                    {
                        inst.SetParent(transform);
                        inst.gameObject.SetActive(false);
                    }
                }
                pool.spawned.Clear();
            }
        }

        Transform NewInstance(PrefabPool pool, Vector3 pos, Quaternion rot)
        {
            Transform inst = Instantiate(pool.prefab, pos, rot);
            inst.name = pool.prefab.name;
            inst.SetParent(transform);
            return inst;
        }

        static void DestroyInstance(Transform inst)
        {
            if (inst != null)
            {
                Destroy(inst.gameObject);
            }
        }

        PrefabPool FindPool(Transform instance)
        {
            foreach (PrefabPool pool in prefabPools.Values)
            {
                if (pool.spawned.Contains(instance))
                {
                    return pool;
                }
            }
            return null;
        }
    }
}

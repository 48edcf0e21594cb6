/*
 * Maps collider GameObjects to their root GameObjects through one shared instance. Add records
 * each pair once. It also records the pair in a second table when the root carries one of the
 * listed damage components. GetRoot falls back to the collider itself, while GetRootDamages
 * returns null for a missing entry. Clear removes entries whose root has no EnemyModel, so enemy
 * entries survive it.
 */
using System.Collections;
using UnityEngine;

public class ColliderCache
{
    public ColliderCache()
    {

    }
    protected static ColliderCache m_Instance = new ColliderCache();
    public static ColliderCache Instance
    {
        get { return m_Instance; }
    }

    private Hashtable m_colliders = new Hashtable();
    private Hashtable m_damages = new Hashtable();

    public GameObject GetRoot(GameObject c)
    {
        // The Hashtable indexer returns null for a missing key, so an unregistered collider maps
        // to itself.
        GameObject r = m_colliders[c] as GameObject;
        if (r == null)
        {
            r = c;
        }
        return r;
    }

    public GameObject GetRootDamages(GameObject c)
    {
        GameObject r = m_damages[c] as GameObject;
        return r;
    }

    public void Add(GameObject c, GameObject r)
    {
        // The first registration wins. A later Add for the same collider is ignored, even with a
        // different root.
        if (m_colliders.ContainsKey(c) == false)
        {
            m_colliders.Add(c, r);

            // The damage table is filled only on this first Add, and only when the root has a
            // matching component.
            if (r.GetComponent<DamageHandler>() || r.GetComponent<SimpleDamage>() || r.GetComponent<BlindageDamage>()
                || r.GetComponent<BaseDamage>() || r.GetComponent<SceneDestructible>()
                || r.GetComponent<BallonDamage>() || r.GetComponent<PlayerDamage>()
                || r.GetComponent<Robot.RobotDamage>()||r.GetComponent<BoxDamage>()|| r.GetComponent<ParaDrop>())
            {
                m_damages.Add(c, r);
            }
        }
    }

    public void Clear()
    {
        // Keys are collected first and removed afterwards, because removing from a Hashtable while
        // enumerating it throws.
        ArrayList removeKeyList = new ArrayList();
        foreach (DictionaryEntry o in m_colliders)
        {
            GameObject obj = o.Value as GameObject;
            // Unity's bool test on obj is false for destroyed or null roots, so those entries are
            // not selected here.
            if (obj && obj.GetComponent<EnemyModel>() == null)
            {
                removeKeyList.Add(o.Key);
            }
        }

        for (int i = 0; i < removeKeyList.Count; i++)
            m_colliders.Remove(removeKeyList[i]);

        removeKeyList.Clear();
        foreach (DictionaryEntry o in m_damages)
        {
            GameObject obj = o.Value as GameObject;
            if (obj && obj.GetComponent<EnemyModel>() == null)
            {
                removeKeyList.Add(o.Key);
            }
        }
        for (int i = 0; i < removeKeyList.Count; i++)
            m_damages.Remove(removeKeyList[i]);
        removeKeyList.Clear();
    }

    /// <summary>
    /// Sets the registered root of c active or inactive. An unregistered c, or an empty table,
    /// changes nothing.
    /// </summary>
    public void SetCollider(GameObject c, bool xxx)
    {
        int count = m_colliders.Count;
        for (int i = 0; i < count; i++)
        {
            if (m_colliders.ContainsKey(c))
            {
                GameObject obj = m_colliders[c] as GameObject;
                obj.SetActive(xxx);
            }
        }
    }
}

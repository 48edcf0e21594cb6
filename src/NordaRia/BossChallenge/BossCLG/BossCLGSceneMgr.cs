/*
 * Holds the boss-challenge scene's shared references as a scene singleton: the instance is
 * published in Awake and cleared in OnDestroy, so Ins is null before the object wakes and after it
 * is destroyed. m_AreaEnemy groups enemies by an integer area key, and RemoveFromArea takes a
 * single enemy out of that grouping.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossCLGSceneMgr : MonoBehaviour
{
    public static BossCLGSceneMgr Ins { get { return m_ins; } }

    private static BossCLGSceneMgr m_ins;

    public List<SceneCover> m_PlayCover;
    public List<SceneCover> m_SecondCover;

    public List<GameObject> m_Tower;
    public List<GameObject> m_Zone;
    public GameObject m_FirePrefab;
    public GameObject m_PoSuiEffect;
    public GameObject m_FenChenEffect;
    public List<GameObject> m_GuoDao;

    public Dictionary<int, List<EnemyModel>> m_AreaEnemy = new Dictionary<int, List<EnemyModel>>();
    public int m_AreaIndex = -1;


    void Awake()
    {
        m_ins = this;
    }

    void OnDestroy()
    {
        m_ins = null;
    }

    public void RemoveFromArea(EnemyModel e)
    {
        // The keys are copied into a list so they can be reached by index. The loop walks them in
        // the reverse of their enumeration order and stops after the first list that holds the
        // enemy, so an enemy listed under two keys leaves only one of them.
        List<int> keys = new List<int>(m_AreaEnemy.Keys);
        for (int i = m_AreaEnemy.Count; i > 0; i--)
        {
            if (m_AreaEnemy[keys[i-1]].Contains(e))
            {
                m_AreaEnemy[keys[i-1]].Remove(e);
                return;
            }
        }
    }
}

using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

// Drops of the battle royale mode: item prefabs cached by id, the items shown falling to the ground, the aircraft.
public class BattleDropMgr
{
    public class DropItemData
    {
        public GameDefine.EN_ObjectType m_Type;
        public GameDefine.ObjectInfo m_Attribute;
        public int time;
        public bool isExercise;
        public Vector3 setPos;
        public Vector3 endPos;
        public Vector3 toward;
        public Vector3 scaling;
        public bool isPickup;
        public string key;

        public void Initkey()
        {
            key = (int)m_Type + "_" + m_Attribute.objectId;
        }
    }

    private static BattleDropMgr m_ins;
    public static BattleDropMgr Ins
    {
        get
        {
            if (m_ins == null)
            {
                m_ins = new BattleDropMgr();
            }
            return m_ins;
        }
    }

    public GameObject UsePonl;
    private Dictionary<int, GameObject> m_prefabs = new Dictionary<int, GameObject>();
    private List<ParaDrop> m_aircrafts = new List<ParaDrop>();

    public void Init()
    {
        Close();
        UsePonl = new GameObject("BattleDropUse");
    }

    public void Cache(List<GameDefine.ObjectInfo> _items)
    {
        for (int i = 0; i < _items.Count; i++)
        {
            int id = _items[i].objectId;
            if (!m_prefabs.ContainsKey(id))
            {
                m_prefabs[id] = Resources.Load("BattleDrop/" + id) as GameObject;
            }
        }
    }

    public ParaDrop GetAaircraft()
    {
        return CreateAircraft("BattleDrop/ParaDropAaircraft");
    }

    public ParaDrop GetAaircraftAttack()
    {
        return CreateAircraft("BattleDrop/ParaDropAttack");
    }

    private ParaDrop CreateAircraft(string _path)
    {
        GameObject prefab = Resources.Load(_path) as GameObject;
        GameObject go = prefab != null ? Object.Instantiate(prefab) : new GameObject(_path);
        ParaDrop aircraft = go.GetComponent<ParaDrop>() ?? go.AddComponent<ParaDrop>();
        m_aircrafts.Add(aircraft);
        return aircraft;
    }

    public GameObject ShowDropItem(DropItemData _data)
    {
        GameObject prefab;
        m_prefabs.TryGetValue(_data.m_Attribute.objectId, out prefab);
        GameObject item = prefab != null ? Object.Instantiate(prefab) : new GameObject();
        item.name = _data.key;
        item.transform.SetParent(UsePonl.transform);
        item.transform.position = _data.setPos;
        item.transform.eulerAngles = _data.toward;
        item.transform.localScale = _data.scaling;
        if (_data.setPos != _data.endPos)
        {
            item.transform.DOMove(_data.endPos, 1.0f);
        }
        return item;
    }

    public void Close()
    {
        if (UsePonl != null)
        {
            Object.Destroy(UsePonl);
            UsePonl = null;
        }
        for (int i = 0; i < m_aircrafts.Count; i++)
        {
            if (m_aircrafts[i] != null)
            {
                Object.Destroy(m_aircrafts[i].gameObject);
            }
        }
        m_aircrafts.Clear();
    }
}

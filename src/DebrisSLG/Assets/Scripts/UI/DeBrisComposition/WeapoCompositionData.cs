/*
 * Keeps an in-memory map from debris ID to debris count, keyed with ObscuredInt. The map is built
 * lazily on first access from the weapon config rows and the counts in SaveManager. Additions go
 * through AddObjectManager as item grants, while save writes a clamped count straight into the map
 * and SaveManager. WeaponsToDebris decides whether a granted weapon arrives as the weapon itself
 * or, when the player already owns it, as a stack of debris.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class WeapoCompositionData
{
    private static WeapoCompositionData m_instance = null;
    private static readonly object lockHelper = new object();
    public static WeapoCompositionData Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new WeapoCompositionData();
                        
                    }
                }
            }
            return m_instance;
        }
    }
    private Dictionary<ObscuredInt, ObscuredInt> m_DebrisDict;
    /// <summary>
    /// m_DebrisDict is assigned before init runs, so the DebrisDict reads inside init see the new
    /// dictionary rather than building it again.
    /// </summary>
    public Dictionary<ObscuredInt, ObscuredInt> DebrisDict { get { if (m_DebrisDict == null) { m_DebrisDict = new Dictionary<ObscuredInt, ObscuredInt>(); init(); } return m_DebrisDict; } set { m_DebrisDict = value; } }


    public void init()
    {
        for (int i = 0; i < wpnConfig.Instance().num(); i++)
        {
            string weaponid = wpnConfig.Instance().get(i, "wpn_ID");
            int weaponType = wpnConfig.Instance().getInt(i, "wpn_type");
            // Only weapon IDs of at most four characters with wpn_type 1 to 3 get a debris entry.
            // Two config rows with the same ID would make Add throw on the duplicate key.
            if (weaponid.Length > 4)
                continue;
            if (weaponType > 3 || weaponType < 1)
                continue;

            ObscuredInt DebrisID = GetDebrisID(weaponid);
            ObscuredInt num = SaveManager.Instance.GetDebris(DebrisID);
            DebrisDict.Add(DebrisID, num);
        }
    }


    public ObscuredInt GetDebrisID(ObscuredInt weaponid)
    {
        // Prefixes "10" to the weapon ID, so weapon 1234 becomes debris 101234. With init's
        // four-character limit the result stays at six digits.
        return (ObscuredInt)int.Parse(String.Format("{0}{1}",10,weaponid));
    }

    public ObscuredInt GetDebrisID(string weaponid)
    {
        return (ObscuredInt)int.Parse(String.Format("{0}{1}", 10, weaponid));
    }

    //升级联网
    public void NetDebrisToLocal(List<Debris> _debrisList  )
    {
        foreach (Debris deterpb in _debrisList)
        {
            // Every entry is granted with source 76. Entries whose ID is not in DebrisDict are
            // logged and skipped by AddDebris.
            AddDebris(deterpb.id, deterpb.num, 76);
        }

    }
    //升级不联网
    public void PVEDebrisToLocal(List<Debris> _debrisList)
    {
        foreach (Debris deterpb in _debrisList)
        {
            AddDebris(deterpb.id, deterpb.num, 76);
        }
    }

    //获取本地碎片信息
    public List<Debris> BaseGetLocalInfo()
    {
        List<Debris>  info = new List<Debris>();
        // One record per pvp_gun_debris row; the count comes from DebrisDict, so an ID missing
        // from it is logged and reported as 0.
        for (int i = 0; i < pvp_gun_debris.Instance().num(); i++)
        {
            Debris debris = new Debris();
            debris.id = pvp_gun_debris.Instance().getInt(i, "id");
            debris.num = GetDebris(debris.id);
            debris.price = pvp_gun_debris.Instance().getInt(i, "price");
            debris.compound_num = pvp_gun_debris.Instance().getInt(i, "total_num");
            info.Add(debris);
        }
        return info;
    }

    //单件添加内存
    public bool AddDebris(ObscuredInt weaponid, ObscuredInt value, int source )
    {
        // Only checks the ID and hands the grant to AddObjectManager; DebrisDict itself is not
        // changed here.
        if (!DebrisDict.ContainsKey(weaponid))
        {
            Debug.Log("The wrong gun ID :" + weaponid);
            return false;
        }
        GameDefine.ObjectInfo info;
        info = new GameDefine.ObjectInfo();
        info.objectType = GameDefine.EN_ObjectType.ObjectItem;
        info.objectId = (int)weaponid;
        info.objectNum = value;
        AddObjectManager.Instance.AddObjectByObjectInfo(info, source);

        return true;
    } 

    //修改本地 和 保存 本地碎片数量
    public void save(ObscuredInt weaponid, ObscuredInt value)
    {
        // The indexer throws KeyNotFoundException for an unknown ID. The sum is clamped to
        // 0..9999: for example, 9990 + 20 stores 9999 and 5 + (-8) stores 0.
        ObscuredInt temp = (ObscuredInt)((int)DebrisDict[weaponid] + value);
        if (temp < 0)
            temp = (ObscuredInt)0;
        else if (temp > 9999)
            temp = (ObscuredInt)9999;
        DebrisDict[weaponid] = temp;

        SaveManager.Instance.SaveDebris(weaponid, temp);
    }

    //获取相应武器碎片
    public ObscuredInt GetDebris(ObscuredInt weaponid)
    {
        if (!DebrisDict.ContainsKey(weaponid))
        {
            Debug.Log("The wrong gun ID :" + weaponid);
            return 0;
        }
        ObscuredInt num = DebrisDict[weaponid];
        return num;
    }

    public GameDefine.ObjectInfo WeaponsToDebris(int weaponid)
    {
        GameDefine.ObjectInfo info;
        info = new GameDefine.ObjectInfo(); 
        
        // An owned gun turns into debris: the item ID is "5" followed by the weapon ID (1234 gives
        // 51234), and the count is the weapon's total_num. An unowned gun is granted as one
        // weapon.
        if (GunDataManager.Instance.GetSameGun(weaponid) != 0)
        {
            int value = wpnConfig.Instance().getIntById(weaponid.ToString(), "total_num");
            info.objectType = GameDefine.EN_ObjectType.ObjectItem;
            info.objectId = int.Parse(String.Format("5{0}", weaponid));
            info.objectNum = (ObscuredInt)value;
        }
        else
        {
            info.objectType = GameDefine.EN_ObjectType.ObjectWeapen;
            info.objectId = weaponid;
            info.objectNum = (ObscuredInt)1;
        }
        return info;

    }
    public GameDefine.ObjectInfo WeaponsToDebris(GameDefine.ObjectInfo info)
    {
        return WeaponsToDebris(info.objectId);

    }


}

/*
 * Keeps the in-memory list of owned guns, loaded from SaveManager together with a counter that
 * issues each gun's unique ID, and writes most changes back to SaveManager. AddGun and
 * AddGunNoSave create entries. The lookups scan the list linearly. UseGun copies a chosen gun into
 * PlayerDataManager's weapon slots and broadcasts refresh events, and Compatible gives a unique ID
 * to slot weapons that lack one. The Instance getter calls InitData right after construction, and
 * GetMglibValue reads a CRC of the installed package through MgLib.
 */
using UnityEngine;
using System.Collections.Generic;
using LogSystem;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Common;

/// <summary>
/// 枪械管理类
/// 转盘枪管理
/// </summary>
public class GunDataManager
{

    #region Singleton

    /// <summary>
    /// x1.0.4`增加锁
    /// </summary>
    private static readonly object lockHelper = new object();

    /// <summary>
    /// Created lazily by Instance and null until first access.
    /// </summary>
    private static GunDataManager m_instance;

    /// <summary>
    /// 转盘单例
    /// </summary>
    public static GunDataManager Instance
    {
        get
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops two threads that both passed the outer test from each building
            // an instance.
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new GunDataManager();
                        // Fills dataList and indexID from SaveManager; the list methods below read
                        // dataList with no null check of their own.
                        m_instance.InitData();
                    }
                }
            }
            return m_instance;
        }

    }
    #endregion

    /// <summary>
    /// Every owned gun. UseGun(int) and GetGunDataByWeaponID return the first match in list order,
    /// so when several guns share a WeaponID the earliest added wins.
    /// </summary>
    private List<GunData> dataList;
    #region interface

    /// <summary>枪械数据初始化
    /// </summary>
    public void InitData()
    {
       dataList = SaveManager.Instance.LoadGunData();
       indexID = SaveManager.Instance.LoadGunDataIndex();
    }

    /// <summary>保证枪械的存储UID唯一性
    /// </summary>
    private ObscuredInt indexID;

    /// <summary> 枪械ID自增
    ///  
    /// </summary>
    public void AddID()
    {
        // The counter is incremented before use, so a loaded counter of 41 gives the next gun
        // UniqueID 42. It is saved at once so the same ID is not issued again after a restart.
        indexID++;
        SaveManager.Instance.SaveGunDataIndex(indexID);
    }

    /// <summary>增加枪械
    /// </summary>
    /// <param name="weaponID">枪械id</param>
    /// <param name="star">枪械的星级</param>
    ///
    public GunData AddGun(int weaponID, int star)
    {
        // AddID runs first so the new gun takes the freshly incremented counter value as its
        // UniqueID.
        AddID();
        GunData gunData = new GunData();
        gunData.UniqueID = indexID;
        gunData.WeaponID = weaponID;
        gunData.WeaponStar = star;
        gunData.Status = 1; //实际未使用
        gunData.WeaponBreak = 0; //实际未使用
        // Links the gun to a skill entry through SkillDataManager, keyed by weapon ID.
        gunData.SkillUniqueID = SkillDataManager.Instance.GetSkillUniqueID(gunData.WeaponID);
        dataList.Add(gunData);
        // Persists the new gun; the counter was already saved inside AddID.
        SaveManager.Instance.SaveGunData(gunData);
        return gunData;
    }

    /// <summary>增加枪械不写
    /// </summary>
    /// <param name="weaponID">枪械id</param>
    /// <param name="star">枪械的星级</param>
    ///
    public GunData AddGunNoSave(int weaponID, int star)
    {
        // Neither this increment nor the gun is persisted here, so both exist only in memory
        // unless something else saves them.
        indexID++;
        GunData gunData = new GunData();
        gunData.UniqueID = indexID;
        gunData.WeaponID = weaponID;
        gunData.WeaponStar = star;
        gunData.Status = 1; //实际未使用
        gunData.WeaponBreak = 1; //实际未使用
        // Uses the NoSave variant of the skill lookup, matching the in-memory-only creation.
        gunData.SkillUniqueID = SkillDataManager.Instance.GetSkillUniqueIDNoSave(gunData.WeaponID);
        dataList.Add(gunData);
        return gunData;
    }

    /// <summary>使用枪械更新玩家数据
    /// </summary>
    /// <param name="data">枪械</param>
    public void UseGun(GunData data)
    {
        //玩家当前数据
        PlayerDataManager.GetInstance().P_weaponData[data.WeaponType - 1].m_UniqueID = data.UniqueID;
        // WeaponType must be 1 or more, because the slot index is WeaponType - 1 (type 1 goes to
        // slot 0). The unique ID was written to the same slot on the line above.
        PlayerDataManager.GetInstance().ChangeWeaponInPackage(data.WeaponType - 1, data.WeaponID, data.WeaponStar);
        //发送消息
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
        vp_GlobalEvent.Send(EventName.WEAPONEQUIPCHANGE);
        // Sent after the slot change so listeners read the new data; FightCapitalManager listens
        // for this event to animate its number.
        vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
    }

    /// <summary>根据枪械ID查找是否存在此枪械
    /// </summary>
    /// <param name="weaponID"></param>
    public void UseGun(int weaponID)
    {
        GunData data = null;
        // Takes the first gun with this weapon ID, so with duplicates the earliest in the list is
        // equipped.
        for (int index = 0; index < dataList.Count; index++)
        {
            if (dataList[index].WeaponID == weaponID)
            {
                data = dataList[index];
                break;
            }
        }
        if (data == null)
        {
            // A missing weapon ID only logs and leaves the equipped slots unchanged.
            Logger.Log("WeaponID:" + weaponID + " 找不到");
            return;
        }
        UseGun(data);
    }

 
    /// <summary>查询枪械id
    /// </summary>
    /// <param name="uniqueID">唯一id</param>
    /// <returns>枪械</returns>
    public GunData QueryGun(int uniqueID)
    {
        // Linear scan by UniqueID; returns null when nothing matches, which DelGun(int) checks.
        int total = dataList.Count;
        for (int i = 0; i < total; i++)
        {
            if (dataList[i].UniqueID == uniqueID)
            {
                return dataList[i];
            }
        }
    

        return null;
    }

    /// <summary>根据枪械ID查找是否存在此枪械
    /// </summary>
    /// <param name="weaponID"></param>
    /// <returns></returns>
    public GunData GetGunDataByWeaponID(int weaponID)
    {
          
        // Same first-match scan as UseGun(int), but returns the gun or null instead of equipping
        // it.
        int total = dataList.Count;
        for (int i = 0; i < total; i++)
        {
            if (dataList[i].WeaponID == weaponID)
            {
                return dataList[i];
                
            }
        }
        return null;
    }


    /// <summary>更改枪械星级
    /// </summary>
    /// <param name="id">枪械id</param>
    /// <param name="star">星级</param>
    public void SetGunStar(int id, int star)
    {
        // The ID must exist: QueryGun returns null otherwise, and the next line then throws a
        // NullReferenceException.
        GunData data = QueryGun(id);
        data.WeaponStar = star;
        SaveManager.Instance.SaveGunData(data);
    }

    /// <summary>删除枪械
    /// </summary>
    /// <param name="uniqueID">唯一ID</param>
    public void DelGun(int uniqueID)
    {
        GunData data = QueryGun(uniqueID);
        if (data == null)
        {
            Logger.Log("ID:" + uniqueID + " 找不到");
            return;
        }
        DelGun(data);
    }

    public void DelGun(GunData data)
    {
        // Removes the entry from memory first and then its saved record.
        dataList.Remove(data);
        SaveManager.Instance.DelGunData(data);
    }

    /// <summary>获得现有枪械总数量
    /// </summary>
    /// <returns></returns>
    public int GetTotalGun()
    {
        return dataList.Count;
    }

    /// <summary>
    /// 获得所有枪械数量
    /// </summary>
    /// <returns></returns>
    public List<GunData> GetTotalGunData()
    {
        // Returns the live list, not a copy, so a caller that edits it changes the manager's state
        // without anything being saved.
        return dataList;
    }

    /// <summary>检测指定枪械是否数据拥有
    /// </summary>
    /// <param name="data">枪械data</param>
    /// <returns>返回是否拥有</returns>
    public bool IsHaveGun(GunData data)
    {
        return dataList.Contains(data);
    }

    /// <summary>获取相同枪械数量
    /// </summary>
    /// <param name="weaponID">枪械id</param>
    /// <returns>数量</returns>
    public int GetSameGun(int weaponID)
    {
        // Counts duplicates: three guns with WeaponID 5 give 3, and an empty list gives 0.
        int num = 0;
        int total = dataList.Count;
        for (int i = 0; i < total; i++)
        {
            if (dataList[i].WeaponID == weaponID)
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// 确定某个类型的武器是否存在
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool IsHaveGunByType(int type)
    {
        // Compares WeaponType, the same value UseGun reduces by one to pick a slot.
        int total = dataList.Count;
        for (int i = 0; i < total; i++)
        {
            if (dataList[i].WeaponType == type)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Unlike the other lookups this loop does not break, so it returns the last gun with the
    /// weapon ID, or null.
    /// </summary>
    private GunData CompatibleProccess(int weaponID)
    {
        GunData data = null;
        int total = dataList.Count;
        for (int i = 0; i < total; i++)
        {
            if (dataList[i].WeaponID == weaponID)
            {
                data = dataList[i];
            }
        }
        return data;
    }

    /// <summary>
    /// Fills in the first three player weapon slots that have no unique ID. A stored weapon ID
    /// above 10000 is divided by 1000, so 12003 becomes 12 while 45 stays 45. A positive result is
    /// matched to an owned gun or, if there is none, to a new saved gun with the slot's star. The
    /// slot then takes that gun's UniqueID, WeaponID and WeaponStar.
    /// </summary>
    public void Compatible()
    {
        // Fixed at three slots, so P_weaponData must hold at least three entries.
        for (int i = 0; i < 3; i++)
        {
            if (PlayerDataManager.GetInstance().P_weaponData[i].m_UniqueID == 0)
            {
                int wid = 0;
                if (PlayerDataManager.GetInstance().P_weaponData[i].m_weaponID > 10000)
                {
                    wid = PlayerDataManager.GetInstance().P_weaponData[i].m_weaponID / 1000;
                }
                else
                {
                    wid = PlayerDataManager.GetInstance().P_weaponData[i].m_weaponID;
                }
                // A zero or negative result leaves the slot untouched, so an empty slot stays
                // empty.
                if (wid > 0)
                {
                    GunData temp = CompatibleProccess(wid);
                    if (temp == null)
                    {
                        // AddGun persists both the new gun and the counter.
                        temp = AddGun(wid, PlayerDataManager.GetInstance().P_weaponData[i].m_weaponStar);
                    }
                    PlayerDataManager.GetInstance().P_weaponData[i].m_UniqueID = temp.UniqueID;
                    PlayerDataManager.GetInstance().P_weaponData[i].m_weaponID = temp.WeaponID;
                    PlayerDataManager.GetInstance().P_weaponData[i].m_weaponStar = temp.WeaponStar;
                }
            }
        }
    }


    /// <summary>
    /// True only when no guns are loaded.
    /// </summary>
    public bool IsNeedTurnSave()
    {
        return dataList.Count == 0;
    }


    /// <summary>
    /// To prove data isn't illegal
    /// Just alert isn't a change type
    /// in case of a bit different by 32bit compiler and 64bit's
    /// </summary>
    /// <returns></returns>
    public uint GetMglibValue()
    {
        // Starts at 0 so any exception from MgLib yields 0 instead of propagating.
        uint value = 0;
        try
        {
            value = MgLib.CheckCrcInAPK(Application.dataPath, "classes.dex");
            return value;
        }
        catch (System.Exception)
        {
            return value;
        }
    }
}

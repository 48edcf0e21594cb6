using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

//玩家、角色、无人机、限时武器、货币、订单
public partial class SaveManager
{
    private int m_luckBag;

    #region 玩家数据

    public GameDefine.P_RoleData LoadPlayerData()
    {
        GameDefine.P_RoleData data = new GameDefine.P_RoleData();
        int[] v = GetInts("PlayerData");
        data.m_equipID = new ObscuredInt[5];
        if (v.Length < 4)
        {
            return data;
        }
        data.m_UniqueID = v[0];
        data.m_roleID = v[1];
        data.m_level = v[2];
        data.m_curExp = v[3];
        for (int i = 4; i < v.Length && i - 4 < data.m_equipID.Length; i++)
        {
            data.m_equipID[i - 4] = v[i];
        }
        return data;
    }

    public void SavePlayerData(GameDefine.P_RoleData data)
    {
        List<int> v = new List<int> { data.m_UniqueID, data.m_roleID, data.m_level, data.m_curExp };
        if (data.m_equipID != null)
        {
            foreach (ObscuredInt id in data.m_equipID)
            {
                v.Add(id);
            }
        }
        SetInts("PlayerData", v);
    }

    public GameDefine.P_PlayerInfo LoadPlayerInfo()
    {
        GameDefine.P_PlayerInfo info = new GameDefine.P_PlayerInfo();
        int[] v = GetInts("PlayerInfo");
        if (v.Length < 6)
        {
            return info;
        }
        info.m_GoldMoney = v[0];
        info.m_Diamonds = v[1];
        info.m_TouchSen = v[2];
        info.m_IsMusicClose = v[3] == 1;
        info.m_IsEffectclose = v[4] == 1;
        info.m_IsPopBuyUI = v[5] == 1;
        return info;
    }

    public void SavePlayerInfo(GameDefine.P_PlayerInfo info)
    {
        SetInts("PlayerInfo", new int[] { info.m_GoldMoney, info.m_Diamonds, info.m_TouchSen,
            info.m_IsMusicClose ? 1 : 0, info.m_IsEffectclose ? 1 : 0, info.m_IsPopBuyUI ? 1 : 0 });
    }

    public GameDefine.P_GameData LoadGameData()
    {
        GameDefine.P_GameData data = new GameDefine.P_GameData();
        int[] v = GetInts("GameData");
        if (v.Length < 4)
        {
            return data;
        }
        data.m_KillNum = v[0];
        data.m_HeadShootNum = v[1];
        data.m_level_no_s = v[2];
        data.m_level_no_d = v[3];
        return data;
    }

    public void SaveGameData(GameDefine.P_GameData data)
    {
        SetInts("GameData", new int[] { data.m_KillNum, data.m_HeadShootNum, data.m_level_no_s, data.m_level_no_d });
    }

    //没有存过时返回null
    public GameDefine.P_WeaponData[] LoadWeapondata()
    {
        int[] v = GetInts("WeaponData");
        if (v.Length == 0)
        {
            return null;
        }
        GameDefine.P_WeaponData[] data = new GameDefine.P_WeaponData[v.Length / 6];
        for (int i = 0; i < data.Length; i++)
        {
            data[i].m_UniqueID = v[i * 6];
            data[i].m_weaponID = v[i * 6 + 1];
            data[i].m_weaponStar = v[i * 6 + 2];
            data[i].m_level = v[i * 6 + 3];
            data[i].m_owner = v[i * 6 + 4];
            data[i].m_bulletNum = v[i * 6 + 5];
        }
        return data;
    }

    public void SaveWeaponData(GameDefine.P_WeaponData[] data)
    {
        List<int> v = new List<int>();
        foreach (GameDefine.P_WeaponData d in data)
        {
            v.AddRange(new int[] { d.m_UniqueID, d.m_weaponID, d.m_weaponStar, d.m_level, d.m_owner, d.m_bulletNum });
        }
        SetInts("WeaponData", v);
    }

    //每把枪的等级和配件等级: 按 GunLevelManager、WeaponPartManager 保存时用的key读取
    public void loadWeaponData()
    {
        WeaponDataManager.ST_SAVEPARTS[] parts = new WeaponDataManager.ST_SAVEPARTS[wpnConfig.Instance().num()];
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i] = LoadParts(wpnConfig.Instance().getInt(i, "wpn_ID"));
        }
        WeaponDataManager.instance.m_parts = parts;
    }

    //没有升级过的枪为1级, 配件为0级
    private WeaponDataManager.ST_SAVEPARTS LoadParts(int weaponId)
    {
        WeaponDataManager.ST_SAVEPARTS parts = new WeaponDataManager.ST_SAVEPARTS();
        parts.m_weaponUniteID = weaponId;
        parts.m_weaponUniteCount = 1;
        parts.m_level = new ObscuredInt[WeaponDataManager.WEAPONPARTALLNUM];
        for (int i = 0; i < parts.m_level.Length; i++)
        {
            parts.m_level[i] = PlayerPrefs.GetInt(weaponId + "" + 1 + i, 0);
        }
        parts.m_gunLevel = PlayerPrefs.GetInt(weaponId + "1GunLevel", 1);
        return parts;
    }

    //保存当前背包武器的等级
    public void saveWeaponLevel()
    {
        if (PlayerDataManager.GetInstance().P_weaponData != null)
        {
            SaveWeaponData(PlayerDataManager.GetInstance().P_weaponData);
        }
    }

    public void saveWeaponLock()
    {
        SetBool("WeaponLock", true);
    }

    //没有存过时返回null
    public GameDefine.P_ItemData[] LoadItemData()
    {
        int[] v = GetInts("ItemData");
        if (v.Length == 0)
        {
            return null;
        }
        GameDefine.P_ItemData[] data = new GameDefine.P_ItemData[v.Length / 2];
        for (int i = 0; i < data.Length; i++)
        {
            data[i].m_itemID = v[i * 2];
            data[i].m_itemNum = v[i * 2 + 1];
        }
        return data;
    }

    public void SaveItemData(GameDefine.P_ItemData[] data)
    {
        List<int> v = new List<int>();
        foreach (GameDefine.P_ItemData d in data)
        {
            v.Add(d.m_itemID);
            v.Add(d.m_itemNum);
        }
        SetInts("ItemData", v);
    }

    public void loadLuckBag()
    {
        m_luckBag = GetInt("LuckBox");
    }

    public bool GetAssistAim()
    {
        return GetBool("AssistAim");
    }

    public void SaveAssistAim(bool assist)
    {
        SetBool("AssistAim", assist);
    }

    public int GetUID()
    {
        return GetInt("UID");
    }

    public string GetPlayerNetName()
    {
        return GetString("PlayerNetName");
    }

    public void SavePlayerNetName(string name)
    {
        SetString("PlayerNetName", name);
    }

    #endregion

    #region 角色

    public int LoadRole()
    {
        return GetInt("Role");
    }

    public void SaveRole(int roleId)
    {
        SetInt("Role", roleId);
        SaveRoleData(roleId);
    }

    public bool HaveRole(int roleId)
    {
        return GetBool("HaveRole" + roleId);
    }

    public void SaveRoleData(int roleId)
    {
        SetBool("HaveRole" + roleId, true);
    }

    //老存档: 当前使用的角色也记为已拥有
    public void TransferRoleData()
    {
        if (LoadRole() != 0)
        {
            SaveRoleData(LoadRole());
        }
    }

    #endregion

    #region 无人机

    public int CurDrone()
    {
        return GetInt("CurDrone");
    }

    public void SaveCurDrone(int droneId)
    {
        SetInt("CurDrone", droneId);
    }

    public bool HaveDrone(int droneId)
    {
        return LoadDroneData(droneId) > 0;
    }

    //获得无人机: 1级并装备
    public void IntializeDrone(int droneId)
    {
        if (!HaveDrone(droneId))
        {
            SaveDroneData(droneId, 1);
        }
        SaveCurDrone(droneId);
    }

    public int LoadDroneData(int droneId)
    {
        return GetInt("DroneLevel" + droneId);
    }

    public void SaveDroneData(int droneId, int level)
    {
        SetInt("DroneLevel" + droneId, level);
    }

    #endregion

    #region 限时武器

    public int CurTimedWpn()
    {
        return GetInt("CurTimedWpn");
    }

    public void SaveCurTimedWpn(int id)
    {
        SetInt("CurTimedWpn", id);
    }

    public void ClearCurTimedWpn()
    {
        SetInt("CurTimedWpn", 0);
    }

    public bool HaveTimedWpn(int id)
    {
        return Array.IndexOf(GetInts("TimedWpnList"), id) >= 0;
    }

    public void SaveTimedWpnData(int id)
    {
        AddToList("TimedWpnList", id);
    }

    public List<ObscuredInt> LoadAllTimedWpnData()
    {
        List<ObscuredInt> list = new List<ObscuredInt>();
        foreach (int id in GetInts("TimedWpnList"))
        {
            list.Add(id);
        }
        return list;
    }

    //过期: 不再拥有
    public void Expire(int id)
    {
        RemoveFromList("TimedWpnList", id);
        if (CurTimedWpn() == id)
        {
            ClearCurTimedWpn();
        }
    }

    public void ExpireTimedWpn(int id)
    {
        Expire(id);
        Delete("TimedWpnTime" + id);
    }

    public DateTime GetTimedWpnTime(int id)
    {
        return GetDate("TimedWpnTime" + id);
    }

    public void SaveTimedWpnTime(int id, DateTime time)
    {
        SetDate("TimedWpnTime" + id, time);
    }

    //把旧武器的到期时间转给新武器
    public void TransferTimedWpnTime(int id, DateTime time)
    {
        SaveTimedWpnData(id);
        SaveTimedWpnTime(id, time);
    }

    #endregion

    #region 货币和消费

    public float GetHonor()
    {
        return GetFloat("Honor");
    }

    public void SaveHonor(float honor)
    {
        SetFloat("Honor", honor);
    }

    public float GetHonorCoin()
    {
        return GetFloat("HonorCoin");
    }

    public void SaveHonorCoin(float honor)
    {
        SetFloat("HonorCoin", honor);
    }

    public bool GetHonorLocalize()
    {
        return GetBool("HonorLocalize");
    }

    public void SaveHonorLocalize()
    {
        SetBool("HonorLocalize", true);
    }

    public int GetCredit()
    {
        return GetInt("Credit");
    }

    public void AddCredit(int num)
    {
        AddInt("Credit", num);
    }

    public float LoadCostMoney()
    {
        return GetFloat("CostMoney");
    }

    public void SaveCostMoney(float money)
    {
        AddFloat("CostMoney", money);
    }

    public float LoadHonorCostMoney()
    {
        return GetFloat("HonorCostMoney");
    }

    public void SaveHonorCostMoney(float money)
    {
        AddFloat("HonorCostMoney", money);
    }

    public float LoadCostDiamond()
    {
        return GetFloat("CostDiamond");
    }

    public void SaveCostDiamond(float diamond)
    {
        AddFloat("CostDiamond", diamond);
    }

    public float LoadCostGold()
    {
        return GetFloat("CostGold");
    }

    public void SaveCostGold(float gold)
    {
        AddFloat("CostGold", gold);
    }

    public int GetPayTime()
    {
        return GetInt("PayTime");
    }

    //支付次数
    public void SavePayTime()
    {
        AddInt("PayTime", 1);
    }

    //还没有首充钻石
    public bool CheckFirstBuyDiamond()
    {
        return !GetBool("FirstBuyDiamond");
    }

    public void FirstBoughtDiamond()
    {
        SetBool("FirstBuyDiamond", true);
    }

    #endregion

    #region 商品和订单

    public SGood LoadSGoodById(int id)
    {
        SGood good = new SGood();
        good.m_id = id;
        good.m_count = GetInt("GoodCount" + id);
        return good;
    }

    public void RecodeBuyCount(SGood good, int count)
    {
        good.m_count = AddInt("GoodCount" + good.m_id, count);
    }

    //未上传到服务器的订单
    public void SaveUnUploadOrder(uint packgeId, uint buyNum)
    {
        SetInts("UnUploadOrder", new int[] { (int)packgeId, (int)buyNum });
    }

    public pvp.RMBSynPackgeReq GetUnUploadOrder()
    {
        int[] v = GetInts("UnUploadOrder");
        if (v.Length < 2)
        {
            return null;
        }
        pvp.RMBSynPackgeReq req = new pvp.RMBSynPackgeReq();
        req.packge_info = new pvp.PackgeInfo();
        req.packge_info.packge_ID = (uint)v[0];
        req.packge_info.cur_buy_num = (uint)v[1];
        return req;
    }

    public void DeleteLocalOrder()
    {
        Delete("UnUploadOrder");
    }

    public int LoadGiftPushTotalCount()
    {
        return GetInt("GiftPushTotalCount");
    }

    public void SaveGiftPushTotalCount(int count)
    {
        AddInt("GiftPushTotalCount", count);
    }

    #endregion
}

/*
 * Holds the shared timed weapon state: static lists and a dictionary of per-item data built from
 * the items table and the save file, plus the expired queue. InitializeData runs first, collecting
 * IDs, building TimedWpnDic from them, then moving saved weapons whose IDs were dropped in a new
 * version onto current IDs of the same weapon type. ExpireAnalysis later queues owned weapons past
 * their expiry and opens the expiry board. UI panels read the list by index and the dictionary by
 * ID.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using static GameDefine;

public class TimedWpnMgr
{
    private static TimedWpnMgr m_instance = null;
    public const int TimedWpnPlayerLv = 10;
    /// <summary>
    /// Story level that must be unlocked before the timed weapon panel shows its items.
    /// </summary>
    public const int TimedWpnStoryLv = 15;
    //限时枪械所有物品ID集合
    public static List<ObscuredInt> TimedWpnList = new List<ObscuredInt>();
    //限时枪械集合
    public static Dictionary<ObscuredInt, TimedWpnData> TimedWpnDic = new Dictionary<ObscuredInt, TimedWpnData>();
    //过期区物品
    public static List<ObscuredInt> ExpiredWpnList = new List<ObscuredInt>();
    //过期物品弹出计数
	public static ObscuredInt ExpiredWpnPopIndex = 0;
    public static ObscuredInt TimedWpnLoadTime = 0;
    /// <summary>
    /// Created lazily on first access; the data it works on sits in static fields, which other
    /// classes also read directly.
    /// </summary>
    public static TimedWpnMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new TimedWpnMgr();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Meant to run once per process: the static collections are never cleared, so a second call
    /// appends the same IDs again and Dictionary.Add throws on the repeated key.
    /// </summary>
    public void InitializeData()
    {
        // Row order in the items table sets the list order, which the panels use as slot order.
        for (int i = 0; i < items.Instance().num(); i++)
        {
            if (items.Instance().getInt(i, "items_type") == (int)EN_ItemType.TimeWeapon)
            {
                TimedWpnList.Add(items.Instance().getInt(i, "items_ID"));
            }
        }

        //赋值需要本地保存的对应信息
        GetTimedWpnData();

        //新版本检测
        NewVersionAnalysis();
    }
    //保存对应的表格数据
    public void GetTimedWpnData()
    {
        // Each ID becomes one TimedWpnData. The weapon type is looked up with characters 1 to 4 of
        // the ID text, so ID 123456 uses key "2345", and an ID shorter than five digits throws.
        for (int i = 0; i < TimedWpnList.Count; i++)
        {
            TimedWpnData timedWpndata = new TimedWpnData();
            //限时枪械ID
            timedWpndata.m_itemID = TimedWpnList[i];
            //对应基础枪械ID
            timedWpndata.m_wpnID = items.Instance().getById(TimedWpnList[i].ToString(), "id_star");
            //枪械类型
            timedWpndata.m_wpnType = wpnConfig.Instance().getIntById(timedWpndata.m_itemID.ToString().Substring(1, 4), "wpn_type");
            //商品ID
            timedWpndata.m_goodsID = (BuyManager.EN_KindType)items.Instance().getIntById(TimedWpnList[i].ToString(), "goods_id");
            //本地存档中获取玩家已获得限时枪类型
            timedWpndata.m_owned = SaveManager.Instance.HaveTimedWpn(TimedWpnList[i]);
            //获得截止时间
            timedWpndata.m_expireTime = (bool)timedWpndata.m_owned ? SaveManager.Instance.GetTimedWpnTime(TimedWpnList[i]) : DateTime.MinValue;
            // Unowned entries carry DateTime.MinValue as their expiry, which ExpireAnalysis never
            // reaches because it skips unowned weapons.
            TimedWpnDic.Add(TimedWpnList[i], timedWpndata);
        }
    }
    //分析是否有对应数据需要转移
    private void NewVersionAnalysis()
    {
        // Runs only when the saved game version differs from FunctionSwitch.VERSION.
        if (SaveManager.Instance.loadGameVersion() != FunctionSwitch.VERSION)
        {
            List<ObscuredInt> allList = SaveManager.Instance.LoadAllTimedWpnData();
            if (allList.Count > 0)
            {
                for (int i = 0; i < allList.Count; i++)
                {
                    // A saved ID that is still in the current list needs no move.
                    if (!TimedWpnList.Contains(allList[i]))
                    {
                        int oldtype = wpnConfig.Instance().getIntById(allList[i].ToString().Substring(1, 4), "wpn_type");
                        for (int j = 0; j < TimedWpnList.Count; j++)
                        {
                            int newtype = wpnConfig.Instance().getIntById(TimedWpnList[j].ToString().Substring(1, 4), "wpn_type");
                            // Every current ID of the same weapon type receives the old expiry,
                            // not just the first match. Each time, the old save entry is expired,
                            // the new ID is saved, and then the time is moved across.
                            if (oldtype == newtype)
                            {
                                DateTime expiretime = SaveManager.Instance.GetTimedWpnTime(allList[i]);
                                SaveManager.Instance.Expire(allList[i]);
                                SaveManager.Instance.SaveTimedWpnData(TimedWpnList[j]);
                                SaveManager.Instance.TransferTimedWpnTime(TimedWpnList[j], expiretime);
                            }
                        }
                    }
                }
            }
        }
    }

    public void ExpireAnalysis()
    {
        for (int i = 0; i < TimedWpnList.Count; i++)
        {
            if ((bool)TimedWpnDic[TimedWpnList[i]].m_owned)
            {
                // A weapon counts as expired only once now is at least 2 seconds past its stored
                // expiry. With expiry at T, now at T+1s gives 1 and keeps the weapon, while T+3s
                // gives 3 and expires it.
                if ((DateTime.Now - TimedWpnDic[TimedWpnList[i]].m_expireTime).TotalSeconds >= 2)
                {
                    //过期队列
                    ExpiredWpnList.Add(TimedWpnDic[TimedWpnList[i]].m_itemID);
                    //改变对应已有限时枪信息
                    ExpireTimedWpn(TimedWpnDic[TimedWpnList[i]].m_itemID);
                }
            }
        }
        // The board opens once for the whole batch, however many weapons expired.
        if (ExpiredWpnList.Count > 0)
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_TimedWpnExpireBoard, true);
        }
    }

    public void GetTimedWpn(ObscuredInt _id)
    {
        //如果已拥有，仅更新截止时间
        if ((bool)TimedWpnDic[_id].m_owned)
        {
            SaveManager.Instance.SaveTimedWpnTime(_id, SaveManager.Instance.GetTimedWpnTime(_id));
        }
        //如果没有，添加新枪并设置截止时间
        else
        {
            SaveManager.Instance.SaveTimedWpnData(_id);
            // A newly added weapon's time is stored from DateTime.Now, and turning that into a
            // deadline is left to SaveManager.
            SaveManager.Instance.SaveTimedWpnTime(_id, DateTime.Now);
        }
    }

    public void ExpireTimedWpn(ObscuredInt _id)
    {
        //删除限时枪信息，替换为对应活动枪械ID
        SaveManager.Instance.ExpireTimedWpn(_id);
    }

    // 切枪
    public void ChangeWeapon()
    {
        //当前使用限时枪
        if (SaveManager.Instance.CurTimedWpn() != 0)
        {
            // The id_star field holds "weapon|star", so "1001|3" gives weapon 1001 at star 3. Both
            // parts go through int.Parse, so a missing separator or a non-number part throws.
            string[] changeInfo = items.Instance().getById(SaveManager.Instance.CurTimedWpn().ToString(), "id_star").Split(new char[] { '|' });
            //屏蔽切枪入口
            vp_GlobalEvent<bool>.Send(EventName.SET_CHANGE_WPN, false);

            //限时枪码值转换
            PlayerData data = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
            for (int i = 0; i < data.P_weapondata.Length; i++)
            {
                // Every weapon slot of the player is set to the same base weapon and star.
                data.P_weapondata[i].m_weaponID = int.Parse(changeInfo[0]);
                data.P_weapondata[i].m_weaponStar = int.Parse(changeInfo[1]);
            }

            //特效显示
            vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECT, GameDefine.E_EffectType.E_ChangeWeapon);
            // Passes ChangeWeaponOver to TimerUtil.In with 5.0, so the effect opened above is
            // later closed through ROLEEFFECTCLOSE.
            TimerUtil.In(5.0f, ChangeWeaponOver);

            //角色穿切枪械
            vp_GlobalEvent<int>.Send(EventName.SWAPWEAPON, (int)EN_SwopWeaponType.ChangeWeapon);
        }
    }

    void ChangeWeaponOver()
    {
        vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECTCLOSE, GameDefine.E_EffectType.E_ChangeWeapon);
    }
}

/*
 * Computes and applies weapon level-ups from configuration tables. GetGunLevelData does the main
 * work: it turns a star ID and a level into stat bonuses, a combat-effectiveness score, the gold,
 * diamond and material cost, and a success value. The other getters either wrap it, reading the
 * stored current level from WeaponDataManager, or copy its stats into ST_WEAPON. SetGunLevel
 * writes a new level into WeaponDataManager's part array and into PlayerPrefs. IsMaterEnough
 * should run before CostMater, which subtracts items without checking. IsGoldEnough and
 * IsDiamondEnough are not pure checks, because they pass negated costs to the balance-change
 * methods.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GunLevelManager
{
    private static GunLevelManager m_instance;
    private static readonly object lockHelper = new object();

    /// <summary>
    /// Double-checked locking. The unlocked null test skips the lock once the instance exists. The
    /// second test inside the lock stops two threads that both saw null from each creating an
    /// instance.
    /// </summary>
    public static GunLevelManager Instance
    {
        get
        {
            if(m_instance == null)
            {
                lock(lockHelper)
                {
                    if(m_instance == null)
                    {
                        m_instance = new GunLevelManager();
                    }
                }
            }

            return m_instance;
        }
    }
    
    /// <summary>
    /// The constructor is public, so other instances can be created besides Instance. The class has
    /// only static fields, so such instances behave the same.
    /// </summary>
    public GunLevelManager() { }

    /// <summary>
    /// 获取武器的类型
    /// </summary>
    /// <param name="wpnStarID"></param>
    /// <returns></returns>
    public int GetWeaponType(string wpnStarID)
    {
        // Reads the wpn_type column of the wpn_star row. GetGunLevelData uses the result as the
        // row key into wpn_CE.
        return wpn_star.Instance().getIntById(wpnStarID, "wpn_type");
    }

    /// <summary>
    /// 获取等级属性
    /// </summary>
    /// <param name="wpnStarID">武器ID</param>
    /// <param name="level">等级</param>
    /// <returns></returns>
    public ST_GUNLEVEL GetGunLevelData(string wpnStarID,int level)
    {
        int type = this.GetWeaponType(wpnStarID);

        ST_GUNLEVEL levelData = new ST_GUNLEVEL();

        levelData.Level = level;
        // Each stat is the wpn_promote per-level increment multiplied by (level - 1), so level 1
        // gives no bonus. For example, a fire_power of 5 at level 3 gives an Attack of 10.
        levelData.Attack = ((wpn_promote.Instance().getIntById(wpnStarID, "fire_power")) * (level - 1));
        levelData.Penetrate = (wpn_promote.Instance().getFloatById(wpnStarID, "penetrate")) * (level - 1);
        levelData.Crit = (wpn_promote.Instance().getFloatById(wpnStarID, "crit")) * (level - 1);
        levelData.Fire_rate = (wpn_promote.Instance().getFloatById(wpnStarID, "fire_rate")) * (level - 1);
        // Magazine size is rounded up, so an increment of 0.4 at level 4 gives ceil(1.2) = 2.
        levelData.Magazine_size = Mathf.CeilToInt(wpn_promote.Instance().getFloatById(wpnStarID, "magazine_size") * (level - 1));
        levelData.Reload_speed = (wpn_promote.Instance().getFloatById(wpnStarID, "reload_speed")) * (level - 1);
        levelData.Accuracy = (wpn_promote.Instance().getFloatById(wpnStarID, "accuracy")) * (level - 1);
        levelData.Recoil = (wpn_promote.Instance().getFloatById(wpnStarID, "recoil")) * (level - 1);

        //准备计算武力值
        float CE = (int)levelData.Attack * wpn_CE.Instance().getFloatById(type.ToString(), "fire_power_CE");
        float PT = (float)levelData.Penetrate * wpn_CE.Instance().getFloatById(type.ToString(), "penetrate_CE");
        float CR = (float)levelData.Crit * wpn_CE.Instance().getFloatById(type.ToString(), "crit_CE");
        float FR = (float)levelData.Fire_rate * wpn_CE.Instance().getFloatById(type.ToString(), "fire_rate_CE");
        float MS = (float)levelData.Magazine_size * wpn_CE.Instance().getFloatById(type.ToString(), "magazine_size_CE");
        float RS = (float)levelData.Reload_speed * wpn_CE.Instance().getFloatById(type.ToString(), "reload_speed_CE");
        float AC = (float)levelData.Accuracy * wpn_CE.Instance().getFloatById(type.ToString(), "accuracy_CE");
        float RC = (float)levelData.Recoil * wpn_CE.Instance().getFloatById(type.ToString(), "recoil_CE");

        // CE is the sum of each bonus multiplied by the wpn_CE coefficient for this weapon type.
        // The total is truncated toward zero; Attack is cast to int and the other stats to float
        // before weighting.
        levelData.CE = (int)(CE + PT + CR + FR + MS + RS + AC + RC);

        // Cost and success values come from the wpn_lvup_cost row keyed by the current level. The
        // UI upgrades from Level to Level + 1 using them.
        levelData.NeedGold = wpn_lvup_cost.Instance().getIntById(levelData.Level.ToString(), "wpn_up_gold");
        levelData.NeedDiamond = wpn_lvup_cost.Instance().getIntById(levelData.Level.ToString(),"wpn_up_diamond");
        levelData.Success = wpn_lvup_cost.Instance().getFloatById(levelData.Level.ToString(), "wpn_success");

        levelData.CostID = wpn_lvup_cost.Instance().getById(levelData.Level.ToString(), "cost_ID");

        // The cost_type value of the cost row is used as the number of materials. Material i, for
        // i from 1 to N, is read from columns obj_ID_i and obj_nub_i. When the value is zero or
        // less, RequsetMaters is not assigned, and the material loops elsewhere run zero times.
        levelData.RequsetCount = cost.Instance().getIntById(levelData.CostID, "cost_type");
        if (levelData.RequsetCount > 0)
        {
            levelData.RequsetMaters = new ST_MATERS[levelData.RequsetCount];
            for (int i = 0; i < levelData.RequsetCount; i++)
            {
                levelData.RequsetMaters[i].m_id = cost.Instance().getIntById(levelData.CostID, string.Format("obj_ID_{0}", i+1));
                levelData.RequsetMaters[i].m_count = cost.Instance().getIntById(levelData.CostID, string.Format("obj_nub_{0}", i + 1));
            }
        }

        return levelData;
    }
    
    /// <summary>
    /// 根据武器ID获取等级属性
    /// </summary>
    /// <param name="wpnStarID"></param>
    /// <returns></returns>
    public ST_GUNLEVEL GetGunLevelData(string wpnStarID)
    {
        // Reduces the star ID to a parts key. It takes the part before the first underscore and
        // divides it by 1000 (integer division) when it is above 10000. So "12345_3" becomes 12,
        // and "12_3" stays 12. int.Parse throws if the prefix is not numeric.
        int weaponId = int.Parse(wpnStarID.Split('_')[0]);
        if(weaponId > 10000)
        {
            weaponId = weaponId / 1000;
        }
        int level = WeaponDataManager.instance.GetParts(weaponId).m_gunLevel;
        return GetGunLevelData(wpnStarID, level);
    }

    /// <summary>
    /// 获取武器数据
    /// </summary>
    /// <param name="wpnStarID">武器ID</param>
    /// <param name="level">等级</param>
    /// <returns></returns>
    public ST_WEAPON GetWeaponData(string wpnStarID,int level)
    {
        // Only CE and the stat fields are copied. The cost and material data are dropped.
        ST_WEAPON wpn = new ST_WEAPON();

        ST_GUNLEVEL levelData = GetGunLevelData(wpnStarID, level);

        wpn.CE = levelData.CE;
        wpn.Attack = levelData.Attack;
        wpn.Penetrate = levelData.Penetrate;
        wpn.Crit = levelData.Crit;
        wpn.FireRate = levelData.Fire_rate;
        wpn.MagazineSize = levelData.Magazine_size;
        wpn.ReloadSpeed = levelData.Reload_speed;
        wpn.Accuracy = levelData.Accuracy;
        wpn.Recoil = levelData.Recoil;

        return wpn;
    }

    /// <summary>
    /// 根据武器ID获取当前等级属性
    /// </summary>
    /// <param name="wpnStarID"></param>
    /// <returns></returns>
    public ST_WEAPON GetWeaponData(string wpnStarID)
    {
        // Uses the same ID reduction as GetGunLevelData(string), then passes the stored current
        // level on.
        int weaponId = int.Parse(wpnStarID.Split('_')[0]);
        if(weaponId >10000)
        {
            weaponId = weaponId / 1000;
        }
        int level = WeaponDataManager.instance.GetParts(weaponId).m_gunLevel;
        return GetWeaponData(wpnStarID, level);
    }
    
    /// <summary>
    /// 获取最大等级属性
    /// </summary>
    /// <param name="wpnStarID">武器ID</param>
    /// <returns></returns>
    public ST_WEAPON GetMaxWeaponData(string wpnStarID)
    {
        // Level 40 is used as the top level here, matching the caps in IsWeaponCanUpgrade and
        // GetWeaponCanUpCountByWeapon. The ObscuredInt converts implicitly to the int parameter.
        ObscuredInt level = 40;

        return GetWeaponData(wpnStarID, level);
    }
    
    /// <summary>
    /// 设置武器等级
    /// </summary>
    /// <param name="wpnStarID"></param>
    /// <param name="level"></param>
    public void SetGunLevel(string wpnStarID,ObscuredInt level)
    {
        // Parts are matched on the wpn_ID column, not on the star ID. Only the first matching part
        // changes; if no part matches, nothing is set or saved.
        int Id = wpn_star.Instance().getIntById(wpnStarID, "wpn_ID");
        for(int i=0; i < WeaponDataManager.instance.m_parts.Length; i++)
        {
            if((int)WeaponDataManager.instance.m_parts[i].m_weaponUniteID == Id)
            {
                WeaponDataManager.instance.m_parts[i].m_gunLevel = level;
                SaveGunLevel((int)WeaponDataManager.instance.m_parts[i].m_weaponUniteID, (int)WeaponDataManager.instance.m_parts[i].m_weaponUniteCount, level);
                break;
            }
        }
    }

    private void SaveGunLevel(int weaponID, int count,ObscuredInt level)
    {
        // The key joins the ID and the count without a separator. For example, ID 12 and count 3
        // give "123GunLevel".
        PlayerPrefs.SetInt(weaponID.ToString() + count.ToString() + "GunLevel", level);
    }

    //是否有足够的金币
    public bool IsGoldEnough(int needGold)
    {
        // This is not a pure check. MoneyChange receives the negated cost, and the gold use is
        // reported with the GoldMoney balance only when MoneyChange returns true.
        if(PlayerDataManager.GetInstance().MoneyChange(-needGold))
        {
            DataReportManager.instance.useGold((int)EN_XIAOHAODIDIAN.WEAPONDOWN, needGold, PlayerDataManager.GetInstance().GoldMoney);
            return true;
        }
        return false;
    }

    //是否有足够的钻石
    public bool IsDiamondEnough(int needDiamond)
    {
        // Follows the same pattern as IsGoldEnough, using DiamondsChange, and reports against the
        // Diamonds balance.
        if (PlayerDataManager.GetInstance().DiamondsChange(-needDiamond))
        {
            DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_WEAPONPARTUP, needDiamond, PlayerDataManager.GetInstance().Diamonds);
            return true;
        }
        return false;
    }

    //是否有足够的材料
    public bool IsMaterEnough(ST_GUNLEVEL data)
    {
        // Returns false at the first material whose held count is below the required count. When
        // no materials are required, it returns true.
        for (int i = 0; i < ((int)data.RequsetCount); i++)
        {
            int curNum = ItemManager.instance.getItemNumById((int)data.RequsetMaters[i].m_id);
            if (curNum < (int)data.RequsetMaters[i].m_count)
            {
                return false;
            }
        }
        return true;
    }
    //扣除材料
    public void CostMater(ST_GUNLEVEL data)
    {
        // Adds each required count as a negative amount and checks nothing. GoldUpgrade calls
        // IsMaterEnough first.
        for (int i = 0; i < ((int)data.RequsetCount); i++)
        {
            ItemManager.instance.AddItem((int)data.RequsetMaters[i].m_id, -((int)data.RequsetMaters[i].m_count));
        }
    }

    //是否可以升级
    private bool IsWeaponCanUpgrade(ST_GUNLEVEL data)
    {
        // Levels of 40 and above stop the upgrade. The check then covers materials and gold
        // through MoneyEnough, which is passed the cost rather than a negated amount.
        if(data.Level >= 40)
        {
            return false;
        }

        for (int i = 0; i < ((int)data.RequsetCount); i++)
        {
            int curNum = ItemManager.instance.getItemNumById((int)data.RequsetMaters[i].m_id);
            if (curNum < (int)data.RequsetMaters[i].m_count)
            {
                return false;
            }
        }

        if(!PlayerDataManager.GetInstance().MoneyEnough(data.NeedGold))
        {
            return false;
        }

        return true;
    }

    public bool CanUpgradeByWeaponStarID(string wpnStarID)
    {
        // Uses the weapon's stored current level.
        ST_GUNLEVEL data = GetGunLevelData(wpnStarID);
        return IsWeaponCanUpgrade(data);
    }

    /// <summary>
    /// 获取武器剩余可升级次数
    /// </summary>
    /// <param name="wpnStarID"></param>
    public int GetWeaponCanUpCountByWeapon(string wpnStarID)
    {
        int remainingTimes = 0;
        ST_GUNLEVEL data = GetGunLevelData(wpnStarID);
        // For example, level 37 gives 3, and any level above 40 gives a negative result.
        remainingTimes = 40 - (int)data.Level;
        return remainingTimes;
    }

}

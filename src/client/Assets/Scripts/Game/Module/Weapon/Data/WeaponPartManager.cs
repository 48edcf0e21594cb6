/*
 * Builds the upgrade stats of a weapon's seven parts from config tables, and reads, changes and
 * saves each part's level. GetPartData is the core: it reads the weapon type from wpn_star and
 * derives attack, stat bonus, CE, cost, success rate and material list for one part at one level.
 * GetWeaponData sums those parts into one ST_WEAPON. Level lookups and writes go through the
 * shared WeaponDataManager.instance.m_parts array, and every write is also stored in PlayerPrefs.
 * The check methods read player money and item counts; IsGoldEnough, IsDiamondEnough and
 * CostPartMater change them.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class WeaponPartManager
{
    private static WeaponPartManager m_instance;

    public WeaponPartManager()
    {

    }
    /// <summary>
    /// Double-checked locking: the outer null test skips the lock once the instance exists, and the
    /// inner test stops two threads that both passed the first test from each creating an instance.
    /// </summary>
    private static readonly object lockHelper = new object();//锁辅助类，用于双锁检查
    /// <summary>
    /// 双层锁检查
    /// </summary>
    public static WeaponPartManager Instance
    {
        get
        {
            if(m_instance == null)
            {
                lock (lockHelper)
                {
                    if(m_instance == null)
                    {
                        m_instance = new WeaponPartManager();
                    }
                }
            }
            return m_instance;
        }
    }

    public int GetWeaponType(string wpnStarID)
    {
        return wpn_star.Instance().getIntById(wpnStarID, "wpn_type");
    }

    /// <summary>
    /// Parts are numbered 1 to 7 as EN_WEAPONPART values. When the cost row has no materials, the
    /// returned RequsetMaters keeps its default value.
    /// </summary>
    public ST_WEAPONPART GetPartData(string wpnStarID, int partID, int level)
    {
        int type = GetWeaponType(wpnStarID);
        ST_WEAPONPART partData = new ST_WEAPONPART();
        // Only the remainder below 100 is used as the level, so 105 is treated as 5. The later
        // methods apply the same % 100 to stored levels.
        if (level >= 100)
            level %= 100;

        partData.PartId = (EN_WEAPONPART)partID;
        partData.Level = level;
        partData.Attack = GetAttack((EN_WEAPONPART)partID, type, level, wpnStarID);
        partData.Addition = GetAddition((EN_WEAPONPART)partID, wpnStarID, level);
        partData.CE = GetCE(type, (EN_WEAPONPART)partID, partData.Attack, partData.Addition);
        partData.IconName = wpn_promote_allot.Instance().getById(type.ToString(), "wpn_parts_" + partID + "_pic");
        partData.PartName = wpn_promote_allot.Instance().getById(type.ToString(), "wpn_parts_" + partID + "_name");
        // Example: type 3, part 2, level 15 gives 3000 + 200 + 15, so the cost row id is "3215".
        string costID = (type * 1000 + partID * 100 + level).ToString();
        partData.Success = wpn_promote_cost.Instance().getFloatById(costID, "wpn_success");
        partData.NeedGold = wpn_promote_cost.Instance().getIntById(costID, "wpn_up_gold");
        partData.NeedDiamond = wpn_promote_cost.Instance().getIntById(costID, "wpn_up_diamond");
        partData.CostID = wpn_promote_cost.Instance().getById(costID, "cost_ID");

        // The cost row's cost_type column is read as the number of material entries, and each
        // entry is read from 1-based obj_ID_n and obj_nub_n columns.
        partData.RequsetCount = cost.Instance().getIntById(partData.CostID, "cost_type");
        if(partData.RequsetCount <= 0)
        {
            return partData;
        }
        partData.RequsetMaters = new ST_MATERS[(int)partData.RequsetCount];
        for(int i = 0; i < partData.RequsetCount;i++)
        {
            partData.RequsetMaters[i].m_id = cost.Instance().getIntById(partData.CostID, string.Format("obj_ID_{0}", i + 1));
            partData.RequsetMaters[i].m_count = cost.Instance().getIntById(partData.CostID, string.Format("obj_nub_{0}", i + 1));
        }

        return partData;
    }

    /// <summary>
    /// Each part maps to one wpn_promote column holding its per-level bonus. A part id outside the
    /// seven cases keeps the bonus at 0.
    /// </summary>
    public ObscuredFloat GetAddition(EN_WEAPONPART partID, string wpnStarID, int level)
    {
        float addition = 0;
        switch (partID)
        {
            case EN_WEAPONPART.Barrel:
                addition = wpn_promote.Instance().getFloatById(wpnStarID, "penetrate");
                break;
            case EN_WEAPONPART.Magazine:
                addition = wpn_promote.Instance().getFloatById(wpnStarID, "magazine_size");
                break;
            case EN_WEAPONPART.GunBody:
                addition = wpn_promote.Instance().getFloatById(wpnStarID, "crit");
                break;
            case EN_WEAPONPART.GunStock:
                addition = wpn_promote.Instance().getFloatById(wpnStarID, "recoil");
                break;
            case EN_WEAPONPART.GunSight:
                addition = wpn_promote.Instance().getFloatById(wpnStarID, "accuracy");
                break;
            case EN_WEAPONPART.GunTrigger:
                addition = wpn_promote.Instance().getFloatById(wpnStarID, "fire_rate");
                break;
            case EN_WEAPONPART.Grip:
                addition = wpn_promote.Instance().getFloatById(wpnStarID, "reload_speed");
                break;
        }
        // Level 1 gives no bonus. Example: 0.3 per level at level 10 gives 0.3 * 9 = 2.7.
        addition *= (level - 1);

        if(partID == EN_WEAPONPART.Magazine)
        {
            // Magazine size is rounded to a whole number by adding 0.5 and truncating, so 2.7
            // becomes 3.
            addition = (int)(addition + 0.5f);
        }
        return addition;
    }

    /// <summary>
    /// Example: a part factor of 0.2, fire_power 50 and level 5 give 0.2 * 50 * 4 = 40. Level 1
    /// always gives 0. Mathf.RoundToInt sends a .5 tie to the even integer.
    /// </summary>
    public ObscuredInt GetAttack(EN_WEAPONPART partID, int type, int level, string wpnStarID)
    {
        float attack = 0;
        attack = wpn_promote_allot.Instance().getFloatById(type.ToString(), "wpn_parts_" + (int)partID);
        attack *= wpn_promote.Instance().getFloatById(wpnStarID, "fire_power");
        attack *= (level - 1);
        return Mathf.RoundToInt(attack);
    }

    /// <summary>
    /// CE is attack times the type's fire_power_CE plus the part's bonus times that part's own CE
    /// column. Example: attack 40 with weight 2 plus bonus 3 with weight 5 gives 95. An unmatched
    /// part id counts only attack.
    /// </summary>
    public ObscuredInt GetCE(int type, EN_WEAPONPART partID, float attack, float addition)
    {
        float ce = 0;
        float AttackCE = wpn_CE.Instance().getFloatById(type.ToString(), "fire_power_CE");
        float AdditionCE = 0;
        switch (partID)
        {
            case EN_WEAPONPART.Barrel:
                AdditionCE = wpn_CE.Instance().getFloatById(type.ToString(), "penetrate_CE");
                break;
            case EN_WEAPONPART.Magazine:
                AdditionCE = wpn_CE.Instance().getFloatById(type.ToString(), "magazine_size_CE");
                break;
            case EN_WEAPONPART.GunBody:
                AdditionCE = wpn_CE.Instance().getFloatById(type.ToString(), "crit_CE");
                break;
            case EN_WEAPONPART.GunStock:
                AdditionCE = wpn_CE.Instance().getFloatById(type.ToString(), "recoil_CE");
                break;
            case EN_WEAPONPART.GunSight:
                AdditionCE = wpn_CE.Instance().getFloatById(type.ToString(), "accuracy_CE");
                break;
            case EN_WEAPONPART.GunTrigger:
                AdditionCE = wpn_CE.Instance().getFloatById(type.ToString(), "fire_rate_CE");
                break;
            case EN_WEAPONPART.Grip:
                AdditionCE = wpn_CE.Instance().getFloatById(type.ToString(), "reload_speed_CE");
                break;
        }
        ce = attack * AttackCE;
        ce += addition * AdditionCE;
        return Mathf.RoundToInt(ce);
    }

    public ST_WEAPON GetWeaponData(string wpnStarID)
    {

        // The text before the first underscore must parse as an integer, or int.Parse throws.
        // Example: "12003_x" gives 12003, which is over 10000, so integer division turns it into
        // 12.
        int wpnId = int.Parse((wpnStarID.Split('_'))[0]);
        if (wpnId > 10000)
        {
            wpnId /= 1000;
        }
        // Part levels here come from GetParts on the parsed id, while GetWeaponPartLevel and
        // SetWeaponPartLevel match on the wpn_ID column of wpn_star.
        ObscuredInt[] levels = WeaponDataManager.instance.GetParts(wpnId).m_level;
        return GetWeaponData(wpnStarID, levels);
    }

    public ST_WEAPON GetMaxWeaponData(string wpnStarID)
    {
        // One entry per part, each set to the level cap of 40 that CheckPartCanUpgrade enforces.
        ObscuredInt[] levels = { 40, 40, 40, 40, 40, 40, 40 };
        return GetWeaponData(wpnStarID, levels);
    }

    public void SetmaxWeaponData(string wpnStarID)
    {
        ObscuredInt[] levels = { 40, 40, 40, 40, 40, 40, 40 };
        SetWeaponData(wpnStarID, levels);
    }

    /// <summary>
    /// Array index i is treated as part i + 1, so the level array must be in EN_WEAPONPART order.
    /// CE and Attack are summed over all parts. Each part's bonus goes only to the stat it feeds.
    /// </summary>
    public ST_WEAPON GetWeaponData(string wpnStarID, ObscuredInt[] partLevels)
    {
        ST_WEAPON weaponData = new ST_WEAPON();
        ST_WEAPONPART partData;
        for (int i = 0; i < partLevels.Length; i++)
        {
            partData = GetPartData(wpnStarID, i + 1, partLevels[i]);
            weaponData.CE += partData.CE;
            weaponData.Attack += partData.Attack;
            switch (partData.PartId)
            {
                case EN_WEAPONPART.Barrel:
                    weaponData.Penetrate += partData.Addition;
                    break;
                case EN_WEAPONPART.Magazine:
                    weaponData.MagazineSize += partData.Addition;
                    break;
                case EN_WEAPONPART.GunBody:
                    weaponData.Crit += partData.Addition;
                    break;
                case EN_WEAPONPART.GunStock:
                    weaponData.Recoil += partData.Addition;
                    break;
                case EN_WEAPONPART.GunSight:
                    weaponData.Accuracy += partData.Addition;
                    break;
                case EN_WEAPONPART.GunTrigger:
                    weaponData.FireRate += partData.Addition;
                    break;
                case EN_WEAPONPART.Grip:
                    weaponData.ReloadSpeed += partData.Addition;
                    break;
            }

        }
        return weaponData;
    }

    //测试用
    private void SetWeaponData(string wpnStarID, ObscuredInt[] levels)
    {
        // Reads exactly seven levels, so a shorter array throws IndexOutOfRangeException.
        for (int i = 1; i <= 7; i++)
        {
            SetWeaponPartLevel(wpnStarID, (EN_WEAPONPART)i, levels[i - 1]);
        }
    }

    /// <summary>
    /// Scans m_parts for the first entry whose m_weaponUniteID equals the table's wpn_ID and reads
    /// the part's level at index part - 1. Returns 0 when no entry matches.
    /// </summary>
    public int GetWeaponPartLevel(string wpnStarID, EN_WEAPONPART part)
    {
        int wpnID = wpn_star.Instance().getIntById(wpnStarID, "wpn_ID");
        int partLevel = 0;
        for(int i = 0; i < WeaponDataManager.instance.m_parts.Length; i++)
        {
            if((int)WeaponDataManager.instance.m_parts[i].m_weaponUniteID == wpnID)
            {
                partLevel = (int)WeaponDataManager.instance.m_parts[i].m_level[(int)part - 1];
                break;
            }
        }
        return partLevel;
    }

    /// <summary>
    /// 获取某把武器改装总等级
    /// </summary>
    /// <param name="wpnstarID"></param>
    /// <returns></returns>
    public int GetWeaponPartTotalLevel(string wpnstarID)
    {
        int totalLevel = 0;
        for (int i = 1; i <= 7; i++)
        {
            // Only the remainder below 100 is summed, the same reduction GetPartData uses.
            totalLevel += GetWeaponPartLevel(wpnstarID, (EN_WEAPONPART)i) % 100;
        }
        return totalLevel;
    }

    /// <summary>
    /// 武器部件是不是都达到了40级
    /// </summary>
    /// <param name="wpnStarID"></param>
    /// <returns></returns>
    public bool IsAllPartAlReadyMax(string wpnStarID)
    {
        for(int i = 1; i <= 7; i++)
        {
            int level = GetWeaponPartLevel(wpnStarID, (EN_WEAPONPART)i);
            // Stops at the first part whose reduced level is below 40. It returns true only when
            // all seven parts are at 40 or above.
            if (level % 100 < 40)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Updates the first matching entry in memory and then stores the same level. If no entry
    /// matches, nothing changes and nothing is saved.
    /// </summary>
    public void SetWeaponPartLevel(string wpnStarID, EN_WEAPONPART part, ObscuredInt level)
    {
        int wpnID = wpn_star.Instance().getIntById(wpnStarID, "wpn_ID");
        for (int i = 0; i < WeaponDataManager.instance.m_parts.Length; i++)
        {
            if ((int)WeaponDataManager.instance.m_parts[i].m_weaponUniteID == wpnID)
            {
                WeaponDataManager.instance.m_parts[i].m_level[(int)part - 1] = level;
                SavePartLevel((int)WeaponDataManager.instance.m_parts[i].m_weaponUniteID, (int)WeaponDataManager.instance.m_parts[i].m_weaponUniteCount, (int)part - 1, level);
                break;
            }
        }
    }
    /// <summary>
    /// 保存某武器的改装等级
    /// </summary>
    /// <param name="weaponID"></param>
    /// <param name="count"></param>
    /// <param name="saveIndex"></param>
    /// <param name="level"></param>
    private void SavePartLevel(int weaponID, int count, int saveIndex, ObscuredInt level)
    {
        // The key joins the three numbers as text with no separator. Example: weapon 12, count 1,
        // index 3 gives "1213".
        PlayerPrefs.SetInt(weaponID + "" + count + saveIndex, (int)level);
    }

    /// <summary>
    /// 金币是否足够
    /// </summary>
    /// <param name="needGold"></param>
    /// <returns></returns>
    public bool IsGoldEnough(int needGold)
    {
        // Passes the negated cost to MoneyChange. The gold use is reported only when that call
        // returns true.
        if (PlayerDataManager.GetInstance().MoneyChange(-needGold))
        {
            DataReportManager.instance.useGold(DataReportManager.dataType.UPGRADEWEAPONPART, needGold, PlayerDataManager.GetInstance().GoldMoney - needGold);
            return true;
        }
        else
            return false;
    }
    /// <summary>
    /// 钻石是否足够
    /// </summary>
    /// <param name="needDiamond"></param>
    /// <returns></returns>
    public bool IsDiamondEnough(int needDiamond)
    {
        // Same pattern as IsGoldEnough, using DiamondsChange and a diamond report.
        if (PlayerDataManager.GetInstance().DiamondsChange((int)-needDiamond))
        {
            DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_WEAPONPARTUP, needDiamond, PlayerDataManager.GetInstance().GoldMoney - needDiamond);
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// 原材料是否足够
    /// </summary>
    /// <param name="part"></param>
    /// <returns></returns>
    public bool IsMaterEnough(ST_WEAPONPART part)
    {
        int haveCount = 0;
        // Returns false at the first material the player has too few of. With a RequsetCount of 0
        // the loop does not run and the result is true.
        for (int i = 0; i < part.RequsetCount; i++)
        {
            haveCount = ItemManager.instance.getItemNumById((int)part.RequsetMaters[i].m_id);
            if (haveCount < part.RequsetMaters[i].m_count)
            {
                return false;
            }
        }
        return true; 
    }

    public void CostPartMater(ST_WEAPONPART part)
    {
        for (int i = 0; i < part.RequsetCount; i++)
        {
            // Removes each material by adding a negative count, without checking stock.
            // IsMaterEnough or CheckPartCanUpgrade is the check that comes before it.
            ItemManager.instance.AddItem((int)part.RequsetMaters[i].m_id, -(int)part.RequsetMaters[i].m_count);
        }
    }

    /// <summary>
    /// 强化部件是否成功
    /// </summary>
    /// <param name="part"></param>
    /// <returns></returns>
    public bool IsSuccess(ST_WEAPONPART part)
    {
        // Random.Range with float bounds can return both 0 and 1. A rate of 1 or more therefore
        // always succeeds, and a rate of 0.25 succeeds on about a quarter of rolls.
        bool isSuccess = UnityEngine.Random.Range(0.0f, 1.0f) <= part.Success;
        return isSuccess;
    }


    /// <summary>
    /// 能否强化武器
    /// </summary>
    /// <param name="part"></param>
    /// <returns></returns>
    public bool CheckPartCanUpgrade(ST_WEAPONPART part)
    {
        // Parts at level 40 or above cannot be upgraded. Part.Level has already been reduced by %
        // 100 in GetPartData.
        if ((int)part.Level >= 40)
            return false;
        int haveCount = 0;
        for (int i = 0; i < part.RequsetCount; i++)
        {
            haveCount = ItemManager.instance.getItemNumById((int)part.RequsetMaters[i].m_id);
            if (haveCount < part.RequsetMaters[i].m_count)
            {
                return false;
            }
        }
        // After materials, only gold is checked here; the diamond cost is not.
        if (PlayerDataManager.GetInstance().MoneyEnough(part.NeedGold) == false)
            return false;

        return true;
    }

    /// <summary>
    /// Builds each part's data from its stored level. Returns true as soon as any one part can be
    /// upgraded, and false if none can.
    /// </summary>
    public bool CheckAllPartCanUpgrade(string wpnStarID)
    {
        int partLevel;
        ST_WEAPONPART part;
        for (int i = 1; i <= 7; i++)
        {
            partLevel = GetWeaponPartLevel(wpnStarID, (EN_WEAPONPART)i);
            part = GetPartData(wpnStarID, i, partLevel);
            if (CheckPartCanUpgrade(part))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取某把武器全部部件能升级多少级
    /// </summary>
    /// <param name="wpnStarID"></param>
    /// <returns></returns>
    public int GetALLPartCanUpCountByWeapon(string wpnStarID)
    {
        int count = 0;
        int partLevel=0;
        for (int i = 1; i <= 7; i++)
        {
            partLevel = GetWeaponPartLevel(wpnStarID, (EN_WEAPONPART)i);
            ST_WEAPONPART part = GetPartData(wpnStarID, i, partLevel);
            // Adds the levels each part still has before reaching 40. Example: parts at 10 and 40
            // add 30 and 0.
            count += 40 - part.Level;
        }
        return count;
    }
}

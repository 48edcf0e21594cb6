/*
 * Builds a weapon record for one weapon at one star tier from the wpn_star, wpnConfig, cost and
 * wpn_CE tables, and uses it to check and spend the materials, gold and diamonds for star upgrades
 * and breaks. Rows are keyed by a "weaponID_star" string. Each check, cost and upgrade method
 * rebuilds the full record through GetWeaponData, so nothing is cached between calls apart from
 * the single instance. Checking and deducting are separate calls: the cost methods do no count
 * check of their own, so a caller pairs CheckUpStarMater with CostStarMater and CheckUpBreakMater
 * with CostBreakMater.
 */
using UnityEngine;
using System;
public class WeaponStarManager
{
    /// <summary>
    /// Created on first read of Instance and reused after that.
    /// </summary>
    static WeaponStarManager m_instance;
    private static readonly object lockHelper = new object();

    public static WeaponStarManager Instance
    {
        get 
        {
            // The outer test skips the lock once the instance exists. The inner test, inside the
            // lock, stops two threads that both passed the outer test from each creating an
            // instance.
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    { 
                        m_instance = new WeaponStarManager();
                    }
                }  
            }
            return m_instance; 
        }
    }

    public ST_WEAPON GetWeaponData( int weaponID, int star )
    {
        // Builds the wpn_star row key, for example weapon 1001 at star 3 becomes "1001_3".
        string str = (weaponID + "_" + star).ToString();
        return GetWeaponData(str);
    }

    /// <summary>
    /// Every field comes from a column lookup on the wpn_star row. Break materials come from the
    /// wpnConfig row for the weapon ID, then a cost row. Star-upgrade materials come from this
    /// row's wpn_rising column, then a cost row.
    /// </summary>
    public ST_WEAPON GetWeaponData(string wpnStarID)
    {
        ST_WEAPON st;
        st = new ST_WEAPON();
        st.ID = wpn_star.Instance().getById(wpnStarID, "wpn_ID");
        st.Star = wpn_star.Instance().getIntById(wpnStarID, "wpn_star");
        st.Type = wpn_star.Instance().getIntById(wpnStarID, "wpn_type");
        st.TypeName = wpn_star.Instance().getById(wpnStarID, "type_name");
        st.Name = wpn_star.Instance().getById(wpnStarID, "wpn_name");
        st.Show = wpn_star.Instance().getIntById(wpnStarID, "wpn_ID");
        st.NeedDiamond = wpn_star.Instance().getIntById(wpnStarID, "wpn_up_diamond");
        st.NeedGold = wpn_star.Instance().getIntById(wpnStarID, "wpn_up_gold");
        st.CostID = wpn_star.Instance().getById(wpnStarID, "wpn_rising");
        st.IconName = wpn_star.Instance().getById(wpnStarID, "wpn_icon");
        st.PicName = wpn_star.Instance().getById(wpnStarID, "wpn_config");
        st.ShopID = wpn_star.Instance().getIntById(wpnStarID, "wpn_shop_ID");
        st.Introduce = wpn_star.Instance().getById(wpnStarID, "wpn_introduce");
        st.HighestStar = wpn_star.Instance().getIntById(wpnStarID, "highest_star");
        st.HighestLevel = wpn_star.Instance().getIntById(wpnStarID, "high_level");
        st.Model = wpn_star.Instance().getById(wpnStarID, "wpn_model");
        st.TextureName = wpn_star.Instance().getById(wpnStarID, "wpn_texture");
        st.Attack = wpn_star.Instance().getIntById(wpnStarID, "fire_power");
        st.Penetrate = wpn_star.Instance().getFloatById(wpnStarID, "penetrate");
        st.Crit = wpn_star.Instance().getFloatById(wpnStarID, "crit");
        st.FireRate = wpn_star.Instance().getFloatById(wpnStarID, "fire_rate");
        st.MagazineSize = wpn_star.Instance().getFloatById(wpnStarID, "magazine_size");
        st.ReloadSpeed = wpn_star.Instance().getFloatById(wpnStarID, "reload_speed");
        st.Accuracy = wpn_star.Instance().getFloatById(wpnStarID, "accuracy");
        st.Recoil = wpn_star.Instance().getFloatById(wpnStarID, "recoil");
        st.m_loadBreak = false;
        // Must stay after the stat reads above, because GetCE takes attack, penetrate, crit and
        // the other stats from st; moved earlier, it would weigh unset values.
        st.CE = GetCE(wpnStarID, st);
        st.m_needGold = wpn_star.Instance().getIntById(wpnStarID,"wpn_up_gold");
        st.m_needDiamond = wpn_star.Instance().getIntById(wpnStarID, "wpn_up_diamond");
        // Keyed by weapon ID, not by star key, so every star tier of one weapon shares the same
        // break cost row.
        st.m_breakID = wpnConfig.Instance().getById(st.ID, "wpn_break");
        // The cost_type column is used as the number of material slots in the cost row.
        st.m_breakCount = cost.Instance().getIntById(st.m_breakID, "cost_type");
        // When the count is zero or below, the array is not created. The loops in the check and
        // cost methods are bounded by the same count, so they never index it.
        if (st.m_breakCount > 0)
        {
            st.m_breakMaters = new ST_MATERS[st.m_breakCount];
            for (int i = 0; i < st.m_breakCount; i++)
            {
                 // Cost columns are numbered from 1, hence i + 1: a count of 2 reads
                 // obj_ID_1/obj_nub_1 and obj_ID_2/obj_nub_2.
                 st.m_breakMaters[i].m_id = cost.Instance().getIntById(st.m_breakID, String.Format("obj_ID_{0}", (i + 1)));
				 st.m_breakMaters[i].m_count = cost.Instance().getIntById(st.m_breakID, String.Format("obj_nub_{0}", (i + 1)));
            }

         }
        st.m_breakGold = wpnConfig.Instance().getIntById(st.ID, "wpn_gold");
        st.m_breakDiamond = wpnConfig.Instance().getIntById(st.ID, "wpn_diamond");
        st.m_costID = wpn_star.Instance().getById(wpnStarID, "wpn_rising");
        // Same slot-count scheme as the break materials, read from the row named by wpn_rising.
        st.m_reqestCount = cost.Instance().getIntById(st.m_costID, "cost_type");
        if (st.m_reqestCount > 0)
        {
            st.m_requestMaters = new ST_MATERS[st.m_reqestCount];
            for (int i = 0; i < st.m_reqestCount; i++)
            {
                st.m_requestMaters[i].m_id = cost.Instance().getIntById(st.m_costID, String.Format("obj_ID_{0}", (i + 1)));
                st.m_requestMaters[i].m_count = cost.Instance().getIntById(st.m_costID, String.Format("obj_nub_{0}", (i + 1)));
            }

        }
        return st;
    }

    public int GetWeaponType(string wpnStarID)
    {
        return wpn_star.Instance().getIntById(wpnStarID, "wpn_type");
    }

    public int GetWeaponStar(string wpnStarID)
    {
        return wpn_star.Instance().getIntById(wpnStarID, "wpn_star");
    }

    public int GetWeaponMaxStar(string wpnStarID)
    {     
        int Star = wpn_star.Instance().getIntById(wpnStarID, "highest_star");
        return Star;        
    }


    public int GetWeaponID(string wpnStarID)
    {   
        return wpn_star.Instance().getIntById(wpnStarID, "wpn_ID");
    }

    /// <summary>
    /// Combat rating is a weighted sum of the eight stats, with weights from the wpn_CE row for the
    /// weapon type. Example: Attack 100 with weight 1.5 gives 150, Crit 0.2 with weight 10 gives 2,
    /// and the other stats are 0, so the result is 152.
    /// </summary>
    public int GetCE(string wpnStarID, ST_WEAPON st)
    {
        // The type is read again from the table by key, not taken from st.Type; both come from the
        // same wpn_type column.
        int type = GetWeaponType(wpnStarID);
        float fire_power_CE = wpn_CE.Instance().getFloatById(type.ToString(), "fire_power_CE");
        float penentrate_CE = wpn_CE.Instance().getFloatById(type.ToString(), "penetrate_CE");
        float magazin_fize_CE = wpn_CE.Instance().getFloatById(type.ToString(), "magazine_size_CE");
        float crit_CE = wpn_CE.Instance().getFloatById(type.ToString(), "crit_CE");
        float recoil_CE = wpn_CE.Instance().getFloatById(type.ToString(), "recoil_CE");
        float accuracy_CE = wpn_CE.Instance().getFloatById(type.ToString(), "accuracy_CE");
        float firte_rate_CE = wpn_CE.Instance().getFloatById(type.ToString(), "fire_rate_CE");
        float reload_speed_CE = wpn_CE.Instance().getFloatById(type.ToString(), "reload_speed_CE");

        float count = ((int)st.Attack) * fire_power_CE;
        count += ((float)st.Penetrate) * penentrate_CE;
        count += ((float)st.MagazineSize) * magazin_fize_CE;
        count += ((float)st.Crit) * crit_CE;
        count += ((float)st.Recoil) * recoil_CE;
        count += ((float)st.Accuracy) * accuracy_CE;
        count += ((float)st.FireRate) * firte_rate_CE;
        count += ((float)st.ReloadSpeed) * reload_speed_CE;

        // Mathf.RoundToInt rounds halves to the even integer, so 152.5 becomes 152 and 153.5
        // becomes 154.
        return Mathf.RoundToInt(count);
    }
    //检查星级升级的材料
    public bool CheckUpStarMater(string weaponStarId)
    {
        // Returns false at the first material the player has too few of. With no material slots
        // the loop does not run, so the result is true.
        ST_WEAPON st = GetWeaponData(weaponStarId);
        for (int i = 0; i < st.m_reqestCount; i++ )
        {
            int count=0;
            count= ItemManager.instance.getItemNumById(st.m_requestMaters[i].m_id);
            if (count < st.m_requestMaters[i].m_count)
            {
                return false;
            }
        }
        return true;
    }
    //扣除星级升级的材料
    public void CostStarMater(string weaponStarId)
    {
        // Deducts each required count by adding its negative through AddItem, whether or not the
        // player holds enough.
        ST_WEAPON st = GetWeaponData(weaponStarId);
        for (int i = 0; i < st.m_reqestCount; i++)
        {
            ItemManager.instance.AddItem(st.m_requestMaters[i].m_id,-st.m_requestMaters[i].m_count);
        }
    }

    /// <summary>
    /// Break counterpart of CostStarMater, using the materials from the wpnConfig break row.
    /// </summary>
    public void CostBreakMater(string weaponStarId)
    {
        ST_WEAPON st = GetWeaponData(weaponStarId);
        for (int i = 0; i < st.m_breakCount; i++)
        {
            ItemManager.instance.AddItem(st.m_breakMaters[i].m_id, -st.m_breakMaters[i].m_count);
        }
    }
    //花钱升级星级
    public bool WeaponStarUpgrade(string weaponStarId)
    {
        ST_WEAPON st = GetWeaponData(weaponStarId);
        // MoneyChange is given the negative gold cost. Its return value decides the result, and
        // the spend is reported only when it returns true.
        if (PlayerDataManager.GetInstance().MoneyChange(-st.NeedGold))
        {

            DataReportManager.instance.useGold(DataReportManager.EN_IGoldUser.e_GOLD_UPGRADED_EQUIPMENT, st.NeedGold.ToInt32(), PlayerDataManager.GetInstance().GoldMoney.ToInt32() - st.NeedGold.ToInt32());
            return true;
        }
        else
        {
            return false;
        }
    }
    //花钻石快速升级星级
    public bool QuickStarUpgrade(string weaponStarId)
    {
        ST_WEAPON st = GetWeaponData(weaponStarId);
        // Same flow as WeaponStarUpgrade, but charges the row's diamond cost through
        // DiamondsChange.
        if (PlayerDataManager.GetInstance().DiamondsChange(-st.NeedDiamond))
        {
            DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_DiamondStarAdvance, st.NeedDiamond, PlayerDataManager.GetInstance().GoldMoney.ToInt32() - st.NeedDiamond);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Break counterpart of CheckUpStarMater: false at the first short material, true when there
    /// are no break slots.
    /// </summary>
    public bool CheckUpBreakMater(string weaponStarId)
    {
        ST_WEAPON st = GetWeaponData(weaponStarId);
        for (int i = 0; i < st.m_breakCount; i++)
        {
            int count = 0;
            count = ItemManager.instance.getItemNumById(st.m_breakMaters[i].m_id);
            if (count < st.m_breakMaters[i].m_count)
            {
                return false;
            }
        }
        return true;
    }

    public bool GoldBreakUpgrade(string weaponStarId)
    {
        ST_WEAPON st = GetWeaponData(weaponStarId);
        // Charges the wpnConfig break gold, which every star tier of the weapon shares.
        if (PlayerDataManager.GetInstance().MoneyChange(-st.m_breakGold))
        {
            DataReportManager.instance.useGold(DataReportManager.EN_IGoldUser.e_GOLD_UPGRADED_EQUIPMENT, st.m_breakGold.ToInt32(), PlayerDataManager.GetInstance().GoldMoney.ToInt32() - st.m_breakGold.ToInt32());
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool DiamondBreakUpgrade(string m_weaponStarID)
    {
        ST_WEAPON st = GetWeaponData(m_weaponStarID);
        // Charges the wpnConfig break diamonds and reports the spend only when DiamondsChange
        // succeeds.
        if (PlayerDataManager.GetInstance().DiamondsChange(-st.m_breakDiamond))
        {
            DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_DiamondStarAdvance, st.m_breakDiamond, PlayerDataManager.GetInstance().GoldMoney.ToInt32() - st.m_breakDiamond);
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool IsWeaponStarMax(string wpnStarID)
    {
        bool max = false;
        int nowStar = GetWeaponStar(wpnStarID);
        int maxStar = GetWeaponMaxStar(wpnStarID);
        // Uses >= so a star above highest_star also counts as maxed; star 5 with highest 5 gives
        // true.
        if (nowStar >= maxStar)
        {
            max = true;
        }
        return max;
    }

    public int GetNextWeaponStar(string wpnStarID)
    {       
        int nowStar = GetWeaponStar(wpnStarID);
        // Caps the next star at highest_star: star 3 with highest 5 gives 4, and star 5 with
        // highest 5 gives 5.
        int maxStar = Mathf.Min(GetWeaponMaxStar(wpnStarID), nowStar + 1);
        return maxStar;
    }
}

/*
 * Holds the upgrade state of one piece of equipment, read from the equip, equip_up and cost
 * tables. m_mainData carries the base stats and the current level. m_nowData and m_nextData are
 * the equip_up rows for that level and the next, and m_maxData is the row with the highest level
 * for this id. The constructor fills the base data, the max row and the max flag, but leaves
 * m_nowData and m_nextData empty until SetUpData runs. LevelUp and OnceMaxLevel raise the level
 * and then refresh both rows, and the material and money checks read m_nowData.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class EquipUIData {
    public ST_EQUIPINFO m_mainData;
    public ST_EQUIPINFO m_nowData;
    public ST_EQUIPINFO m_nextData;
    public ST_EQUIPINFO m_maxData;

    public bool m_isMax;

    /// <summary>
    /// Per-level stats and costs; ObscuredInt fields come from the anti-cheat library and keep
    /// their values obscured in memory.
    /// </summary>
    public struct ST_EQUIPINFO {
        public int m_id;
        public ObscuredInt m_level;
        public int m_power;
        public int m_type;
        public string m_name;

        public int m_hp;
        public float m_defense;
        public float m_crit;
        public float m_reloadSpeed;
        public float m_cool;
        public float m_heroSpeed;
        public float m_itemPower;
        public float m_hero_wpn;

        public ObscuredInt m_need_gold;
        public ObscuredInt m_need_diamond;
        public ObscuredInt m_request_count;
        /// <summary>
        /// Sized by m_request_count, with one entry per required material.
        /// </summary>
        public ST_EQUIPREQUESTINFO[] m_request_maters;
        public float m_success;
        public string m_costID;
    }

    public struct ST_EQUIPREQUESTINFO {
        public ObscuredInt m_id;
        public ObscuredInt m_count;
    }

    /// <summary>
    /// Starts at level 1 and reads the base stats from the equip table, keyed by the id's string
    /// form.
    /// </summary>
    public EquipUIData(int id) {
        string index =  id.ToString();
        m_mainData.m_level = 1;
        m_mainData.m_id = id;
        m_mainData.m_type = equip.Instance().getIntById(index, "equip_type");
        m_mainData.m_name = equip.Instance().getById(index, "equip_name");
        m_mainData.m_power = equip.Instance().getIntById(index, "equip_combat");

        m_mainData.m_hp = equip.Instance().getIntById(index, "hero_HP_add");
        m_mainData.m_defense = equip.Instance().getFloatById(index, "hero_def_add");
        m_mainData.m_crit = equip.Instance().getFloatById(index, "hero_crit_add");
        m_mainData.m_reloadSpeed = equip.Instance().getFloatById(index, "hero_reload_speed_add");
        m_mainData.m_cool = equip.Instance().getFloatById(index, "hero_item_cool_add");
        m_mainData.m_heroSpeed = equip.Instance().getFloatById(index, "hero_speed_add");
        m_mainData.m_itemPower = equip.Instance().getFloatById(index, "hero_item_power_add");
        m_mainData.m_hero_wpn = equip.Instance().getFloatById(index, "hero_wpn_add");

        // SetMaxData must come first, because SetEquipMaxState compares against m_maxData.m_level.
        SetMaxData();
        SetEquipMaxState();
    }

    /// <summary>
    /// Rolls a uniform value in [0,1] and succeeds when it is at or below the level's success rate,
    /// so a rate of 0.3 succeeds about 30% of the time and a rate of 1 always succeeds.
    /// </summary>
    public bool CanSuccess() {
        float random = UnityEngine.Random.Range(0f, 1f);
        bool state = random <= m_nowData.m_success;
        return state;
    }

    /// <summary>
    /// Returns false at the first material the player holds fewer of than needed; an empty
    /// requirement list returns true.
    /// </summary>
    public bool CheckMater() {
        for (int i = 0; i < m_nowData.m_request_maters.Length; i++) {
            int num = ItemManager.instance.getItemNumById((int)m_nowData.m_request_maters[i].m_id);
            if (num < m_nowData.m_request_maters[i].m_count) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Removes each required material by adding a negative count through AddObjectManager. Stock is
    /// not checked here, so CheckMater or CheckUpgradeCondition is the guard.
    /// </summary>
    public void CostMater() {
        for (int i = 0; i < m_nowData.m_request_maters.Length; i++) {
            GameDefine.ObjectInfo info = new GameDefine.ObjectInfo();
            info.objectId = (int)m_nowData.m_request_maters[i].m_id;
            info.objectNum = -(int)m_nowData.m_request_maters[i].m_count;
            info.objectType = GameDefine.EN_ObjectType.ObjectItem;
            AddObjectManager.Instance.AddObjectByObjectInfo(info, 7);
        }
    }

    //是否显示钻石提升
    public bool IsShowQuickUpgrade() {
        // A value of -1 in equip_diamond marks a level without the diamond option.
        return m_nowData.m_need_diamond != -1;
    }

    //强化条件检查
    public bool CheckUpgradeCondition() {
        // Passes only when gold is at least m_need_gold and, if materials are required below max,
        // each material is held in full; at max the result is always false.
        bool moneyEnough = true;
        bool itemEnough = true;
        if (PlayerDataManager.GetInstance().GoldMoney < m_nowData.m_need_gold) {
            moneyEnough = false;
        }
        if (m_nowData.m_request_count > 0 && !m_isMax) {
            for (int i = 0; i < m_nowData.m_request_maters.Length; i++) {
                int num = ItemManager.instance.getItemNumById((int)m_nowData.m_request_maters[i].m_id);
                if (num < m_nowData.m_request_maters[i].m_count) {
                    itemEnough = false;
                    break;
                }
            }
        }
        return moneyEnough && itemEnough && !m_isMax;
    }

    public int GetEquipCanUpCout() {
        // Levels still left to gain: with a max of 10 and a current level of 7 it returns 3.
        // m_nowData must already be set.
        return m_maxData.m_level - m_nowData.m_level;
    }

    public void LevelUp() {
        m_mainData.m_level++;
        SetEquipMaxState();
        SetUpData();
    }

    /// <summary>
    /// Jumps straight to the highest level. SetEquipMaxState then sets m_isMax, so SetUpData leaves
    /// m_nextData at its previous value.
    /// </summary>
    public void OnceMaxLevel() {
        m_mainData.m_level = m_maxData.m_level;
        SetEquipMaxState();
        SetUpData();
    }

    public bool IsMoneyEnough() {
        if (PlayerDataManager.GetInstance().GoldMoney >= m_nowData.m_need_gold) {
            return true;
        }
        return false;
    }

    public void SetEquipMaxState() {
        // The flag is only ever set here and never cleared, so it stays true once the level
        // reaches the maximum.
        if (m_mainData.m_level >= m_maxData.m_level) {
            m_isMax = true;
        }
    }

    /// <summary>
    /// type picks the row (0 base, 1 current, 2 next, 3 max) and index picks the stat (0 crit, 1
    /// reload speed, 2 cool, 3 hero speed, 4 item power). Any other type gives an empty row, and
    /// any other index gives 0.
    /// </summary>
    public float GetOtherInfo(int type, int index) { 
        ST_EQUIPINFO info = new ST_EQUIPINFO();
        float num = 0;
        switch (type) {
            case 0:
                info = m_mainData;
                break;
            case 1:
                info = m_nowData;
                break;
            case 2:
                info = m_nextData;
                break;
            case 3:
                info = m_maxData;
                break;
        }
        switch (index) {
            case 0:
                num = info.m_crit;
                break;
            case 1:
                num = info.m_reloadSpeed;
                break;
            case 2:
                num = info.m_cool;
                break;
            case 3:
                num = info.m_heroSpeed;
                break;
            case 4:
                num = info.m_itemPower;
                break;
        }
        return num;
    }

    //装备升级数据设置
    public void SetUpData() {
        // Reloads the current row and, below max, the next one. m_isMax must be updated first so
        // that the next-level lookup is skipped at the cap.
        m_nowData = GetEquipInfoById(GetEquipIndexByLevel(m_mainData.m_level));
        if(!m_isMax)
            m_nextData = GetEquipInfoById(GetEquipIndexByLevel(m_mainData.m_level+1));
    }
    
    //获取装备等级对应的索引
    public int GetEquipIndexByLevel(int level) {
        // Linear scan of equip_up for the row matching both this equipment id and the level;
        // returns -1 when no row matches.
        for (int i = 0; i < equip_up.Instance().num(); i++) {
            if (equip_up.Instance().getInt(i, "equip_LV") == level && equip_up.Instance().getInt(i, "equip_ID") == m_mainData.m_id) {
                return i;
            }
        }
        return -1;
    }
    //获取装备的信息
    public ST_EQUIPINFO GetEquipInfoById(int index) {
        ST_EQUIPINFO info = new ST_EQUIPINFO();
        info.m_id = equip_up.Instance().getInt(index, "equip_ID");
        info.m_level = equip_up.Instance().getInt(index, "equip_LV");
        info.m_power = equip_up.Instance().getInt(index, "equip_combat_add");

        info.m_hp = equip_up.Instance().getInt(index, "hero_HP_add");
        info.m_defense = equip_up.Instance().getFloat(index, "hero_def_add");
        info.m_crit = equip_up.Instance().getFloat(index, "hero_crit_add");
        info.m_reloadSpeed = equip_up.Instance().getFloat(index, "hero_reload_speed_add");
        info.m_cool = equip_up.Instance().getFloat(index, "hero_item_cool_add");
        info.m_heroSpeed = equip_up.Instance().getFloat(index, "hero_speed_add");
        info.m_itemPower = equip_up.Instance().getFloat(index, "hero_item_power_add");

        info.m_need_diamond = equip_up.Instance().getInt(index, "equip_diamond");
        info.m_need_gold = equip_up.Instance().getInt(index, "equip_gold");
        info.m_costID = equip_up.Instance().get(index, "cost_ID");
        // cost_type is used as the number of material pairs. For 2, obj_ID_1/obj_nub_1 fill entry
        // 0 and obj_ID_2/obj_nub_2 fill entry 1.
        info.m_request_count = cost.Instance().getIntById(info.m_costID, "cost_type");
        info.m_request_maters = new ST_EQUIPREQUESTINFO[info.m_request_count];
        for (int i = 1; i <= info.m_request_count; i++) {
            info.m_request_maters[i-1].m_id = cost.Instance().getIntById(info.m_costID, "obj_ID_"+i.ToString());
            info.m_request_maters[i-1].m_count = cost.Instance().getIntById(info.m_costID, "obj_nub_" + i.ToString());
        }
        info.m_success = equip_up.Instance().getFloat(index, "equip_success");
        return info;
    }
    //获取装备等级最高的级别
    public void SetMaxData() {
        // Keeps the row with the highest equip_LV for this id. Because the comparison is strict,
        // ties keep the first such row, and with no match row 0 is used.
        int num = 0, id = 0;
        for (int i = 0; i < equip_up.Instance().num(); i++) {
            if (equip_up.Instance().getInt(i, "equip_ID") == m_mainData.m_id) {
                if (equip_up.Instance().getInt(i, "equip_LV") > id) {
                    id = equip_up.Instance().getInt(i, "equip_LV");
                    num = i;
                }
            }
        }
        m_maxData = GetEquipInfoById(num);
    }
}

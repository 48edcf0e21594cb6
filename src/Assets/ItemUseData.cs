/*
 * Holds one item's stats, read from the item_use table by ID in LoadDataById and exposed through
 * plain get/set properties. The numeric fields use CodeStage's ObscuredInt and ObscuredFloat
 * anti-cheat types, so they are held in memory in that library's obscured form and converted when
 * read or assigned. A caller creates or reuses an instance, calls LoadDataById, then reads the
 * properties. Each load with a real ID overwrites every stat and resets AddFactor to 1.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
///  道具数据类
/// </summary>
public partial class ItemUseData
{

    private string item_ID;
    private ObscuredInt item_type;
    private string item_name;
    private ObscuredFloat item_range;
    private ObscuredFloat item_damage_lower;
    private ObscuredFloat item_damage_upper;
    private ObscuredFloat item_cool;
    private ObscuredFloat item_HP;
    /// <summary>
    /// Starts at 1 and is set back to 1 on every load with a real ID. It is the only stat not read
    /// from item_use, so any value assigned between loads lasts only until the next LoadDataById.
    /// </summary>
    private ObscuredFloat m_AddFactor = 1;
    private ObscuredFloat m_shot_gap;
    private ObscuredFloat m_shot_time;
    public string Item_ID
    {
        get
        {
            return item_ID;
        }

        set
        {
            item_ID = value;
        }
    }

    public ObscuredInt Item_type
    {
        get
        {
            return item_type;
        }

        set
        {
            item_type = value;
        }
    }

    public string Item_name
    {
        get
        {
            return item_name;
        }

        set
        {
            item_name = value;
        }
    }

    public ObscuredFloat Item_range
    {
        get
        {
            return item_range;
        }

        set
        {
            item_range = value;
        }
    }

    public ObscuredFloat Item_damage_lower
    {
        get
        {
            return item_damage_lower;
        }

        set
        {
            item_damage_lower = value;
        }
    }

    public ObscuredFloat Item_damage_upper
    {
        get
        {
            return item_damage_upper;
        }

        set
        {
            item_damage_upper = value;
        }
    }

    public ObscuredFloat Item_cool
    {
        get
        {
            return item_cool;
        }

        set
        {
            item_cool = value;
        }
    }

    public ObscuredFloat Item_HP
    {
        get
        {
            return item_HP;
        }

        set
        {
            item_HP = value;
        }
    }

    public ObscuredFloat AddFactor
    {
        get
        {
            return m_AddFactor;
        }

        set
        {
            m_AddFactor = value;
        }
    }

    public ObscuredFloat Shot_gap
    {
        get
        {
            return m_shot_gap;
        }

        set
        {
            m_shot_gap = value;
        }
    }

    public ObscuredFloat Shot_time
    {
        get
        {
            return m_shot_time;
        }

        set
        {
            m_shot_time = value;
        }
    }

    /// <summary>
    /// 根据ID查询道具属性
    /// </summary>
    public void LoadDataById(string itemId)
    {
        // The ID "-1" returns before any field changes. The instance keeps the previous item's
        // stats, or for a fresh instance null strings, zero numbers and an AddFactor of 1.
        if (itemId == "-1")
        {
            return;
        }
        // Reset first so that a factor changed for the previously loaded item does not carry over
        // to this one.
        AddFactor = 1;
        Item_ID = itemId;
        // Each lookup passes the same item ID plus a field-name string. Item_type comes back as an
        // int, Item_name as a string, and every other stat through getFloatById.
        Item_type = item_use.Instance().getIntById(itemId, "item_type");
        Item_name = item_use.Instance().getById(itemId, "item_name");
        Item_range = item_use.Instance().getFloatById(itemId, "item_range");
        Item_damage_lower = item_use.Instance().getFloatById(itemId, "item_damage_lower");
        Item_damage_upper = item_use.Instance().getFloatById(itemId, "item_damage_upper");
        Item_cool = item_use.Instance().getFloatById(itemId, "item_cool");
        Item_HP = item_use.Instance().getFloatById(itemId, "item_HP");
        // The shot fields are looked up under the lowercase names "shot_gap" and "shot_time",
        // while their properties are named Shot_gap and Shot_time.
        Shot_gap = item_use.Instance().getFloatById(itemId, "shot_gap");
        Shot_time = item_use.Instance().getFloatById(itemId, "shot_time");
    }

}

/*
 * Builds drone upgrade requirements from the uac_lvup_cost and cost tables, then checks or
 * consumes the player's gold, diamonds and items against them. GetDroneLevelData produces an
 * ST_DroneLevel whose material list IsMaterEnough and CostMater both walk, so the same data object
 * should go to each. Access goes through the lazily created shared Instance.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class DroneLevelManager
{
    static DroneLevelManager m_instance;
    public DroneLevelManager() 
    {
    }

    private static readonly object lockHelper = new object();
 
    /// <summary>
    /// Double-checked locking: the outer null test skips the lock once an instance exists, and the
    /// inner test stops two threads that both passed the outer one from each creating an instance.
    /// </summary>
    public static DroneLevelManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                        m_instance = new DroneLevelManager();
                }
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 获取无人机等级升级信息
    /// </summary>
    public ST_DroneLevel GetDroneLevelData(ObscuredInt level)
    {
        // The level's string form is the row key into uac_lvup_cost; its cost_ID selects the cost
        // row, whose cost_type holds how many materials are listed.
        ST_DroneLevel data = new ST_DroneLevel();
        data.Level = level;
        data.NeedGold = (ObscuredInt)uac_lvup_cost.Instance().getIntById(data.Level.ToString(), "uac_up_gold");
        data.NeedDiamond = (ObscuredInt)uac_lvup_cost.Instance().getIntById(data.Level.ToString(), "uac_up_diamond");
        data.Success = (ObscuredFloat)uac_lvup_cost.Instance().getFloatById(data.Level.ToString(), "uac_success");
        data.CostID = (ObscuredString)uac_lvup_cost.Instance().getById(data.Level.ToString(), "cost_ID");

        //根据消耗ID查找消耗内容
        data.RequsetCount = (ObscuredInt)cost.Instance().getIntById((string)data.CostID, "cost_type");

        // With no materials, RequsetMaters is never assigned, which is harmless because callers
        // loop only up to RequsetCount.
        if ((int)data.RequsetCount <= 0)
        {
            return data;
        }

        data.RequsetMaters = new ST_MATERS[data.RequsetCount];

        //查询数据表中的消耗内容
        for (int i = 0; i < data.RequsetCount; i++)
        {
            // Material columns are numbered from 1, so a count of 2 reads obj_ID_1 and obj_nub_1,
            // then obj_ID_2 and obj_nub_2.
            data.RequsetMaters[i].m_id = (ObscuredInt)cost.Instance().getIntById((string)data.CostID, string.Format("obj_ID_{0}", i + 1));
            data.RequsetMaters[i].m_count = (ObscuredInt)cost.Instance().getIntById((string)data.CostID, string.Format("obj_nub_{0}", i + 1));
        }
        return data;
    }

    /// <summary>
    /// 金币数量是否足够
    /// </summary>
    public bool IsGoldEnough(ObscuredInt needGold)
    {
        if (PlayerDataManager.GetInstance().MoneyChange(-(int)needGold))
            return true;

        return false;
    }

    /// <summary>
    /// 钻石数量是否足够
    /// </summary>
    public bool IsDiamondEnough(ObscuredInt needDiamond)
    {
        if (PlayerDataManager.GetInstance().DiamondsChange(-(int)needDiamond))
            return true;

        return false;
    }

    /// <summary>
    /// 道具数量是否足够
    /// </summary>
    public bool IsMaterEnough(ST_DroneLevel data)
    {
        for (int i = 0; i < data.RequsetCount; i++)
        {
            // Despite its name, needCount holds the player's current stock of the item, which is
            // compared against the required m_count.
            int needCount = ItemManager.instance.getItemNumById((int)data.RequsetMaters[i].m_id);

            //如果道具数量不足
            if (needCount < data.RequsetMaters[i].m_count)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 消耗道具
    /// </summary>
    public void CostMater(ST_DroneLevel data)
    {
        for (int i = 0; i < data.RequsetCount; i++)
        {
            // Each material is removed by adding its negated count; nothing checks the stock here,
            // so call IsMaterEnough beforehand.
            ItemManager.instance.AddItem((int)data.RequsetMaters[i].m_id, -(int)data.RequsetMaters[i].m_count);
        }
    }


    /// <summary>
    /// 开锁没个触须需要的等级
    /// </summary>
    public string DroneLevel(ObscuredInt _level)
    {
        ObscuredString ret = string.Empty;
        // Returns the first of the four uac_lv thresholds at or above _level; for example,
        // thresholds 5, 10, 20, 30 and level 7 give "10", and a level above all four gives an
        // empty string.
        for (int i = 0; i < 4; i++)
        {
            int number = uac_prefab.Instance().getInt(i, "uac_lv");
            if (_level <= number)
            {
                ret = number.ToString();
                break;
            }
        }
        return ret;
    }
}

using UnityEngine;

//装备数据管理：每件装备的等级，金币、钻石、免费和一键升级
public class EquipDataManager
{
    private const string KEY_LEVEL = "EquipDataManager_level_";

    private static EquipDataManager m_instance;

    public EquipUIData[] m_equipDatas = new EquipUIData[0];

    public static EquipDataManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new EquipDataManager();
            }
            return m_instance;
        }
    }

    //读取装备表和保存的装备等级
    public void Init()
    {
        m_equipDatas = new EquipUIData[equip.Instance().num()];
        for (int i = 0; i < m_equipDatas.Length; i++)
        {
            EquipUIData data = new EquipUIData(equip.Instance().getInt(i, "ID"));
            data.m_mainData.m_level = PlayerPrefs.GetInt(KEY_LEVEL + data.m_mainData.m_id, 1);
            data.SetEquipMaxState();
            data.SetUpData();
            m_equipDatas[i] = data;
        }
    }

    public bool EquipIsMax(int index)
    {
        return m_equipDatas[index].m_isMax;
    }

    public bool AllEquipIsMax()
    {
        foreach (EquipUIData data in m_equipDatas)
        {
            if (!data.m_isMax)
            {
                return false;
            }
        }
        return true;
    }

    //是否有可以升级的装备
    public bool EquipCanUpgrade()
    {
        foreach (EquipUIData data in m_equipDatas)
        {
            if (data.CheckUpgradeCondition())
            {
                return true;
            }
        }
        return false;
    }

    //所有装备升级的总次数
    public int GetAllEquipUpCount()
    {
        int count = 0;
        foreach (EquipUIData data in m_equipDatas)
        {
            count += data.m_mainData.m_level - 1;
        }
        return count;
    }

    //装备附加属性的类型：第一个不为0的附加属性
    public int GetOtherTypeByIndex(int index)
    {
        for (int type = 0; type < 5; type++)
        {
            if (m_equipDatas[index].GetOtherInfo(0, type) != 0)
            {
                return type;
            }
        }
        return 0;
    }

    //金币升级：花费金币和材料，按成功率升级
    public bool GoldUpgrade(EquipUIData data, int index)
    {
        if (!data.CheckUpgradeCondition() || !PlayerDataManager.GetInstance().MoneyChange(-data.m_nowData.m_need_gold))
        {
            return false;
        }
        data.CostMater();
        if (!data.CanSuccess())
        {
            return false;
        }
        LevelUp(data);
        return true;
    }

    //钻石升级：花费钻石，必定成功
    public bool DiamondUpgrade(EquipUIData data, int index)
    {
        if (data.m_isMax || !data.IsShowQuickUpgrade() || !PlayerDataManager.GetInstance().DiamondsChange(-data.m_nowData.m_need_diamond))
        {
            return false;
        }
        LevelUp(data);
        return true;
    }

    public void FreeUpgrade(EquipUIData data, int index)
    {
        LevelUp(data);
    }

    public void OnceUpgradeMax(EquipUIData data, int index)
    {
        data.OnceMaxLevel();
        Save(data);
    }

    public void OnceUpgradeAllMax()
    {
        foreach (EquipUIData data in m_equipDatas)
        {
            OnceUpgradeMax(data, 0);
        }
    }

    private void LevelUp(EquipUIData data)
    {
        data.LevelUp();
        Save(data);
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_equipUp, 1);
    }

    private void Save(EquipUIData data)
    {
        PlayerPrefs.SetInt(KEY_LEVEL + data.m_mainData.m_id, data.m_mainData.m_level);
    }
}

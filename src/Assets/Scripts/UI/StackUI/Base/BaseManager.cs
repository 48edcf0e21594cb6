/*
 * Lazily created singleton that holds the player's base state shared between screens. This covers
 * user and base info, the rob and robber lists, finance data, plunder and rob counts, and attack
 * and defense energy. Its properties only store and return references. ImageFillAmount turns a
 * base level and an experience value into a progress-bar fraction, using the PVP_base_level table.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using pvp;

public class BaseManager
{
    #region BaseFinance
    /// <summary>
    /// Plain data holder reached as BaseManager.BaseFinance. It is separate from the BaseFinance
    /// panel component of the same name.
    /// </summary>
    public class BaseFinance
    {
        public int Level;
        public List<FinancialInfo> FinancialInfo;
        public int LevelUpCost;
    }
    public enum EnergyType
    {
        /// <summary>
        /// Numbering starts at 1, so DefenseEnergy is 2.
        /// </summary>
        AttackEnergy = 1,
        DefenseEnergy,
    }
    
    #endregion

    private static BaseManager m_instance;
    private UserInfo         m_playerInfo;
    private BaseInfo         m_baseInfo;
    private List<RobBaseInfo> m_robListData;
    private List<RobBaseInfo> m_robberData;
    private BaseFinance      m_baseFinanceInfo = new BaseFinance();
    /// <summary>
    /// ObscuredInt from the anti-cheat package keeps these counts obscured in memory. BaseRankItem
    /// disables its rob button when BaseRobNumber is zero or below.
    /// </summary>
    public ObscuredInt   PlunderNumber;
    public ObscuredInt   BaseRobNumber;
    private EnergyType       m_baseEnergyType;
    private BaseEnergyData   m_attackEnergy = new BaseEnergyData();
    private BaseEnergyData   m_defenseEnergy = new BaseEnergyData();

    private static readonly object lockHelper = new object();

    public static BaseManager Instance
    {
        get
        {
            // Double-checked lock: the outer test skips locking once the instance exists, and the
            // inner test stops two threads from both constructing one.
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new BaseManager();
                    }
                }
            }
            return m_instance;
        }
    }

    public UserInfo PlayerInfo
    {
        get { return m_playerInfo; }
        set { m_playerInfo = value; }
    }

    public BaseInfo BaseInfo
    {
        get { return m_baseInfo; }
        set { m_baseInfo = value; }
    }

    public List<RobBaseInfo> RobListData
    {
        get
        {
            return m_robListData;
        }
        set
        {
            m_robListData = value;
        }
    }

    public List<RobBaseInfo> RobberData
    {
        get
        {
            return m_robberData;
        }
        set
        {
            m_robberData = value;
        }
    }

    public BaseFinance BaseFinanceInfo
    {
        get { return m_baseFinanceInfo; }
        set { m_baseFinanceInfo = value; }
    }
    /// <summary>
    /// EXP_total is read as the cumulative experience needed to reach a level. At level 1, raw
    /// experience is divided by level 2's total. At the top level (the table's row count), the bar
    /// is full. Otherwise, progress inside the level is divided by that level's span. For example,
    /// totals of 200 for level 3 and 500 for level 4 with experience 350 give 150/300 = 0.5.
    /// </summary>
    public float ImageFillAmount( int _baseLevel, int _baseExp)
    {
        float curFillAmount = 0;
        float curExp = 0;
        float targetExp = 0;
        if (_baseLevel == 1) {
            curExp = _baseExp;
            targetExp = PVP_base_level.Instance().getFloatById((_baseLevel + 1).ToString(),"EXP_total");
        }else if (_baseLevel == PVP_base_level.Instance().num()) {
            curExp = _baseExp;
            // At the top level the result is experience over itself, which is 1, or NaN when
            // experience is 0.
            targetExp = curExp;
        }else{
            curExp = _baseExp - PVP_base_level.Instance().getFloatById(_baseLevel.ToString(),"EXP_total");
            targetExp = PVP_base_level.Instance().getFloatById((_baseLevel + 1).ToString(),"EXP_total") - PVP_base_level.Instance().getFloatById(_baseLevel.ToString(),"EXP_total");
        }
        curFillAmount = curExp/targetExp;
        return curFillAmount;
    }

    public EnergyType BaseEnergyType
    {
        get { return m_baseEnergyType; }
        set { m_baseEnergyType = value; }
    }

    public BaseEnergyData AttackEnergy
    {
        get { return m_attackEnergy; }
        set { m_attackEnergy = value; }
    }
    public BaseEnergyData DefenseEnergy
    {
        get { return m_defenseEnergy; }
        set { m_defenseEnergy = value; }
    }
}

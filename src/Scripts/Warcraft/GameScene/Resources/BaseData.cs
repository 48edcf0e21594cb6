/*
 * Holds battle-wide state in one lazily created BaseData object, plus the small BaseBoardData
 * record of PVP result numbers. Callers reach the state through BaseData.Instance and read or
 * write it through plain pass-through properties, which do no validation. Battle ID, rank and the
 * attack and defense bonuses are stored as ObscuredInt and ObscuredFloat from the anti-cheat
 * library, so their in-memory form differs from the plain number.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using pvp;

/// <summary>
/// These are the result numbers for one PVP win; CardBoard receives them in CardBoardData.PvpData
/// and passes them on unchanged when it closes.
/// </summary>
public class BaseBoardData
{
    public int Honor;
    public int Score;
    public int Exp;
    public int Rating;
}

    public class BaseData
    {
        #region 
        //用户信息类
        public class UserInfo
        {
            public string m_name;
            public int m_UID;
            public int m_combatPower;
            public int m_score;
        }

        /// <summary>
        /// Attacker and defender records exist from construction, so setUserInfo can fill them
        /// without creating them first.
        /// </summary>
        public UserInfo AttackerInfo = new UserInfo();
        public UserInfo DefenderInfo = new UserInfo();

    private static BaseData m_instance;
    private ObscuredInt m_battleID = 0;
    private CSVReader m_levelConfig;
    private CSVReader m_levelData;
    private CSVReader m_levelConfigData;
    private CSVReader m_fortmode;
    private int m_fortnum;
    #endregion
    private ObscuredInt m_playerRank;
    private BaseFightData m_baseFightData;
    /// <summary>
    /// BattleType starts at the ObscuredInt default of zero.
    /// </summary>
    public ObscuredInt BattleType = new ObscuredInt();

    public static BaseData Instance
    {
        get
        {
            // This is double-checked locking: the outer test skips the lock once the object
            // exists, and the inner test stops a thread that waited on the lock from creating a
            // second copy.
            if (m_instance == null)
            {
                // lockHelper is a static readonly field initialised with the type, so it exists
                // before Instance is first read even though it is declared at the end of the
                // class.
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new BaseData();
                    }
                }
            }
            return m_instance;
        }
    }

    public ObscuredInt BattleID
    {
        get
        {
            return m_battleID;
        }
        set
        {
            m_battleID = value;
        }
    }

    public CSVReader LevelConfig
    {
        get
        {
            return m_levelConfig;
        }
        set
        {
            m_levelConfig = value;
        }
    }

    public CSVReader LevelData
    {
        get
        {
            return m_levelData;
        }
        set
        {
            m_levelData = value;
        }
    }

    public CSVReader LevelConfigData
    {
        get
        {
            return m_levelConfigData;
        }
        set
        {
            m_levelConfigData = value;
        }
    }

    public CSVReader Fortmode
    {
        get
        {
            return m_fortmode;
        }
        set
        {
            m_fortmode = value;
        }
    }

    public int Fortnum
    {
        get
        {
            return m_fortnum;
        }
        set
        {
            m_fortnum = value;
        }
    }

    /// <summary>
    /// Overwrites all four fields of the given record in place, for example AttackerInfo or
    /// DefenderInfo; a null _info throws NullReferenceException.
    /// </summary>
    public void setUserInfo(UserInfo _info, string _name, int _UID, int _CP, int _score)
    {
        _info.m_name = _name;
        _info.m_UID = _UID;
        _info.m_combatPower = _CP;
        _info.m_score = _score;
    }

    public ObscuredInt PlayerRank
    {
        get
        {
            return m_playerRank;
        }
        set
        {
            m_playerRank = value;
        }
    }

    internal BaseFightData BaseFightData
    {
        get
        {
            return m_baseFightData;
        }
        set
        {
            m_baseFightData = value;
        }
    }

    /// <summary>
    /// Both bonuses start at zero until a caller sets them.
    /// </summary>
    private ObscuredFloat m_baseAttackBonus = 0;
    private ObscuredFloat m_baseDefenseBonus = 0;

    public ObscuredFloat BaseAttackBonus
    {
        get
        {
            return m_baseAttackBonus;
        }
        set
        {
            m_baseAttackBonus = value;
        }
    }

    public ObscuredFloat BaseDefenseBonus
    {
        get
        {
            return m_baseDefenseBonus;
        }
        set
        {
            m_baseDefenseBonus = value;
        }
    }

    /// <summary>
    /// These network records stay null until assigned, so readers must check for null before use.
    /// </summary>
    private pvp.UserInfo m_netPlayerUserInfo;

    public pvp.UserInfo NetPlayerUserInfo
    {
        get
        {
            return m_netPlayerUserInfo;
        }
        set
        {
            m_netPlayerUserInfo = value;
        }
    }

    private pvp.UserInfo m_pvpAttackInfo;

    public pvp.UserInfo PvpAttackInfo
    {
        get
        {
            return m_pvpAttackInfo;
        }
        set
        {
            m_pvpAttackInfo = value;
        }
    }

    private pvp.UserInfo m_pvpDefenderInfo;

    public pvp.UserInfo PvpDefenderInfo
    {
        get
        {
            return m_pvpDefenderInfo;
        }
        set
        {
            m_pvpDefenderInfo = value;
        }
    }

    private pvp.ClientInfo m_clientInfo;

    public pvp.ClientInfo ClientInfo
    {
        get
        {
            return m_clientInfo;
        }
        set
        {
            m_clientInfo = value;
        }
    }


    private static readonly object lockHelper = new object();
}

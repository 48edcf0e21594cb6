/*
 * Holds the PVE mode state in one lazily created shared instance. That state covers the current
 * chapter and difficulty selection, the best progress and claimed rewards per chapter and
 * difficulty, daily challenge counts, the player's battle data and weapon debris lookups. The
 * progress grid, the reward grid and the challenge counts are loaded from SaveManager on first
 * access. Their Set methods update both the cached array and the save. A battle starts with
 * InitializeData, which resets the static battle values before building the player's RobotData,
 * because that entry copies them. m_CurCheckpoint and m_CurDifficulty must be set before the
 * current-selection progress, reward, mode-id and challenge methods, which index by them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Ionic.Zip;

public class PveManager
{
    /// <summary>
    /// Chapters. max is a count used to size the per-chapter arrays, not a playable value.
    /// </summary>
    public enum Checkpoint
    {
        city,
        jungle,
        max
    }

    /// <summary>
    /// Difficulties. max likewise sizes arrays, so each chapter gets three difficulty slots.
    /// </summary>
    public enum Difficulty
    {
        simple,
        ordinary,
        difficult,
        max
    }

    public Checkpoint m_CurCheckpoint;

    public Difficulty m_CurDifficulty;

    /// <summary>
    /// Reward slots per chapter and difficulty. It is read only when CurProgressReward first builds
    /// its array, so a later change does not resize it.
    /// </summary>
    public ObscuredInt m_ProgressMax = 7;

    private ObscuredBool m_CreatProp = false;

    private ObscuredInt m_totalDieNum = 0;


    /// <summary>
    /// [章节] [难度]
    /// </summary>
    private ObscuredInt[,] m_CurProgress;
    /// <summary>
    /// Claimed-reward flags, indexed by chapter, difficulty and progress step. Like the progress
    /// grid, it stays null until its property first loads it from SaveManager.
    /// </summary>
    private ObscuredBool[, ,] m_CurProgressReward;
    private static PveManager m_instance = null;

    /// <summary>
    /// These static battle values outlive any one instance. StartBattleClear resets them, and
    /// AddInitialData copies the index and HP into the player's RobotData.
    /// </summary>
    private static ObscuredInt m_pveEnemyIndex;

    private static ObscuredFloat m_pvePlayerHp;

    private static ObscuredInt m_pveWaveIndex;

    // 当前波数

    /// <summary>
    /// 玩家当前在PVE中的数据
    /// </summary>
    public List<RobotData> PlayerTeam = new List<RobotData>();

    //PVE难度系数
    public ObscuredFloat PveCoe = 1;

    //PVE获得碎片数量字典
    private Dictionary<ObscuredInt, ObscuredInt> m_PVEDebrisDict;

    /// <summary>
    /// Creates the shared instance on first access. Every caller then works on the same selection,
    /// progress and team state.
    /// </summary>
    public static PveManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PveManager();
            }
            return m_instance;
        }
    }

    public static ObscuredInt PveEnemyIndex
    {
        get
        {
            return m_pveEnemyIndex;
        }
        set
        {
            m_pveEnemyIndex = value;
        }

    }

    public static ObscuredFloat PvePlayerHp
    {
        get
        {
            return m_pvePlayerHp;
        }
        set
        {
            m_pvePlayerHp = value;
        }

    }


    public static ObscuredInt PveWaveIndex
    {
        get
        {
            return m_pveWaveIndex;

        }
        set
        {
            m_pveWaveIndex = value;
        }
    }

    public ObscuredBool m_ModeCreatPropItem
    {
        get
        {
            return m_CreatProp;
        }
        set
        {
            m_CreatProp = value;
        }
    }

    /// <summary>
    /// 当前死亡的人数
    /// </summary>
    public ObscuredInt TotalDieNum
    {
        get
        {
            return m_totalDieNum;
        }
        set
        {
            m_totalDieNum = value;
        }
    }

    /// <summary>
    /// Filled lazily from SaveManager with one entry per chapter and difficulty, a 2 by 3 grid with
    /// the current enums. The setter replaces the cached grid without saving it.
    /// </summary>
    public ObscuredInt[,] CurProgress
    {
        get
        {
            if (m_CurProgress == null)
            {
                m_CurProgress = new ObscuredInt[(int)Checkpoint.max, (int)Difficulty.max];
                for (int i = 0; i < (int)Checkpoint.max; i++)
                {
                    for (int j = 0; j < (int)Difficulty.max; j++)
                    {
                        m_CurProgress[i, j] = SaveManager.Instance.GetPveProgress(i, j);
                    }
                }
            }
            return m_CurProgress;
        }
        set
        {
            m_CurProgress = value;
        }
    }

    /// <summary>
    /// 开始战斗时需要清理的数据
    /// 开始战斗时需要清理的
    /// </summary>
    public void InitializeData()
    {
        // Order matters here. The static HP and index must be reset before AddInitialData copies
        // them, and the list cleared so the player ends up as its only entry.
        StartBattleClear();
        PlayerTeam.Clear();
        AddInitialData();
    }

    /// <summary>
    /// 添加玩家最初的数据
    /// </summary>
    public void AddInitialData()
    {
        //生成自我的数据
        RobotData _role = new RobotData();
        // Reads the current statics. If this is called outside InitializeData, it can pick up HP
        // and index left from an earlier battle.
        _role.m_id = PveEnemyIndex;
        _role.m_name = SaveManager.Instance.GetPlayerNetName();
        _role.m_blood = PvePlayerHp;
        _role.m_defend = PlayerDataManager.GetInstance().m_playerData.hero_total_def;
        _role.m_kill = 0;
        _role.m_dead = 0;
        _role.m_grenadeCount = ItemManager.instance.getItemNumById(401);
        _role.m_rpgCount = ItemManager.instance.getItemNumById(402);
        _role.m_team = EnemyModel.E_TEAM.None;
        _role.m_score = 0;
        PlayerTeam.Add(_role);
    }

    /// <summary>
    /// 设置当前进度
    /// </summary>
    public void SetProgress(ObscuredInt _Prog)
    {
        // Progress only ever rises. With 4 stored, passing 3 changes nothing, while 5 updates both
        // the cached grid and the save.
        if (_Prog > CurProgress[(int)m_CurCheckpoint, (int)m_CurDifficulty])
        {
            CurProgress[(int)m_CurCheckpoint, (int)m_CurDifficulty] = _Prog;
            SaveManager.Instance.SavePveProgress((int)m_CurCheckpoint, (int)m_CurDifficulty, _Prog);
        }
    }

    /// <summary>
    /// 获取当前进度
    /// </summary>
    /// <returns></returns>
    public ObscuredInt GetProgress()
    {
        return CurProgress[(int)m_CurCheckpoint, (int)m_CurDifficulty];
    }

    /// <summary>
    /// 返回进度
    /// </summary>
    /// <param name="_Checkpoint">关卡</param>
    /// <param name="_Difficulty">难度</param>
    /// <returns></returns>
    public ObscuredInt GetProgress(Checkpoint _Checkpoint, Difficulty _Difficulty)
    {
        return CurProgress[(int)_Checkpoint, (int)_Difficulty];
    }

    /// <summary>
    /// ID为国际ID，用以发给服务器确认是否扣除挑战次数。
    /// </summary>
    /// <returns>model ID as "chapter difficulty"</returns>
    public string GetModeId()
    {
        // Joins the chapter, a literal 0 and the difficulty, each 1-based. Jungle on difficult
        // gives "203".
        return string.Format("{0}0{1}", (int)m_CurCheckpoint + 1, (int)m_CurDifficulty + 1);
    }

    /// <summary>
    /// 当前解锁的进度奖励
    /// </summary>
    public ObscuredBool[, ,] CurProgressReward
    {
        get
        {
            if (m_CurProgressReward == null)
            {
                // Sized by m_ProgressMax at first access. Each flag is read from SaveManager, so 2
                // chapters, 3 difficulties and 7 steps make 42 reads.
                m_CurProgressReward = new ObscuredBool[(int)Checkpoint.max, (int)Difficulty.max, (int)m_ProgressMax];
                for (int i = 0; i < (int)Checkpoint.max; i++)
                {
                    for (int j = 0; j < (int)Difficulty.max; j++)
                    {
                        for (int k = 0; k < (int)m_ProgressMax; k++)
                        {
                            m_CurProgressReward[i, j, k] = SaveManager.Instance.IsPveProgressReward(i, j, k);
                        }
                    }
                }
            }
            return m_CurProgressReward;
        }
        set
        {
            m_CurProgressReward = value;
        }
    }

    /// <summary>
    /// 设置两个选择界面领取进度奖励状态
    /// </summary>
    public void SetProgressReward(ObscuredInt _Prog)
    {
        // An index at or beyond m_ProgressMax throws IndexOutOfRangeException before anything is
        // saved.
        CurProgressReward[(int)m_CurCheckpoint, (int)m_CurDifficulty, (int)_Prog] = true;
        SaveManager.Instance.SavePveProgressReward((int)m_CurCheckpoint, (int)m_CurDifficulty, _Prog);
    }

    /// <summary>
    /// 检测进度奖励是否已领取
    /// </summary>
    public bool IsProgressReward(ObscuredInt _Prog)
    {
        return CurProgressReward[(int)m_CurCheckpoint, (int)m_CurDifficulty, (int)_Prog];
    }

    /// <summary>
    /// 开始战斗时需要清理的
    /// </summary>
    public void StartBattleClear()
    {
        // Starts the battle at the hero's full max HP and rewinds the enemy index, wave and death
        // count to zero.
        PvePlayerHp = (float)PlayerDataManager.GetInstance().m_playerData.GetHeroMaxHP();
        PveEnemyIndex = 0;
        PveWaveIndex = 0;
        TotalDieNum = 0;
    }

    /// <summary>
    /// 计算总死亡人数
    /// </summary>
    /// <param name="_addNum"></param>
    public void CountTotalDieNum(ObscuredInt _addNum)
    {
        // _addNum may be negative, and the total is clamped at zero. Each call that leaves it at 3
        // or more reports the level, sends END_PVE_BOARD with false and schedules
        // PVE_HIDE_COUNTDOWN 0.2 seconds later.
        TotalDieNum += _addNum;
        if (TotalDieNum < 0)
        {
            TotalDieNum = 0;
        }
        else if (TotalDieNum >= 3)
        {
            DataReportManager.instance.levelRecordPve(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 1);
            vp_GlobalEvent<ObscuredBool>.Send(EventName.END_PVE_BOARD, false);
            float _value = 0.2f;
            TimerUtil.Callback _callback = (() =>
            {
                vp_GlobalEvent.Send(EventName.PVE_HIDE_COUNTDOWN);
            });
            TimerUtil.In(_value, _callback);
        }
    }


    /// <summary>
    /// Returns the hero's max HP plus a truncated attack bonus from the equipped weapons. By
    /// default the bonus is the primary weapon's attack times 10. A second weapon with a higher
    /// level, or the same level and a higher star, replaces it with its own attack times 1.5. With
    /// max HP 1000 and primary attack 20 the result is 1200. A stronger second weapon with attack
    /// 40 gives 1060 instead.
    /// </summary>
    private ObscuredFloat GetPvePlayerHp()
    {
       
        GunData woneGun = GunDataManager.Instance.QueryGun((int)PlayerDataManager.GetInstance().P_weaponData[0].m_UniqueID);
        ObscuredInt weaponOneID = woneGun.WeaponID;
        // A stored gun level of 0 is compared as level 1.
        ObscuredInt WeaponOneLevel = WeaponDataManager.instance.GetParts(weaponOneID).m_gunLevel == 0 ? 1 : (int)WeaponDataManager.instance.GetParts(weaponOneID).m_gunLevel;
        ObscuredInt WeaponOneStar = woneGun.WeaponStar;
        string weaponOneIDstr = string.Format("{0}_{1}", weaponOneID, WeaponOneStar);
        ST_WEAPON dataOne = WeaponDataManager.instance.GetWeaponData(weaponOneIDstr);
        ObscuredFloat Attack = dataOne.Attack * 10f;

        // If the second slot's weapon id is 0 or less, that weapon is skipped and the primary
        // bonus stands.
        if (PlayerDataManager.GetInstance().P_weaponData[1].m_weaponID > 0)
        {
            GunData otherGun = GunDataManager.Instance.QueryGun((int)PlayerDataManager.GetInstance().P_weaponData[1].m_UniqueID);
            ObscuredInt otherGunId = otherGun.WeaponID;
            ObscuredInt otherGunLevel = WeaponDataManager.instance.GetParts(otherGunId).m_gunLevel == 0 ? 1 : (int)WeaponDataManager.instance.GetParts(otherGunId).m_gunLevel;
            ObscuredInt otherGunStar = otherGun.WeaponStar;
            string otherGunIDstr = string.Format("{0}_{1}", otherGunId, otherGunStar);
            if (otherGunLevel > WeaponOneLevel)
            {
                ST_WEAPON data = WeaponDataManager.instance.GetWeaponData(otherGunIDstr);
                Attack = data.Attack * 1.5f;
            }
            else if (otherGunLevel == WeaponOneLevel)
            {
                if (otherGunStar > WeaponOneStar)
                {
                    ST_WEAPON data = WeaponDataManager.instance.GetWeaponData(otherGunIDstr);
                    Attack = data.Attack * 1.5f;
                }
                else
                {
                    Attack = WeaponDataManager.instance.GetWeaponData(weaponOneIDstr).Attack * 10f;
                }
            }
        }
        return (float)(PlayerDataManager.GetInstance().m_playerData.GetHeroMaxHP() + (int)(float)Attack);
    }


    #region 数据操作
    /// <summary>
    /// 得到mode的碎片字典
    /// </summary>
    /// <value>The PVE debris dict.</value>

    public Dictionary<ObscuredInt, ObscuredInt> PVEDebrisDict
    {
        get
        {
            // The empty dictionary is assigned before PVEDebrisDictInit runs, because that method
            // adds through this property. Without it, the getter would re-enter itself and
            // recurse.
            if (m_PVEDebrisDict == null)
            {
                m_PVEDebrisDict = new Dictionary<ObscuredInt, ObscuredInt>();
                PVEDebrisDictInit();
            }
            return m_PVEDebrisDict;
        }
        set
        {
            m_PVEDebrisDict = value;
        }
    }

    /// <summary>
    /// mode的碎片字典的初始化
    /// </summary>
    void PVEDebrisDictInit()
    {
        // Keeps only weapon rows whose id has at most four characters and whose wpn_type is 1, 2
        // or 3. Each is keyed by "10" plus the id, so "1234" becomes 101234, and maps to its saved
        // debris count. A repeated id makes Dictionary.Add throw ArgumentException.
        for (int i = 0; i < wpnConfig.Instance().num(); i++)//得到枪械列表的关键字符
        {
            string itemID = wpnConfig.Instance().get(i, "wpn_ID");
            int wpn_type = wpnConfig.Instance().getInt(i, "wpn_type");
            if (itemID.Length > 4 || (wpn_type != 1 && wpn_type != 2 && wpn_type != 3)) continue;
            ObscuredInt weaponsId = int.Parse("10" + itemID);
            ObscuredInt num = SaveManager.Instance.GetPVEDebris(int.Parse("10" + itemID));//得到该枪械的具体数量
            PVEDebrisDict.Add(weaponsId, num);
        }
    }

    //添加碎片数目
    public bool AddDebris(ObscuredInt weaponid, ObscuredInt value)
    {
		// Only ids present in PVEDebrisDict are accepted. An unknown id is logged and false is
		// returned without granting anything.
		if (!PVEDebrisDict.ContainsKey(weaponid))
		{
			Debug.Log("The wrong gun ID :" + weaponid);
			return false;
		}
		// The grant goes through AddObjectManager as an item with the PVE compound source. The
		// counts in PVEDebrisDict are not changed here.
		GameDefine.ObjectInfo info = new GameDefine.ObjectInfo();
		info.objectType = GameDefine.EN_ObjectType.ObjectItem;
		info.objectId = weaponid;
		info.objectNum = value;
		AddObjectManager.Instance.AddObjectByObjectInfo(info, (int)DataReportManager.EN_ITEMSOURCE.ITEM_PVECOMPOUND);

        return true;
    }

    public void SaveDebris(ObscuredInt weaponid, ObscuredInt value)
    {
    }

    /// <summary>
    /// Reads the count from WeapoCompositionData, not from PVEDebrisDict.
    /// </summary>
    public ObscuredInt GetPVEDebris(ObscuredInt weaponid)
    {
        return WeapoCompositionData.Instance.GetDebris(weaponid); 
    }
    #endregion

    #region PVE武器碎片信息

    #endregion
    /// <summary>
    /// Created on first access and shared. Its fields stay empty until InitCurInfo fills them.
    /// </summary>
    public PevWeaponsDebrisInfo WpnDebrisInfo
    {
        get
        {
            if (m_WpnDebrisInfo == null)
            {
                m_WpnDebrisInfo = new PevWeaponsDebrisInfo();
            }
            return m_WpnDebrisInfo;
        }
        set
        {
            m_WpnDebrisInfo = value;
        }
    }

    private PevWeaponsDebrisInfo m_WpnDebrisInfo;

    /// <summary>
    /// 挑战副本次数上限
    /// </summary>
    private ObscuredInt[] m_NumberChallenges;

    /// <summary>
    /// 初始化挑战副本次数
    /// </summary>
    public void InitNumberChallenges()
    {
        // The saved issue time and the current time are both cut to their calendar dates. The
        // counts reset only when today's date is later than the saved one. A reset stores 3 for
        // each chapter and records now as the new issue time.
        ObscuredInt defNum = 3; //每天的次数
        DateTime temp = SaveManager.Instance.GetPVEIssueNumTime(); //首次加载的日历
        DateTime nowDateTime = System.DateTime.Now;
        if (Convert.ToDateTime(nowDateTime.ToString("yyyy/MM/dd")).CompareTo(Convert.ToDateTime(temp.ToString("yyyy/MM/dd"))) >= 1)
        {
            for (int i = 0; i < (int)Checkpoint.max; i++)
            {
                SaveManager.Instance.SavePVENum((Checkpoint)i, defNum);
            }
            SaveManager.Instance.SetPVEIssueNumTime(nowDateTime);
        }
    }

    /// <summary>
    /// 挑战副本次数
    /// </summary>
    public ObscuredInt[] NumberChallenges
    {
        get
        {
            if (m_NumberChallenges == null)
            {
                // The daily reset runs before the counts are read, so a new day's first access
                // loads the refreshed values. The array is then cached, and a later date change is
                // not seen until the array is replaced through the setter.
                InitNumberChallenges();
                m_NumberChallenges = new ObscuredInt[(int)Checkpoint.max];
                for (int i = 0; i < (int)Checkpoint.max; i++)
                {
                    m_NumberChallenges[i] = SaveManager.Instance.GetPVENum((Checkpoint)i);
                }
            }
            return m_NumberChallenges;
        }
        set
        {
            m_NumberChallenges = value;
        }
    }

    //得到当前关卡的次数
    public ObscuredInt GetCurNumberChallenges()
    {
        // In the editor or a debug build, the cached count for the current chapter is overwritten
        // with 10 on every call. The save is not touched here.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor
            || Debug.isDebugBuild)
            NumberChallenges[(int)m_CurCheckpoint] = 10;
        return NumberChallenges[(int)m_CurCheckpoint];
    }

    //更新当前关卡次数
    public ObscuredBool SetCurNumberChallenges()
    {
        // At zero the count is left as it is and false is returned. Otherwise it drops by one and
        // is saved, so 3 becomes 2.
        if (NumberChallenges[(int)m_CurCheckpoint] - 1 < 0)
        {
            return false;
        }
        NumberChallenges[(int)m_CurCheckpoint] = NumberChallenges[(int)m_CurCheckpoint] - 1;
        SaveManager.Instance.SavePVENum(m_CurCheckpoint, NumberChallenges[(int)m_CurCheckpoint]);

        return true;
    }

    /// <summary>
    /// PVE武器碎片信息
    /// </summary>
    public class PevWeaponsDebrisInfo
    {
        public ObscuredString m_itemId = string.Empty;

        public ObscuredString m_debrisId = string.Empty;

        public ObscuredString m_debrisName = string.Empty;

        public ObscuredInt m_debrisNeedNum = 0;

        public ObscuredInt m_CurDebrisNum = 0;

        public ObscuredString m_WeaponsIdS = string.Empty;

        public ObscuredInt m_WeaponsIdInt = 0;

        public ObscuredString m_WeaponsName = string.Empty;

        public ObscuredString m_WeaponsTypeName = string.Empty;
        public Sprite m_debrisSprite;

        public Sprite m_WeaponsSprite;

        /// <summary>
        /// Resolves the current mode's reward through the config tables. The mode row gives the
        /// debris item id and the needed count, the item row gives the name and icon, and the
        /// weapon row gives the names and sprite. A "-1" icon or sprite name falls back to a fixed
        /// sprite name and is logged.
        /// </summary>
        public void InitCurInfo()
        {
            m_itemId = PveManager.Instance.GetModeId();
            m_debrisId = pve_level_mode.Instance().getById(m_itemId, "reward");
            m_debrisName = items.Instance().getById(m_debrisId, "items_name");
            m_debrisNeedNum = pve_level_mode.Instance().getIntById(m_itemId, "num");
            string iconname = items.Instance().getById(m_debrisId, "items_pic");
            if (iconname == "-1")
            {
                iconname = "dragon";
                Debug.Log("NO" + (string)m_debrisId);
            }
            m_CurDebrisNum = PveManager.Instance.GetPVEDebris(int.Parse(m_debrisId));
            m_debrisSprite = IconManager.Instance.GetSpriteByImgName(iconname);
            // Drops the first two characters of the debris id, matching the "10" prefix added in
            // PVEDebrisDictInit, so "101234" gives weapon id "1234". An id shorter than two
            // characters makes Substring throw.
            m_WeaponsIdS = ((string)m_debrisId).Substring(2, ((string)m_debrisId).Length - 2);
            m_WeaponsIdInt = int.Parse(m_WeaponsIdS);
            m_WeaponsName = wpnConfig.Instance().getById(m_WeaponsIdS.ToString(), "wpn_name");
            m_WeaponsTypeName = wpnConfig.Instance().getById(m_WeaponsIdS.ToString(), "type_name");
            string wpn_config = wpnConfig.Instance().getById(m_WeaponsIdS.ToString(), "wpn_config");
            if (wpn_config == "-1")
            {
                wpn_config = "pic_AK47_gold";
                Debug.Log("NO" + (string)m_WeaponsIdS);
            }

            m_WeaponsSprite = IconManager.Instance.GetSpriteByImgName(wpn_config);
        }
    }
}

/*
 * Holds the current game mode and level position in one shared instance. It turns them into config
 * table names, scene names, level labels and end-of-level rewards. SetModeType is the entry point:
 * it stores the mode and at once derives m_nextScene, so every later Is* check and table lookup
 * follows that mode. Per-mode wave counters are read and written under whichever mode is current.
 * Adventure level labels split SaveManager's max level count into three equal difficulty thirds,
 * with five levels per page.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class GlobalLevelData
{
    /// <summary>
    /// Names chosen per mode by GetCurrentLevelData: the save key, the config table, the data
    /// table, and the prefix used in level labels.
    /// </summary>
    public struct LEVEL_DATA
    {
        public string LEVEL_TYPE;
        public string LEVEL_CONFIG_NAME;
        public string LEVEL_DATA_NAME;
        public string LEVEL_PRE_NAME;
    };

    /// <summary>
    /// Read only to build the fort config table name, which is "fort_level_1" while this stays 1.
    /// </summary>
    private int m_FortSceneNum = 1;
    /// <summary>
    /// First wave counted by GetEndlessCoin; waves before it earn no coin.
    /// </summary>
    public ObscuredInt START_LEVEL = 0;
    /// <summary>
    /// Holds the last id returned by GetLevelConfigId in any mode; ChijiLevelNum reads it back.
    /// </summary>
    public string chijiLevelId;
    public string m_curScene;
    /// <summary>
    /// One wave counter per mode, so switching modes keeps each counter separate.
    /// </summary>
    private Dictionary<EN_MODETYPE, ObscuredInt> m_ScrollLevelCount = new Dictionary<EN_MODETYPE, ObscuredInt>();
    private EN_MODETYPE m_curModeType;
    private static GlobalLevelData m_instance;
    /// <summary>
    /// Set to true only when PVP picks the second map in SetCurModeData; this class never sets it
    /// back to false.
    /// </summary>
    public bool m_Randombool = false;
    public bool m_isfinishLevel = false;
    private ObscuredInt m_levelNum = 0;
    public string m_nextScene;
    public bool m_isSimple = true;

    /// <summary>
    /// Starts at 1000 for each new instance.
    /// </summary>
    private ObscuredFloat m_pvpScore = 1000;

    public GlobalLevelData()
    {
    }

    public EN_MODETYPE CurModeType
    {
        get { return m_curModeType; }
    }

    public static GlobalLevelData Instance
    {
        get
        {
            // Created lazily on first access. Init is not run here, so the counters stay empty
            // until a caller runs Init.
            if (m_instance == null)
            {
                m_instance = new GlobalLevelData();
            }

            return m_instance;
        }
    }

    /// <summary>
    /// Run once only: Dictionary.Add throws on a key that is already present, so a second call
    /// raises an exception. Every mode gets a counter starting at zero.
    /// </summary>
    public void Init()
    {
        m_curScene = "TitleScene";

        m_ScrollLevelCount.Add(EN_MODETYPE.E_Adventure, 0);
        m_ScrollLevelCount.Add(EN_MODETYPE.E_Infinite, 0);
        m_ScrollLevelCount.Add(EN_MODETYPE.E_Golden1, 0);
        m_ScrollLevelCount.Add(EN_MODETYPE.E_Golden2, 0);
        m_ScrollLevelCount.Add(EN_MODETYPE.E_Golden3, 0);
        m_ScrollLevelCount.Add(EN_MODETYPE.E_Golden4, 0);
        m_ScrollLevelCount.Add(EN_MODETYPE.E_Golden5, 0);
        m_ScrollLevelCount.Add(EN_MODETYPE.E_PvpAsyn, 0);
        m_ScrollLevelCount.Add(EN_MODETYPE.E_Pve, 0);
        m_ScrollLevelCount.Add(EN_MODETYPE.E_Pung, 0);
        m_ScrollLevelCount.Add(EN_MODETYPE.E_Pvp, 0);
        m_ScrollLevelCount.Add(EN_MODETYPE.E_BossChallenge, 0);
    }

    public void SetScrollLevelCount(ObscuredInt value)
    {
        // The indexer writes under the current mode and adds the key if Init left it out, so
        // SetModeType must run first for the right counter to change.
        m_ScrollLevelCount[m_curModeType] = value;
    }

    public ObscuredInt GetScrollLevelCount()
    {
        ObscuredInt value = 0;
        // 有键值关系 才返回
        m_ScrollLevelCount.TryGetValue(m_curModeType, out value);
        return value;
    }

    public ObscuredInt levelNum
    {
        get { return m_levelNum; }
        set { m_levelNum = value; }
    }

    /// <summary>
    /// 章节数
    /// </summary>
    public ObscuredInt ChapterNum
    {
        get
        {
            int chapter;
            // Ceiling of levelNum / 5: level 10 gives chapter 2, level 11 gives 3, and level 0
            // gives 0.
            if (levelNum % 5 == 0)
                chapter = levelNum / 5;
            else
                chapter = levelNum / 5 + 1;

            return chapter;
        }
    }

    public ObscuredInt nextLevelNum
    {
        // Reads the "unlock_1_param" column of the level table from the current level's first row,
        // e.g. row "7_1" at level 7.
        get { return (ObscuredInt)level.Instance().getIntById(GetAdventrureLevelId(m_levelNum), "unlock_1_param"); }
    }

    public void setNextLevelScene(ObscuredInt id)
    {
        m_nextScene = "PlayScene_" + id;
    }

    //当前进度的关卡名称
    public string GetMaxLevelName()
    {
        // Builds a label like "关卡_12" from the highest saved level.
        int nmax = SaveManager.Instance.GetMaxLevel();
        string strLevel = "关卡_" + nmax;
        return strLevel;
    }
    public string GetCurrentSelectLevelName()
    {
        string strLevel = "";

        // Story labels append levelNum to the mode prefix, e.g. "闯关关卡_" with level 12 gives
        // "闯关关卡_12".
        if (IsStory())
        {
            LEVEL_DATA mData = Instance.GetCurrentLevelData();
            strLevel = mData.LEVEL_PRE_NAME + levelNum;
        }
        else if (IsBase())
        {
            strLevel = "PlayScene_fort";
        }
        else if (IsPve())
        {
            // PVE labels are difficulty, checkpoint and wave as integers, e.g. "2_3_1".
            strLevel = string.Format("{0}_{1}_{2}", (int) PveManager.Instance.m_CurDifficulty,
                (int) PveManager.Instance.m_CurCheckpoint, (int) PveManager.PveWaveIndex);
        }
        else if (IsPvp())
        {
            strLevel = "PlayScene_PVP";
        }
        else if (IsGolden())
        {
            // Golden labels are the mode's integer value written as a string.
            strLevel = ConstStringTable.GetNumIntern((int) CurModeType);
        }
        else if (IsPUBG())
        {
            strLevel = "Chiji";
        }
        else if (IsBossCLG())
        {
            // Uses the raw counter, unlike the fallback below, which adds one.
            strLevel = "BossCLG_" + GetScrollLevelCount();
        }
        else
        {
            // Reached by infinite mode and by any mode not matched above. The counter is
            // zero-based, so after four waves infinite mode shows "无尽模式_波次5".
            strLevel = Instance.GetCurrentLevelData().LEVEL_PRE_NAME + (GetScrollLevelCount() + 1);
        }
        return strLevel;
    }


    /// <summary>
    /// 根据当前模式类型获取 数据表名称
    /// </summary>
    /// <returns></returns>
    public LEVEL_DATA GetCurrentLevelData()
    {
        LEVEL_DATA mData = new LEVEL_DATA();
        string typeName = string.Empty;
        string typeConfigName = string.Empty;
        string typeDataName = string.Empty;
        string preName = string.Empty;
        // Each mode matches exactly one branch; adventure and any unmatched mode fall to the last
        // branch.
        if (IsInfinite())
        {
            typeName = "maxInfinite";
            preName = "无尽模式_波次";
            typeConfigName = "endless_level";
            typeDataName = "endless_level_all";
        }
        else if (IsGolden())
        {
            // Golden modes read their table names from the golden_mode row whose id is the mode's
            // integer value.
            string strNum = ((int) CurModeType).ToString();
            typeName = "maxGolden" + strNum;
            preName = "赏金模式_" + strNum + "_波次";
            typeConfigName = golden_mode.Instance().getById(strNum, "level");
            typeDataName = golden_mode.Instance().getById(strNum, "level_enemy");
        }
        else if (IsBase())
        {
            string strNum = ((int) CurModeType).ToString();
            typeName = "maxPvp1" + strNum;
            preName = "对战模式_" + strNum;
            // The config name follows m_FortSceneNum, while the data table name always ends in 1.
            typeConfigName = "fort_level_" + m_FortSceneNum;
            typeDataName = "fort_level_all_" + 1;
        }
        else if (IsPve())
        {
            typeName = "maxPve";
            preName = "合作模式";
            typeConfigName = "pve_level";
            // The PVE data table comes from the pve_level_mode row for PveManager's current mode
            // id.
            typeDataName = pve_level_mode.Instance().getById(PveManager.Instance.GetModeId(), "data");
        }
        else if (IsPUBG())
        {
            typeName = "maxPubg";
            preName = "大逃杀模式";
            typeConfigName = "chiji_level";
            typeDataName = "chiji_level_all";
        }
        else if (IsPvp())
        {
            typeName = "maxPvp";
            preName = "PVP模式";
            typeConfigName = "pvp_level";
            typeDataName = string.Empty;
        }
        else if (IsBossCLG())
        {
            typeName = "maxBossCLG";
            preName = "BCLG模式";
            typeConfigName = "boss_level";
            // A counter of 1 selects the second boss table; every other value, including 0,
            // selects the first.
            if (GetScrollLevelCount() == 1)
            {
                typeDataName = "boss_level_all_2";
            }
            else if (GetScrollLevelCount() == 0)
            {
                typeDataName = "boss_level_all_1";
            }
            else
            {
                typeDataName = "boss_level_all_1";
            }
        }
        else
        {
            typeName = "maxAdventure";
            preName = "闯关关卡_";
            typeConfigName = "level";
            typeDataName = "level_all";
        }


        mData.LEVEL_TYPE = typeName;
        mData.LEVEL_PRE_NAME = preName;
        mData.LEVEL_CONFIG_NAME = typeConfigName;
        mData.LEVEL_DATA_NAME = typeDataName;

        return mData;
    }

    public CSVReader GetLevelConfigData()
    {
        CSVReader csvReader = null;

        // Fort mode (E_PvpAsyn) takes its tables from BaseData instead of ConfigManager;
        // GetLevelDataData splits the same way.
        if (IsBase())
        {
            csvReader = BaseData.Instance.LevelConfigData;
        }
        else
        {
            csvReader = ConfigManager.GetCsvData(GetCurrentLevelData().LEVEL_CONFIG_NAME);
        }

        return csvReader;
    }

    public string GetLevelConfigId(int level_count)
    {
        string levelConfigID = null;

        if (IsStory())
        {
            // Story ids join level and wave, e.g. level 12 with count 1 gives "12_1".
            levelConfigID = Instance.levelNum + "_" + level_count;
        }
        else if (IsPvp())
        {
            levelConfigID = "1";
        }
        else if (IsPUBG())
        {
            int mSign = 1;
            int mCount = chiji_level.Instance().num();
            // Scans chiji_level ids 1..num for the row whose playscene matches the current PUBG
            // scene and takes its level_sign, or 1 if none matches. Sign 2 with count 3 gives
            // "2_3".
            for (int i = 1; i <= chiji_level.Instance().num(); i++)
            {
                if (PUBGManager.m_PUBGScenesArray[PUBGDataMag.Instance.PUBGSceneIndex].Equals(chiji_level.Instance().getById(i.ToString(), "playscene")))
                {
                    mSign = chiji_level.Instance().getIntById(i.ToString(), "level_sign");
                    break;
                }
            }
            levelConfigID = mSign + "_" + level_count;
        }
        else
        {
            // Other modes use the bare count, e.g. "4".
            levelConfigID = level_count + string.Empty;
        }
        // Stored for every mode, not only PUBG.
        chijiLevelId = levelConfigID;
        return levelConfigID;
    }

    public string ChijiLevelNum()
    {
        return chijiLevelId;
    }

    public static string GetAdventrureLevelId(int level)
    {
        // Level 7 gives "7_1", the first wave row of that adventure level.
        string value = level + "_" + 1;
        return value;
    }

    public CSVReader GetLevelDataData()
    {
        CSVReader csvReader = null;
        if (IsBase())
        {
            csvReader = BaseData.Instance.LevelData;
        }
        else
        {
            csvReader = ConfigManager.GetCsvData(GetCurrentLevelData().LEVEL_DATA_NAME);
        }

        return csvReader;
    }

    public string GetLevel(int level)
    {
        ObscuredInt page = GetLevelPage(level);
        ObscuredInt levelNum;
        string str;
        // Example with m_maxLevelCount 300, so thirds of 100: level 150 is mode 1, levelNum
        // becomes 50, the page is 10, and 50 % 5 = 0 becomes 5, giving "困难10-5". GetLevelMode can
        // run twice here, and each run saves the mode.
        if (GetLevelMode(level) == 0)
        {
            str = "简单";
            levelNum = level;
        }
        else if (GetLevelMode(level) == 1)
        {
            str = "困难";
            levelNum = (level - SaveManager.Instance.m_maxLevelCount/3);
        }
        else
        {
            str = "炼狱";
            levelNum = (level - SaveManager.Instance.m_maxLevelCount/3*2);
        }

        ObscuredInt levelInPage = (levelNum%5);
        if (levelInPage == 0)
            levelInPage = 5;

        return str + page + "-" + levelInPage;
    }

    public int GetLevelMode(int _level)
    {
        int mLevelMode = 0;
        // Splits the levels into thirds by integer division. With 300, levels up to 100 give 0,
        // 101..200 give 1, and the rest give 2. Level 0 or below also gives 0.
        if (_level <= SaveManager.Instance.m_maxLevelCount/3)
        {
            mLevelMode = 0;
        }
        else if (_level > SaveManager.Instance.m_maxLevelCount/3 &&
                 _level <= SaveManager.Instance.m_maxLevelCount/3*2)
        {
            mLevelMode = 1;
        }
        else if (_level > SaveManager.Instance.m_maxLevelCount/3*2)
        {
            mLevelMode = 2;
        }
        // Every call saves the computed mode through SaveManager, so formatting a label also
        // updates the saved mode.
        SaveManager.Instance.SaveLevelMode(mLevelMode);
        return mLevelMode;
    }

    public int GetLevelPage(int level)
    {
        // Position inside the level's third, with a multiple of the third size mapped to the last
        // position instead of 0. With thirds of 100, level 200 gives 100 and page 20. Level 0
        // stays 0, and (0 - 1) / 5 truncates to 0, giving page 1.
        int modelevel = level%(SaveManager.Instance.m_maxLevelCount/3);
        if (modelevel == 0 && level > 0)
            modelevel = SaveManager.Instance.m_maxLevelCount/3;
        int mLevelPage = (modelevel - 1)/5 + 1;
        return mLevelPage;
    }

    public int GetLevelPageEx(int levelNum)
    {
        int page;
        // Same ceiling as ChapterNum but for any number passed in: 5 gives 1, 6 gives 2.
        if (levelNum % 5 == 0)
            page = levelNum / 5;
        else
            page = levelNum / 5 + 1;

        return page;
    }

    public void SetModeType(EN_MODETYPE modeType)
    {
        // Stored before SetCurModeData, because that method reads the mode through every Is*
        // check.
        m_curModeType = modeType;
        SetCurModeData();
    }

    public ObscuredFloat PvpScore
    {
        get { return m_pvpScore; }
        set { m_pvpScore = value; }
    }

    /// <summary>
    /// 根据modeType设置其他游戏数据
    /// </summary>
    private void SetCurModeData()
    {
        // Story mode reports progress, takes the scene from the level table row levelNum_1, and
        // resets the adventure counter. That reset works because SetScrollLevelCount writes under
        // the mode just stored.
        if (IsStory())
        {
            //这个是玩家进度标识
            DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(),
                6, 0);
            levelNum = m_levelNum;
            m_nextScene = "PlayScene_" + level.Instance().getById(Instance.GetLevelConfigId(1), "playscene");
            //重置计数器
            Instance.SetScrollLevelCount(0);
        }
        else if (IsInfinite())
        {
            m_nextScene = "PlayScene_Base";
        }
        else if (IsGolden())
        {
            m_nextScene = golden_mode.Instance().getById(((int) m_curModeType).ToString(), "scence");
        }
        else if (IsBase())
        {
            // The fort scene comes from BaseData's Fortmode table at row index Fortnum - 1.
            m_nextScene = BaseData.Instance.Fortmode.get(BaseData.Instance.Fortnum - 1, "scence");
            int nPlayCount = SaveManager.Instance.GetPlayCounts("maxPvp1");
        }
        else if (IsPve())
        {
            m_nextScene = pve_level_mode.Instance().getById(PveManager.Instance.GetModeId(), "playscene");
        }
        else if (IsPUBG())
        {
            m_nextScene = PUBGManager.m_PUBGScenesArray[PUBGDataMag.Instance.PUBGSceneIndex];
            // Also recorded in PUBGDataMag as its current scene.
            PUBGDataMag.Instance.m_PUBGCurrentScene = m_nextScene;
        }
        else if (IsPvp())
        {
            //随机2个场景
            int Rand = UnityEngine.Random.Range(0, 100);
            m_nextScene = string.Format("{0}{1}", "PlayScene_", Rand < 50 ? "pvp2" : "pvp");
            if (m_nextScene == "PlayScene_pvp2")
            {
                m_Randombool = true;
            }
        }
        else if (IsBossCLG())
        {
            m_nextScene = "PlayScene_worldboss";
        }
    }

    public int GetEndLessScore()
    {
        // The endless score is scaled by the VIP score bonus and truncated, e.g. 1000 with a 0.1
        // bonus gives 1100.
        int score = (int) (EndlessCalculation.Instance.TotalScore*(1f + VipManage.GetInstance().GetScoreAdd()));
        return score;
    }

    public float GetEndlessCoin()
    {
        ObscuredInt startCount = START_LEVEL;
        float coin = 0;
        // Sums reward_coin for waves START_LEVEL to count - 1, using row id wave + 1 capped at
        // EnemyBornManager's config id. With START_LEVEL 0, count 3 and cap 2, it reads rows 1, 2,
        // 2. Nothing is added when the count does not exceed the start.
        if ((int) startCount < (int) GetScrollLevelCount())
        {
            for (int i = startCount; i < GetScrollLevelCount(); i++)
            {
                int levelTemp = UnityEngine.Mathf.Min(i + 1, int.Parse(EnemyBornManager.Instance.GetLevelConfigId()));
                coin += endless_level.Instance().getFloatById(levelTemp.ToString(), "reward_coin");
            }
        }

        return coin;
    }

    public void InfiniteLevelEnd()
    {
        // Gold and diamonds get their VIP multipliers before being truncated to int.
        float goldNum = GetEndlessCoin()*(1f + VipManage.GetInstance().GetGoldAdd());
        int diamondNum = (int) (DropItemDataManger.Instance.GetDropItemNumByType(DropItemDataManger.EN_DropItemType.e_diamond) * (1f + VipManage.GetInstance().GetDiamondAdd()));
        GameDefine.ObjectInfo cObject;

        cObject = new GameDefine.ObjectInfo();
        cObject.objectType = GameDefine.EN_ObjectType.ObjectGold;
        cObject.objectNum = (int) goldNum;
        AddObjectManager.Instance.AddObjectByObjectInfo(cObject, (int) EN_AddObjectType.E_FinishLevel);

        cObject.objectType = GameDefine.EN_ObjectType.ObjectDiamond;
        cObject.objectNum = diamondNum;
        AddObjectManager.Instance.AddObjectByObjectInfo(cObject, (int) EN_AddObjectType.E_FinishLevel);

        // Then each dropped item is granted with its collected count, all under the finish-level
        // reason.
        Dictionary<int, DropItem> items = DropItemDataManger.Instance.GetItems();
        foreach (int itemKey in items.Keys)
        {
            DropItem item = items[itemKey];
            cObject = new GameDefine.ObjectInfo();
            cObject.objectType = GameDefine.EN_ObjectType.ObjectItem;
            cObject.objectNum = item.itemCount;
            cObject.objectId = itemKey;
            AddObjectManager.Instance.AddObjectByObjectInfo(cObject, (int) EN_AddObjectType.E_FinishLevel);
        }
    }

    public void GoldenLevelEnd()
    {
        // Uses up one run of the current golden mode.
        SaveManager.Instance.SaveGoldenTimes(Instance.CurModeType, -1);

        GameDefine.ObjectInfo cObject = new GameDefine.ObjectInfo();
        // Rewards follow GoldenStatic's mode, not CurModeType. Golden1 turns soldier-kill drops
        // into gold and Golden2 turns tank-kill drops into diamonds; the other modes grant nothing
        // here.
        switch (GoldenStatic.m_curModeType)
        {
            case EN_MODETYPE.E_Golden1:
                // 金币赏金（杀兵兑换）	获得相应金币
                cObject.objectType = GameDefine.EN_ObjectType.ObjectGold;
                cObject.objectNum = DropItemDataManger.Instance.GetDropRealItemNumByType((int) DropItemType.KillSoldiersTarget);
                AddObjectManager.Instance.AddObjectByObjectInfo(cObject, (int) EN_AddObjectType.E_FinishLevel);

                break;
            case EN_MODETYPE.E_Golden2:
                // 钻石之城（杀坦克兑换）
                cObject.objectType = GameDefine.EN_ObjectType.ObjectDiamond;
                cObject.objectNum = DropItemDataManger.Instance.GetDropRealItemNumByType((int) DropItemType.KillTankTarget);
                AddObjectManager.Instance.AddObjectByObjectInfo(cObject, (int) EN_AddObjectType.E_FinishLevel);

                break;
            case EN_MODETYPE.E_Golden3:

                break;
            case EN_MODETYPE.E_Golden4:

                break;
            default:

                break;
        }
        //游戏结束加的分统一处理
        PopGiftManager.Internals.SetTotalScore(
            PopGiftManager.ModeToRank(GoldenStatic.m_curModeType),
            cObject.objectNum);

        // 游戏结束添加一个卡包
        cObject.objectType = GameDefine.EN_ObjectType.ObjectItem;
        // Must stay after the score call, which reads the reward's objectNum before it is replaced
        // here.
        cObject.objectId = 7001;
        cObject.objectNum = 1;
        AddObjectManager.Instance.AddObjectByObjectInfo(cObject, (int) EN_AddObjectType.E_FinishLevel);
    }

    public void PvpAsynEnd()
    {
        // Gold equals the soldier-kill drop count and is granted under the kill-enemy reason, not
        // finish-level.
        int goldCount = DropItemDataManger.Instance.GetDropRealItemNumByType((int) DropItemType.KillSoldiersTarget);
        GameDefine.ObjectInfo cObject;
        cObject = new GameDefine.ObjectInfo();
        cObject.objectType = GameDefine.EN_ObjectType.ObjectGold;
        cObject.objectNum = goldCount;
        AddObjectManager.Instance.AddObjectByObjectInfo(cObject, (int) EN_AddObjectType.E_KillEnemy);
    }

    public int GetLoadIdx()
    {
        int idx = 1;
        // && binds tighter than ||, so Golden3 gives index 2 in every case. Story levels pick 2 or
        // 3 from level_mode_loading, and everything else gets 1. GetEnemyCsv uses this index to
        // choose PREFEB_ENEMY{n}_CONFIG.
        bool isDestroy = IsStory() && level.Instance().getIntById(Instance.GetLevelConfigId(1), "level_mode_loading") == 2 || Instance.CurModeType == EN_MODETYPE.E_Golden3;
        bool isShip = IsStory() && level.Instance().getIntById(Instance.GetLevelConfigId(1), "level_mode_loading") == 3;
        if (isDestroy)
        {
            idx = 2;
        }
        else if (isShip)
        {
            idx = 3;
        }

        return idx;
    }

    public CSVReader GetEnemyCsv()
    {
        CSVReader reader;
        if (IsStory())
        {
            // Each adventure level's list is cached in ConfigManager.CsvCache, so it is built only
            // once.
            string cacheKey = "E_Adventure_enemyPrefeb_" + GetAdvenLevelNum();
            if (ConfigManager.CsvCache.TryGetValue(cacheKey, out reader))
            {
                return reader;
            }

            string prefabPrefix = "enemy";
            string prefabFolder = "actor/enemy/";

            reader = new CSVReader("PREFEB_ENEMY_CONFIG");
            reader.FileName = cacheKey;

            int rowCount = level_all.Instance().num();
            int adventureLevel = (int) GetAdvenLevelNum();
            // Rows are read in order, and the loop stops at the first row whose fileo is past the
            // current level, so rows must be sorted by ascending fileo.
            for (int row = 0; row < rowCount; row++)
            {
                int levelFile = level_all.Instance().getInt(row, "fileo");
                if (levelFile == adventureLevel)
                {
                    string enemyId = level_all.Instance().get(row, "enemy_ID");
                    int modelId = enemy.Instance().getIntById(enemyId, "enemy_model");
                    string prefabName = prefabPrefix + modelId;

                    // Each model is listed once with count "1", keyed by prefab name, however many
                    // rows use it.
                    if (!reader.Datadic.ContainsKey(prefabName))
                    {
                        Dictionary<string, string> entry = new Dictionary<string, string>();
                        entry.Add("name", prefabName);
                        entry.Add("path", prefabFolder);
                        entry.Add("count", "1");
                        reader.Datadic.Add(prefabName, entry);
                        reader.DataList.Add(entry);
                    }

                    enemyId = level_all.Instance().get(row, "pm_ID");
                    // pm_ID is an optional second enemy; "-1", an empty value, or a model of -1
                    // adds nothing.
                    if (enemyId != "-1" && !string.IsNullOrEmpty(enemyId))
                    {
                        modelId = enemy.Instance().getIntById(enemyId, "enemy_model");
                        prefabName = prefabPrefix + modelId;

                        if ((modelId != -1) && !reader.Datadic.ContainsKey(prefabName))
                        {
                            Dictionary<string, string> entry = new Dictionary<string, string>();
                            entry.Add("name", prefabName);
                            entry.Add("path", prefabFolder);
                            entry.Add("count", "1");
                            reader.Datadic.Add(prefabName, entry);
                            reader.DataList.Add(entry);
                        }
                    }
                }
                else if (levelFile > Instance.levelNum)
                {
                    break;
                }
            }

            ConfigManager.CsvCache.Add(cacheKey, reader);
        }
        else if (IsPvp())
        {
            string cacheKey = "E_robotPrefab";

            if (ConfigManager.CsvCache.TryGetValue(cacheKey, out reader))
            {
                return reader;
            }

            string prefabPrefix = "robot";
            string prefabFolder = "actor/robot/";
            reader = new CSVReader("PREFEB_ENEMY_CONFIG");
            reader.FileName = cacheKey;

            // PVP always lists the fixed robot1..robot3 prefabs.
            for (int i = 1; i <= 3; i++)
            {
                string prefabName = prefabPrefix + i;
                Dictionary<string, string> entry = new Dictionary<string, string>();
                entry.Add("name", prefabName);
                entry.Add("path", prefabFolder);
                entry.Add("count", "1");
                reader.Datadic.Add(prefabName, entry);
                reader.DataList.Add(entry);
            }

            ConfigManager.CsvCache.Add(cacheKey, reader);
        }
        else
        {
            reader = ConfigManager.GetCsvData("PREFEB_ENEMY" + GetLoadIdx() + "_CONFIG");
        }

        return reader;
    }

    public ObscuredInt GetAdvenLevelNum()
    {
        ObscuredInt levelNum = Instance.levelNum;
        int star = SaveManager.Instance.loadLevelStatusForLevel(levelNum);
        // Level 1 with star status 1 is reported as level 0, and GetEnemyCsv uses that value for
        // its cache key and row match.
        if (levelNum == 1 && star == 1)
        {
            levelNum = 0;
        }

        return levelNum;
    }

    public ObscuredBool IsStory()
    {
        return CurModeType == EN_MODETYPE.E_Adventure;
    }

    public ObscuredBool IsPUBG()
    {
        return CurModeType == EN_MODETYPE.E_Pung;
    }

    public ObscuredBool IsInfinite()
    {
        return CurModeType == EN_MODETYPE.E_Infinite;
    }
    public ObscuredBool IsGolden()
    {
        // Golden1 to Golden5; IsBalloon below matches only Golden5.
        return CurModeType == EN_MODETYPE.E_Golden1 ||
            CurModeType == EN_MODETYPE.E_Golden2 ||
            CurModeType == EN_MODETYPE.E_Golden3 ||
            CurModeType == EN_MODETYPE.E_Golden4 ||
            CurModeType == EN_MODETYPE.E_Golden5;
    }

    public ObscuredBool IsRobotMode()
    {
        return CurModeType == EN_MODETYPE.E_Pve ||
            CurModeType == EN_MODETYPE.E_Pvp;
    }

    public ObscuredBool IsPvp()
    {
        return CurModeType == EN_MODETYPE.E_Pvp;
    }

    public ObscuredBool IsBossCLG()
    {
        return CurModeType == EN_MODETYPE.E_BossChallenge;
    }

    public ObscuredBool IsPve()
    {
        return CurModeType == EN_MODETYPE.E_Pve;
    }

    public ObscuredBool IsBase()
    {
        return CurModeType == EN_MODETYPE.E_PvpAsyn;
    }

    public ObscuredBool IsBalloon()
    {
        return CurModeType == EN_MODETYPE.E_Golden5;
    }

    public ObscuredBool IsNoWave()
    {
        // Golden5 also counts as golden and as no-next-wave.
        return CurModeType == EN_MODETYPE.E_Pvp ||
            CurModeType == EN_MODETYPE.E_Golden5;
    }

    public ObscuredBool IsNoNextWave()
    {
        return CurModeType == EN_MODETYPE.E_Golden2 ||
            CurModeType == EN_MODETYPE.E_Golden3 ||
            CurModeType == EN_MODETYPE.E_Golden4 ||
            CurModeType == EN_MODETYPE.E_Golden5;
    }
}

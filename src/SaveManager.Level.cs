using System;
using System.Collections.Generic;

//关卡、模式、每日数据、任务
public partial class SaveManager
{
    //冒险模式在ModeGroup里的ID
    private const int ADVENTURE = 1;
    //无尽模式、PVP基地模式的ID（金币模式的ID是 golden_mode 表的 ID）
    private const int INFINITE = 2;
    private const int PVP_BASE = 201;
    //金币模式每天的免费次数
    private const int GOLDEN_FREE_TIMES = 1;

    //简单、困难、地狱各40关
    public int m_maxLevelCount = 120;

    private Dictionary<int, ModeData> m_modeGroup;

    #region 模式和关卡

    public Dictionary<int, ModeData> ModeGroup
    {
        get
        {
            if (m_modeGroup == null)
            {
                LoadModeData();
            }
            return m_modeGroup;
        }
    }

    public void LoadModeData()
    {
        m_modeGroup = new Dictionary<int, ModeData>();
        m_modeGroup[ADVENTURE] = LoadMode(ADVENTURE);
        m_modeGroup[INFINITE] = LoadMode(INFINITE);
        for (int i = 0; i < golden_mode.Instance().num(); i++)
        {
            int id = golden_mode.Instance().getInt(i, "ID");
            m_modeGroup[id] = LoadMode(id);
        }
        m_modeGroup[PVP_BASE] = LoadMode(PVP_BASE);
    }

    public void SaveModeData()
    {
        foreach (ModeData mode in ModeGroup.Values)
        {
            SetString("Mode" + mode.ID, mode.ArrayToString());
            SetInts("ModeBox" + mode.ID, mode.LevelBoxes);
            SetInt("ModeLock" + mode.ID, mode.LockState);
        }
    }

    //旧存档关卡数不同时补齐
    public void ModeDataCompatible()
    {
        foreach (ModeData mode in ModeGroup.Values)
        {
            if (mode.LevelStates.Length != m_maxLevelCount)
            {
                Array.Resize(ref mode.LevelStates, m_maxLevelCount);
                Array.Resize(ref mode.LevelStars, m_maxLevelCount);
                Array.Resize(ref mode.LevelBoxes, m_maxLevelCount);
                mode.LevelCount = m_maxLevelCount;
            }
        }
        SaveModeData();
    }

    private ModeData LoadMode(int id)
    {
        ModeData mode = new ModeData();
        mode.ID = id;
        mode.LevelCount = m_maxLevelCount;
        mode.LevelStates = new int[m_maxLevelCount];
        mode.LevelStars = new int[m_maxLevelCount];
        mode.LevelBoxes = new int[m_maxLevelCount];
        mode.LevelStates[0] = 1;
        string file = GetString("Mode" + id);
        if (!string.IsNullOrEmpty(file))
        {
            mode.StringToArray(file);
        }
        int[] boxes = GetInts("ModeBox" + id);
        Array.Copy(boxes, mode.LevelBoxes, Math.Min(boxes.Length, m_maxLevelCount));
        mode.LockState = GetInt("ModeLock" + id);
        return mode;
    }

    private ModeData Adventure
    {
        get { return ModeGroup[ADVENTURE]; }
    }

    //关卡状态 0:未解锁 1:已解锁 2:已通关
    public int[] loadLevelStatus()
    {
        return (int[])Adventure.LevelStates.Clone();
    }

    public int loadLevelStatusForLevel(int level)
    {
        if (level < 1 || level > Adventure.LevelStates.Length)
        {
            return 0;
        }
        return Adventure.LevelStates[level - 1];
    }

    public void saveLevelStatus(int level, int status)
    {
        Adventure.LevelStates[level - 1] = status;
        SaveModeData();
    }

    public int[] loadLevelStar()
    {
        return (int[])Adventure.LevelStars.Clone();
    }

    public void saveLevelStar(int level, int star)
    {
        Adventure.LevelStars[level - 1] = star;
        if (star > 0)
        {
            Adventure.LevelStates[level - 1] = 2;
        }
        SaveModeData();
    }

    public int[] loadLevelBox()
    {
        return (int[])Adventure.LevelBoxes.Clone();
    }

    public void saveLevelBox(int level, int box)
    {
        Adventure.LevelBoxes[level - 1] = box;
        SaveModeData();
    }

    public int GetAllStarCount()
    {
        return Adventure.GetTotalStar();
    }

    //已通关的最高关卡
    public int GetMaxLevel()
    {
        return MaxLevel(2, 0, m_maxLevelCount);
    }

    //已解锁的最高关卡的下标(从0开始)
    public int getLineLevelMaxLevel()
    {
        return Math.Max(1, MaxLevel(1, 0, m_maxLevelCount)) - 1;
    }

    public int getGeneralMaxLevel()
    {
        return Math.Max(1, MaxLevel(1, 0, m_maxLevelCount / 3));
    }

    public int getGeneralMaxPassLevel()
    {
        return MaxLevel(2, 0, m_maxLevelCount / 3);
    }

    //困难模式里已通关的关数
    public int getDifficultMaxPassLevel()
    {
        int level = MaxLevel(2, m_maxLevelCount / 3, m_maxLevelCount / 3 * 2);
        return level == 0 ? 0 : level - m_maxLevelCount / 3;
    }

    //[from, to)区间内状态不低于status的最高关卡(从1开始), 没有时为0
    private int MaxLevel(int status, int from, int to)
    {
        for (int i = to - 1; i >= from; i--)
        {
            if (Adventure.LevelStates[i] >= status)
            {
                return i + 1;
            }
        }
        return 0;
    }

    //关卡剧情还没有播放过(关卡未通关)
    public bool NoPlayScene(int level)
    {
        return loadLevelStatusForLevel(level) != 2;
    }

    public int GetLevelMode()
    {
        return GetInt("LevelMode");
    }

    public void SaveLevelMode(int mode)
    {
        SetInt("LevelMode", mode);
    }

    public int GetChapterDimandFlag(int chapter)
    {
        return GetInt("ChapterDimandFlag" + chapter);
    }

    public void SetChapterDimandFlag(int chapter, int flag)
    {
        SetInt("ChapterDimandFlag" + chapter, flag);
    }

    //老版本升级上来的玩家使用老配置
    public bool UseOldVersionCfg(string oldVersion)
    {
        return !string.IsNullOrEmpty(oldVersion) && oldVersion != FunctionSwitch.VERSION;
    }

    #endregion

    #region 无尽模式

    public int GetMaxScrollLevel(string type)
    {
        return GetInt(type + "MaxWave");
    }

    //只保留最高波数
    public void SaveMaxScrollLevel(string type, int wave)
    {
        if (wave > GetMaxScrollLevel(type))
        {
            SetInt(type + "MaxWave", wave);
        }
    }

    public int GetMaxScrollLevelScore(string type)
    {
        return GetInt(type + "MaxScore");
    }

    //保存本局无尽分数中的最高分
    public void SaveMaxScrollLevelScore(string type, bool commit = false)
    {
        int score = GlobalLevelData.Instance.GetEndLessScore();
        if (score > GetMaxScrollLevelScore(type))
        {
            SetMaxScrollLevelScore(type, score);
        }
    }

    public void SetMaxScrollLevelScore(string type, int score)
    {
        SetInt(type + "MaxScore", score);
    }

    //跳关: 从最高波数所在的五波开始
    public int GetJumpInfinite(int maxWave)
    {
        return Math.Max(1, maxWave - maxWave % 5);
    }

    public int GetCurTwaveNum(string type)
    {
        return GetInt(type + "CurWave");
    }

    public void SetCurTwaveNum(string type, int wave)
    {
        SetInt(type + "CurWave", wave);
    }

    public int GetStarTwaveNum(string type)
    {
        return GetInt(type + "StartWave");
    }

    public void SetStarTwaveNum(string type, int wave)
    {
        SetInt(type + "StartWave", wave);
    }

    public int GetFightTimee(string type)
    {
        return GetInt(type + "FightTime");
    }

    public void SetFightTime(string type, int time)
    {
        SetInt(type + "FightTime", time);
    }

    public int GetPlayCounts(string type)
    {
        return GetInt(type + "PlayCounts");
    }

    public void SavePlayCounts(string type)
    {
        AddInt(type + "PlayCounts", 1);
    }

    #endregion

    #region 每日数据

    //换天时清空每日数据
    public void checkTodayDayOfYear()
    {
        int today = DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear;
        if (GetInt("DayOfYear") == today)
        {
            return;
        }
        SetInt("DayOfYear", today);
        foreach (GameDefine.DailyDataType type in Enum.GetValues(typeof(GameDefine.DailyDataType)))
        {
            SetInt("Daily" + (int)type, 0);
        }
        SetInt("TodayVictoryNum", 0);
    }

    public int loadDailyDataByType(GameDefine.DailyDataType type)
    {
        return GetInt("Daily" + (int)type);
    }

    public void addDailyDataByType(GameDefine.DailyDataType type, int num)
    {
        AddInt("Daily" + (int)type, num);
        //装备升级只计入每日数据, 总次数也在这里累计
        if (type == GameDefine.DailyDataType.e_equipUp)
        {
            AddInt("EquipUpNum", num);
        }
    }

    public int loadWeaponUpNum()
    {
        return GetInt("WeaponUpNum");
    }

    //武器升级总次数(每日次数由调用者另外计入)
    public void addWeaponUpNum(int num)
    {
        AddInt("WeaponUpNum", num);
    }

    public int loadEquipUpNum()
    {
        return GetInt("EquipUpNum");
    }

    public bool getMissionAwardDataById(int missionId)
    {
        return GetBool("MissionAward" + missionId);
    }

    public void saveMissionAwardDataById(int missionId, bool got)
    {
        SetBool("MissionAward" + missionId, got);
    }

    public void saveMissionIsStartById(int missionId, bool start)
    {
        SetBool("MissionStart" + missionId, start);
    }

    #endregion

    #region 金币模式

    private static readonly EN_MODETYPE[] m_goldenModes =
    {
        EN_MODETYPE.E_Golden1, EN_MODETYPE.E_Golden2, EN_MODETYPE.E_Golden3, EN_MODETYPE.E_Golden4, EN_MODETYPE.E_Golden5
    };

    //第一次进入时给每个金币模式免费次数
    public void InitGoldenTimes()
    {
        if (!GetBool("GoldenInit"))
        {
            SetBool("GoldenInit", true);
            ResetGoldenTimes();
        }
    }

    public void ResetGoldenTimes()
    {
        foreach (EN_MODETYPE type in m_goldenModes)
        {
            SetInt("GoldenTimes" + (int)type, GOLDEN_FREE_TIMES);
            SetInt("GoldenBuyCount" + (int)type, 0);
        }
    }

    public int LoadGoldenTimes(EN_MODETYPE type)
    {
        return GetInt("GoldenTimes" + (int)type);
    }

    public void SaveGoldenTimes(EN_MODETYPE type, int num)
    {
        AddInt("GoldenTimes" + (int)type, num);
    }

    public int LoadGoldenTimesBuyCount(EN_MODETYPE type)
    {
        return GetInt("GoldenBuyCount" + (int)type);
    }

    public void SaveGoldenTimesBuyCount(EN_MODETYPE type, int count)
    {
        SetInt("GoldenBuyCount" + (int)type, count);
    }

    public DateTime LoadGoldenTimesEnterTime(EN_MODETYPE type)
    {
        return GetDate("GoldenEnterTime" + (int)type);
    }

    public void SaveGoldenTimesEnterTime(EN_MODETYPE type, string time)
    {
        SetString("GoldenEnterTime" + (int)type, time);
    }

    #endregion

    #region PVE和吃鸡

    public int GetPVENum(PveManager.Checkpoint checkpoint)
    {
        return GetInt("PVENum" + (int)checkpoint);
    }

    public void SavePVENum(PveManager.Checkpoint checkpoint, int num)
    {
        SetInt("PVENum" + (int)checkpoint, num);
    }

    public DateTime GetPVEIssueNumTime()
    {
        return GetDate("PVEIssueNumTime");
    }

    public void SetPVEIssueNumTime(DateTime time)
    {
        SetDate("PVEIssueNumTime", time);
    }

    public int GetPveProgress(int checkpoint, int difficulty)
    {
        return GetInt("PveProgress" + checkpoint + "_" + difficulty);
    }

    public void SavePveProgress(int checkpoint, int difficulty, int progress)
    {
        SetInt("PveProgress" + checkpoint + "_" + difficulty, progress);
    }

    public bool IsPveProgressReward(int checkpoint, int difficulty, int progress)
    {
        return GetBool("PveReward" + checkpoint + "_" + difficulty + "_" + progress);
    }

    public void SavePveProgressReward(int checkpoint, int difficulty, int progress)
    {
        SetBool("PveReward" + checkpoint + "_" + difficulty + "_" + progress, true);
    }

    public int GetPUBGAliveEnemy()
    {
        return GetInt("PUBGAliveEnemy");
    }

    public void SetPUBGAliveEnemy(int num)
    {
        SetInt("PUBGAliveEnemy", num);
    }

    public void ReducePUBGAliveEnemy()
    {
        AddInt("PUBGAliveEnemy", -1);
    }

    public int GetPUBGCountTimeSceneUi()
    {
        return GetInt("PUBGCountTime");
    }

    public void SetPUBGCountTimeSceneUi(int seconds)
    {
        SetInt("PUBGCountTime", seconds);
    }

    public int GetPUBGScore()
    {
        return GetInt("PUBGScore");
    }

    public void SetPUBGScore(int score)
    {
        SetInt("PUBGScore", score);
    }

    public DateTime GetPUNGBattleCountTime()
    {
        return GetDate("PUNGBattleCountTime");
    }

    public void SavePUNGBattleCountTime(string time)
    {
        SetString("PUNGBattleCountTime", time);
    }

    //是否还要记下开放时间（记下后存1）
    public bool GetPUNGBattleCountTimeBool()
    {
        return !GetBool("PUNGBattleCountTimeBool");
    }

    public void SavePUNGBattleCountTimeBool(int value)
    {
        SetInt("PUNGBattleCountTimeBool", value);
    }

    //Boss挑战胜率
    public void AddBCLG(bool success)
    {
        AddInt("BCLGTotal", 1);
        if (success)
        {
            AddInt("BCLGWin", 1);
        }
    }

    public float GetBCLGWinRate()
    {
        int total = GetInt("BCLGTotal");
        return total == 0 ? 0f : (float)GetInt("BCLGWin") / total;
    }

    public bool GetBoxHp()
    {
        return GetBool("BoxHp");
    }

    public void SetBoxHp(bool hp)
    {
        SetBool("BoxHp", hp);
    }

    #endregion
}

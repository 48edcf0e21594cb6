/*
 * Holds static per-level combat counters that gameplay code adds to and MissionInfo reads when
 * checking missions. Kill and headshot adds also update the saved player totals, daily data and
 * UDActMgr statistics. ResetData zeroes everything for a new run. SaveLevelData and LoadLevelData
 * store a subset of the counters per level in PlayerPrefs as one comma-separated string.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameStatistics
{
    private static bool m_killAllEnemy = false;
    private static int m_killEnemyCount = 0;
    private static int m_maxCommboCount = 0;
    private static int m_hitHeadCount = 0;
    private static int m_grenadeHitHeadCount = 0;
    private static int m_snipeHitHeadCount = 0;
    private static int m_addHPHitHeadCount = 0;
    private static int m_rpgHitHeadCount = 0;
    //机枪手
    private static int m_MACHI_HitHeadCount = 0;

	private static int m_crateCount = 0;
	private static int m_hpPercent = 0;

	private static int m_costTime = 0;
	private static int m_grenadeCount = 0;
	private static int m_hpItemCount = 0;
	private static int m_rpgCount = 0;
	public static int PlayerRebornCount;

    /// <summary>
    /// Indexed by weapon type minus 1, so valid types are 1 to 3.
    /// </summary>
    private static bool[] m_only_weapon = new bool[3];

	public static void addKillEnemyCount(int enemyCount)
	{
        // The guide check runs against the count from before this kill is added.
        if (m_killEnemyCount > 10)
        {
            vp_GlobalEvent<int>.Send("GUIDE_START", 15);
        }

		m_killEnemyCount += enemyCount;


        PlayerDataManager.GetInstance().P_gameData.m_KillNum = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)((int)PlayerDataManager.GetInstance().P_gameData.m_KillNum + enemyCount);
        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_killNum, enemyCount);
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.KillEnemy, enemyCount);
        PlayerData mPlayerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        // Clears the only-weapon flag of every weapon type except the one currently held: holding
        // type 2 clears the flags for types 1 and 3.
        for (int i = 1; i <= 3; i++)
        {
            if ((int)mPlayerData.WeaponData.wpn_type != i)
            {
                setOnlyUseWeapon(i, false);
            }
        }
	}

	public static int GetKillEnemyCount()
	{
		return m_killEnemyCount;
	}

    public static void setOnlyUseWeapon(int type, bool isOnly) {
        m_only_weapon[type - 1] = isOnly;
    }

    public static bool[] getIsOnlyWeapon() {
        return m_only_weapon;
    }

	public static void SetKillAllEnemy()
	{
		m_killAllEnemy = true;
	}

	public static bool GetKillAllEnemy()
	{
		return m_killAllEnemy;
	}

	public static void setMaxCommboCount( int commboCount)
	{
        // Only a new best is stored and saved, so the value is the highest combo of the run.
        if (commboCount > m_maxCommboCount)
        {
            m_maxCommboCount = commboCount;
            SaveManager.saveCommboNum(m_maxCommboCount);
        }
	}

    public static int GettMaxCommboCount()
	{
		return m_maxCommboCount;
	}

	public static void addCrateCount(int crateCount)
	{
		m_crateCount += crateCount;
	}

	public static int GetCrateCount()
	{
		return m_crateCount;
	}

	public static void addHitHeadCount(int hitEnemyCount , int enemyType)
	{
		// Every headshot adds to the total, and an enemy type of 2 to 6 also adds to one specific
		// counter.
		m_hitHeadCount += hitEnemyCount;

		// The enemy types here differ from the mission types read in GetHitHeadCount: enemy type 4
		// fills the counter that mission type 5 reads, type 3 fills the one for mission 6, type 2
		// for mission 13, type 6 for mission 14, and type 5 for mission 16.
		if (enemyType == 2)
		{
			m_addHPHitHeadCount += hitEnemyCount;
		}
        else if (enemyType == 3)
		{
			m_snipeHitHeadCount += hitEnemyCount;
		}
        else if (enemyType == 4)
		{
			m_grenadeHitHeadCount += hitEnemyCount;
		}
		else if (enemyType == 6)
		{
			m_rpgHitHeadCount += hitEnemyCount;
		}
        //机枪手
        else if (enemyType == 5)
        {
            m_MACHI_HitHeadCount += hitEnemyCount;
        }
        PlayerDataManager.GetInstance().P_gameData.m_HeadShootNum = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)((int)PlayerDataManager.GetInstance().P_gameData.m_HeadShootNum + hitEnemyCount);
        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_headShoot, hitEnemyCount);
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.HeadShoot, hitEnemyCount);
	}

	public static int GetHitHeadCount()
	{
		// The no-argument overload returns the overall headshot total (mission type 3).
		return GetHitHeadCount(3);
	}

	public static int GetHitHeadCount(int missionType)
	{
		if (missionType == 3)
		{
			return m_hitHeadCount;
		}
		else if (missionType == 5)
		{
			return m_grenadeHitHeadCount;
		}
		else if (missionType == 6)
		{
			return m_snipeHitHeadCount;
		}
		else if (missionType == 13)
		{
			return m_addHPHitHeadCount;
        }
        else if (missionType == 14)
        {
            return m_rpgHitHeadCount;
        }
        else if (missionType == 16)
        {
            return m_MACHI_HitHeadCount;
        }

		// Mission types with no headshot counter return 0.
		return 0;
	}

	public static void setHpPercent(int hpPercent)
	{
		m_hpPercent = hpPercent;
	}

	public static int GetHpPercent()
	{
		return m_hpPercent;
	}

	public static void setCostTime(int time)
	{
		m_costTime = time;
	}

	public static int GetCostTime()
	{
		return m_costTime;
	}

	public static void addGreanadeCount(int grenadeCount)
	{
		m_grenadeCount += grenadeCount;
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.Grenade, grenadeCount);
	}

	public	static int GetGreanadeCount()
	{
		return m_grenadeCount;
	}

	public static void addHpItemCount(int hpItemCount)
	{
		m_hpItemCount += hpItemCount;
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.CureBag, hpItemCount);
	}

	public static int GetHpItemCount()
	{
		return m_hpItemCount;
	}

	public static void addRPGCount(int rpgCount)
	{
		m_rpgCount += rpgCount;
	}

	public static int GetRPGCount()
	{
		return m_rpgCount;
	}

	public static void ResetData()
	{
		m_killAllEnemy = false;
		m_killEnemyCount = 0;
		m_maxCommboCount = 0;
		m_hitHeadCount = 0;
		m_grenadeHitHeadCount = 0;
		m_snipeHitHeadCount = 0;
		m_addHPHitHeadCount = 0;
		m_rpgHitHeadCount = 0;
		m_MACHI_HitHeadCount = 0;
		m_crateCount = 0;
		m_hpPercent = 0;
		m_costTime = 0;
		m_grenadeCount = 0;
		m_hpItemCount = 0;
		m_rpgCount = 0;
        PlayerRebornCount = 0;
		m_catDogScore = 0;
	}

    public static bool LoadLevelData(int _levelNum) {
        string gameStatisticString;
        // Each level has its own key, for example "GameStatistics3" for level 3.
        gameStatisticString = PlayerPrefs.GetString("GameStatistics" + _levelNum);
        if (!string.IsNullOrEmpty(gameStatisticString)) {
            List<int> gameStatisticIntList = new List<int>();
            // Each run of digits becomes the next int, in the order SaveLevelData wrote them. The
            // per-type headshot counters for medics, RPG and machine gunners and the cat-dog score
            // are not in the string, so they keep their current values.
            foreach (System.Text.RegularExpressions.Match gameStatisticInt in System.Text.RegularExpressions.Regex.Matches(gameStatisticString, @"\d+")) {
                gameStatisticIntList.Add(int.Parse(gameStatisticInt.Value));
            }

            // Indexes 0 to 12 assume all 13 values are present in the stored string.
            m_killAllEnemy = gameStatisticIntList[0] == 1 ? true : false;
            m_killEnemyCount = gameStatisticIntList[1];
            m_maxCommboCount = gameStatisticIntList[2];
            m_hitHeadCount = gameStatisticIntList[3];
            m_grenadeHitHeadCount = gameStatisticIntList[4];
            m_snipeHitHeadCount = gameStatisticIntList[5];
            m_crateCount = gameStatisticIntList[6];
            m_hpPercent = gameStatisticIntList[7];
            m_costTime = gameStatisticIntList[8];
            m_grenadeCount = gameStatisticIntList[9];
            m_hpItemCount = gameStatisticIntList[10];
            m_rpgCount = gameStatisticIntList[11];
            PlayerRebornCount = gameStatisticIntList[12];
            return true;
        } else {
            return false;
        }
    }

    public static void SaveLevelData(int _levelNum) {
        int killAllEnemy = m_killAllEnemy ? 1 : 0;
        // Booleans are stored as 1 or 0, and the field order here must match the indexes read in
        // LoadLevelData.
        PlayerPrefs.SetString("GameStatistics" + _levelNum, killAllEnemy + "," + m_killEnemyCount + "," + m_maxCommboCount + ","
            + m_hitHeadCount + "," + m_grenadeHitHeadCount + "," + m_snipeHitHeadCount + "," + m_crateCount + "," + m_hpPercent + ","
            + m_costTime + "," + m_grenadeCount + "," + m_hpItemCount + "," + m_rpgCount + "," + PlayerRebornCount);
    }

	/// <summary>
	/// Separate score counter that ResetData clears but SaveLevelData does not store.
	/// </summary>
	private static int m_catDogScore = 0;

	public static void addCatDogScore(int _score)
	{
		m_catDogScore += _score;
	}

	public static int GetCatDogScore()
	{
		return m_catDogScore;
	}
}

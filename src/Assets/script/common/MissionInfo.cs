/*
 * Turns a level's mission slots into display text and checks whether they were met. GetMissionInfo
 * reads the mission type and parameter from the level table under keys built from the slot number.
 * GetMissionText maps them to a sentence. isFinishMission compares the same type and value against
 * the counters kept in GameStatistics and against the player's current weapon.
 */
using UnityEngine;

public class MissionInfo
{

	public static string GetMissionInfo(int levelNum, int missionCount)
	{
        // Slot 2 reads columns "obj_2_type" and "obj_2_param" from the row of the adventure level
        // id for levelNum.
        int missionType = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "obj_" + missionCount + "_type");
        int missionValue = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "obj_" + missionCount + "_param");
        return GetMissionText(missionType, missionValue);
	}

    /// <summary>
    /// awardType 1 reads the coin reward and 2 the experience reward; any other value returns 0.
    /// </summary>
    public static float GetMissonAward(int levelNum, int awardType) {
        if (awardType == 1)
        {
            return level.Instance().getFloatById(GlobalLevelData.GetAdventrureLevelId(levelNum), "reward_coin");
        }
        else if (awardType == 2) {
            return level.Instance().getFloatById(GlobalLevelData.GetAdventrureLevelId(levelNum), "reward_exp");
        }
        return 0;
    }



	/// <summary>
	/// Returns an empty string for types with no branch (such as 15) and for type 9 when the value
	/// is not 1, 2 or 3; missionValue is concatenated as a float.
	/// </summary>
	private static string GetMissionText(int missionType, float missionValue)
	{
		if (missionType == 1)
		{
			return "消灭所有敌人";
		}
		else if (missionType == 2)
		{
			return "连杀" + missionValue + "个敌人";
		}
		else if (missionType == 3)
		{
			return "爆头" + missionValue + "个敌人";
		}
		else if (missionType == 4)
		{
			return "打爆" + missionValue + "个油桶";
		}
		else if (missionType == 5)
		{
			return "爆头" + missionValue + "个手雷兵";
		}
		else if (missionType == 6)
		{
			return "爆头" + missionValue + "个狙击兵";
		}
		else if (missionType == 7)
		{
			return "血量" + missionValue + "%以上通关";
		}
		else if (missionType == 8)
		{
			return  "在" + missionValue + "秒内通关";
		}
        else if (missionType == 9)
        {
			// For type 9 the value selects a weapon type, and it matches the wpn_type numbers
			// checked in isFinishMission.
			if (missionValue == 1)
			{
				return "仅使用突击步抢";
			}
			else if (missionValue == 2)
			{
				return "仅使用狙击抢";
			}
            else if (missionValue == 3)
            {
                return "仅使用机关抢";
            }
        }
        else if (missionType == 10)
        {
            return "使用手雷" + missionValue + "次";
        }
        else if (missionType == 11)
        {
            return "使用治疗" + missionValue + "次";
        }
        else if (missionType == 12)
        {
            return "使用火箭筒" + missionValue + "次";
        }
        else if (missionType == 13)
        {
            return "爆头" + missionValue + "个医疗兵";
        }
        else if (missionType == 14)
        {
            return "爆头" + missionValue + "个火箭兵";
        }
        //机枪手
        else if (missionType == 16)
        {
            return "爆头" + missionValue + "个机枪兵";
        }
        return string.Empty;
	}

    public static bool isFinishMission(int missionType, float missionValue) {
        // Player data is fetched through a global event on each call, but only the type 9 branch
        // uses it.
        PlayerData mPlayerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        if (missionType == 1) {
            return GameStatistics.GetKillAllEnemy();
        } else if (missionType == 2) {
            if (GameStatistics.GettMaxCommboCount() >= missionValue) {
                return true;
            }
        } else if (missionType == 3 || missionType == 5 || missionType == 6
            || missionType == 13 || missionType == 14
            || missionType == 16) {
            // The mission type is passed straight through, because GameStatistics.GetHitHeadCount
            // uses the same numbers (3, 5, 6, 13, 14, 16) to choose its counter.
            if (GameStatistics.GetHitHeadCount(missionType) >= missionValue) {
                return true;
            }
        } else if (missionType == 4) {
            if (GameStatistics.GetCrateCount() >= missionValue) {
                return true;
            }
        } else if (missionType == 7) {
            if (GameStatistics.GetHpPercent() >= missionValue) {
                return true;
            }
        } else if (missionType == 8) {
            // A cost time of 0 counts as not finished, so a level with no recorded time cannot
            // meet a time limit.
            if (GameStatistics.GetCostTime() != 0 && GameStatistics.GetCostTime() <= missionValue) {
                return true;
            }
        } else if (missionType == 10) {
            if (GameStatistics.GetGreanadeCount() >= missionValue) {
                return true;
            }
        } else if (missionType == 11) {
            if (GameStatistics.GetHpItemCount() >= missionValue) {
                return true;
            }
        } else if (missionType == 12) {
            if (GameStatistics.GetRPGCount() >= missionValue) {
                return true;
            }
        } else if (missionType == 9) {
            // The player must be holding the required weapon type now, and that type's only-weapon
            // flag (index value - 1, for example value 2 gives index 1) must still be true.
            if ((int)mPlayerData.WeaponData.wpn_type == missionValue) {
                return GameStatistics.getIsOnlyWeapon()[(int)missionValue - 1];
            }
        }
        return false;
    }

}

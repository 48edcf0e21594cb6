/*
 * Builds a single shared list of mission records from the mission table and reports each mission's
 * live progress count from save data and other managers. InitMissionList fills the list only while
 * it is null: it walks every table row, drops rows whose active column is "1" when
 * GameDefine.CheckActiveByTurn rejects the current time, and converts each kept row through
 * GetMissionCsvDataById. Every new record starts with state e_null and progress 0.
 * GetMissionConditionNumById supplies the current count for a condition id, and CompareTo orders
 * records by state.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class MissionDataManager 
{
	public struct STR_MissionContent : System.IComparable<STR_MissionContent>
	{
		public EN_MissionType missionType;//日常or主线or成就
		
		public int id;
		
		public int type;
		
		public string name;
		
		public string describe;
		
		public STR_Condition condition;
		
		public List<GameDefine.ObjectInfo> objList;

		public EN_missionState state;
				

		/// <summary>
		/// Orders by the numeric state value, so e_completeUnGet (1) sorts before e_unComplete (2),
		/// which sorts before e_alreadyGet (3). A daily mission with main type 1 is treated as -1
		/// and sorts ahead of all of these. Equal states give 1, so this method never returns 0.
		/// Example: this is e_alreadyGet (3) and other is daily type 1 (-1); 3 &gt;= -1, so the
		/// result is 1 and this sorts after other.
		/// </summary>
		public int CompareTo(STR_MissionContent other)
		{

			int _result = 0;
			
			int thisState = (int)state;

			int otherState = (int)other.state;

            if (other.missionType == EN_MissionType.e_daily && other.type == 1) otherState = -1;

            if (missionType == EN_MissionType.e_daily && type == 1) thisState = -1;
			
			if (thisState >= otherState)
			{
				_result = 1;				
			}
			else
			{
				_result = -1;
			}

			return _result;
		}

	}


	//任务类型
	public enum EN_MissionType
	{
		e_null = 0,				
		e_daily = 1,			//日常
		e_mainLine = 2,			//主线
		/// <summary>
		/// e_max follows e_mainLine and so equals 3. The members after it use explicit values,
		/// starting at 4.
		/// </summary>
		e_max,					//只做判断

        e_attMonthDay = 4,      //月卡每日领取
        e_attMonthAll = 5,      //月卡直接达成

		e_continueSignIn =6 ,	//连续签到
		e_activeSignIn = 7,		//春节活动签到

	}


	//完成条件
	public enum EN_conditionType
	{
		e_null = 0,

		/// <summary>
		/// Implicit values: e_notCanAdd is 1 and e_canAdd is 2. These match the integers in the
		/// mission_complete_type column.
		/// </summary>
		e_notCanAdd,			//此值累加无效（次数类）

		e_canAdd,				//此值累加有效（数值类）

		e_max,					//只做判断
	}


	public struct STR_Condition
	{
		public EN_missionConditionId conditionId;

		public EN_conditionType conditionType;

		public int conditionMaxNum;

		public int conditionCurrentNum;
	}

    /// <summary>
    /// The mission_complete column is cast straight to this enum, so table numbers must match these
    /// values. The main ids run 1 to 8 with e_mainMax = 9. The daily ids start after 100, so
    /// e_buyVip = 101 up to e_dailyLogin = 112, and e_dailyMax = 113.
    /// </summary>
    public enum EN_missionConditionId 
	{
		e_mainNull = 0,
		
		e_weaponNum,			//解锁武器
		
		e_weaponUp,				//强化武器总数量
		
		e_equieUp,				//强化护具总数量

		e_roleLevel,			//角色等级

		e_fightSuccess,			//成功次数

		e_headShoot,			//完成爆头次数

        e_generalMaxLevel,      //普通最大关卡

        e_difficultMaxLevel,    //困难最大关卡

        e_mainMax,

		e_dailyNull = 100,

		e_buyVip,				//购买VIP

		e_dailyFightLevel,		//参与关卡布林

		e_dailyUseBuff,			//使用增益

		e_dailyHeadShoot,		//爆头

		e_dailyKill,			//杀人

		e_dailyWeaponUp,		//强化武器

		e_dailyEquipUp,			//强化护具

		e_dailyUseItem,			//道具使用

		e_dailyAddEnergy1,

		e_dailyAddEnergy2,

		e_dailyAddEnergy3,

		e_dailyLogin,

		e_dailyMax,
	}

	//任务进行状态
	public enum EN_missionState
	{
		e_null = 0,

		e_completeUnGet,		//完成任务但奖励未领取

		e_unComplete,			//未完成

		e_alreadyGet,			//完成并拿走了奖励

		e_max
	}


	/// <summary>
	/// Stays null until InitMissionList runs. Entries are in table row order and only include the
	/// rows that were kept.
	/// </summary>
	public List<STR_MissionContent> m_missionList;





	/// <summary>
	/// Created eagerly when the class is first used, so Instance never returns null.
	/// </summary>
	private static MissionDataManager m_instance = new MissionDataManager();

	public static MissionDataManager Instance
	{
		get
		{
			return m_instance;
		}
	}

	public void InitMissionList()
	{
		if (this.m_missionList == null)
		{
			this.m_missionList = new List<STR_MissionContent>();

			// Row index i is zero-based, but the record is looked up by the id string i+1. The
			// table ids must therefore run 1..num in row order.
			for (int i = 0; i < mission.Instance().num(); i++)
            {
				string isActive = mission.Instance().get(i, "active");
                bool istr = true;
				// Any other active value, including an empty string, keeps the row without a time
				// check.
				if(isActive == "1")
				{
					if(!GameDefine.CheckActiveByTurn(System.DateTime.Now))
					{
						istr = false;
					}
				}
				if(istr)
				{
					STR_MissionContent _tmpContent = GetMissionCsvDataById(i+1);
					m_missionList.Add(_tmpContent);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Every column is read by the string form of csvId. State and progress are left at their
	/// starting values for callers to fill in.
	/// </summary>
	private STR_MissionContent GetMissionCsvDataById(int csvId)
	{
		STR_MissionContent _returnMissionContent = new STR_MissionContent();

		_returnMissionContent.missionType = (EN_MissionType)mission.Instance().getIntById(csvId.ToString(), "mission_type");

		_returnMissionContent.id = mission.Instance().getIntById(csvId.ToString(), "mission_ID");

		_returnMissionContent.type = mission.Instance().getIntById(csvId.ToString(), "mission_main_type");

		_returnMissionContent.name = mission.Instance().getById(csvId.ToString(), "mission_name");

		_returnMissionContent.describe = mission.Instance().getById(csvId.ToString(), "mission_describe");

		// condition is a struct. The field writes below change it in place only because
		// _returnMissionContent is a local variable, not a property.
		_returnMissionContent.condition = new STR_Condition();

		_returnMissionContent.state = EN_missionState.e_null;

		_returnMissionContent.condition.conditionId = (EN_missionConditionId)mission.Instance().getIntById(csvId.ToString(), "mission_complete");

		_returnMissionContent.condition.conditionType = (EN_conditionType)mission.Instance().getIntById(csvId.ToString(), "mission_complete_type");

		_returnMissionContent.condition.conditionMaxNum = mission.Instance().getIntById(csvId.ToString(), "mission_complete_number");

		_returnMissionContent.condition.conditionCurrentNum = 0;

		_returnMissionContent.objList = new List<GameDefine.ObjectInfo>();

		// Always adds exactly three reward slots, from the columns suffixed 1 to 3. A row with
		// fewer rewards still produces three entries.
		for (int i = 0; i < 3; i++)
		{
            GameDefine.ObjectInfo _obj = new GameDefine.ObjectInfo();

			_obj.objectType = (GameDefine.EN_ObjectType)mission.Instance().getIntById(csvId.ToString(), "mission_reward_type" + (i + 1).ToString());

			_obj.objectId = mission.Instance().getIntById(csvId.ToString(), "mission_reward_ID" + (i + 1).ToString());

			_obj.objectNum = (ObscuredInt)mission.Instance().getIntById(csvId.ToString(), "mission_reward_number" + (i + 1).ToString());

			_returnMissionContent.objList.Add(_obj);
		}

		return _returnMissionContent;
	}

	
	/// <summary>
	/// Ids without a case, such as e_mainNull, e_dailyNull or the max markers, return 0.
	/// </summary>
	public int GetMissionConditionNumById(EN_missionConditionId conditionId)
	{
        int result = 0;

        switch (conditionId)
        {
		case EN_missionConditionId.e_buyVip:
			// Maps the VIP flag to a count: 1 if present, else 0.
			result = SaveManager.loadVIPPresent() == false ? 0 : 1;
			break;

		case EN_missionConditionId.e_weaponNum:
			result = WeaponDataManager.instance.getWeaponHaveNum();
			break;

		case EN_missionConditionId.e_weaponUp:

			result = SaveManager.Instance.loadWeaponUpNum();

			break;

        case EN_missionConditionId.e_equieUp:

                result = SaveManager.Instance.loadEquipUpNum();

                break;

        case EN_missionConditionId.e_roleLevel:
                result = (int)PlayerDataManager.GetInstance().P_playerData.m_level;
                break;

		case EN_missionConditionId.e_fightSuccess:
			result = SaveManager.loadSuccessNum();
			break;

		case EN_missionConditionId.e_headShoot:

                result = (int)PlayerDataManager.GetInstance().P_gameData.m_HeadShootNum;

                break;
			
		case EN_missionConditionId.e_dailyFightLevel:
			result = SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_fightLevel);
			break;
		
		case EN_missionConditionId.e_dailyUseBuff:
			result = SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_useBuff);
			break;
			
		case EN_missionConditionId.e_dailyHeadShoot:
			result = SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_headShoot);
			break;
			
		case EN_missionConditionId.e_dailyKill:
			result = SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_killNum);
			break;
			
		case EN_missionConditionId.e_dailyWeaponUp:
			result = SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_weaponUp);
			break;
			
		case EN_missionConditionId.e_dailyEquipUp:
			result = SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_equipUp);
			break;
			
		case EN_missionConditionId.e_dailyUseItem:
			result = SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_useItem);
			break;

		case EN_missionConditionId.e_dailyLogin:
			result = SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_login);
			break;

		case EN_missionConditionId.e_dailyAddEnergy1:
			result = EnergyMgr.Instance.GetTimeOver(EN_TASKENERGY.Morning);
			break;

		case EN_missionConditionId.e_dailyAddEnergy2:
			result = EnergyMgr.Instance.GetTimeOver(EN_TASKENERGY.Noon);

			break;

		case EN_missionConditionId.e_dailyAddEnergy3:
			result = EnergyMgr.Instance.GetTimeOver(EN_TASKENERGY.Afternoon);
			break;

		case EN_missionConditionId.e_generalMaxLevel:
			// Integer division by 5. A max passed level of 12 gives 2, 14 gives 2, and 15 gives 3.
			result = SaveManager.Instance.getGeneralMaxPassLevel() / 5;
			break;

		case EN_missionConditionId.e_difficultMaxLevel:
			result = SaveManager.Instance.getDifficultMaxPassLevel() / 5;
			break;

        }
		return result;
	}
}

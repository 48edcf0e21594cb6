/*
 * Answers month-card questions for the shop through one shared instance, Internals. Purchase
 * counts and reward-claim times go to SaveManager for each card kind and are read back from it.
 * Reward contents are read from the month_card, goods and wpnConfig tables. The first-purchase
 * reward depends on isHaveGun, so IsHaveGunFirstAward has to run before GetFirstAward. The channel
 * is read from FunctionSwitch and cached for GetHaveChannel.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameDefine;
using CodeStage.AntiCheat.ObscuredTypes;


public class MonthCardMag : PopGiftManager
{
	/// <summary>
	/// Each card type's integer value is turned into a string and used as the row id in month_card.
	/// For example, EN_SUPREMACYCMCC reads row "2".
	/// </summary>
	public enum EN_MonthCardType
	{
		EN_NULL = 0,
		EN_COMMONCMCC = 1,
		EN_SUPREMACYCMCC = 2,
		EN_CUCC = 3,
		EN_CTCC = 4,
	};
	
	private static MonthCardMag internals;

	/// <summary>
	/// Value type, so copies put into lists or returned to callers are independent of the fields
	/// here.
	/// </summary>
	public struct MonthCard
	{
		public GameDefine.ObjectInfo monthObjectInfo;
		public ObscuredString monthObjectName;
	}

	/// <summary>
	/// These values are numbered differently from EN_MonthCardType: Channel.CUCC is 2, but EN_CUCC
	/// is 3. Neither can be cast into the other.
	/// </summary>
	public enum Channel{CMCC,CTCC,CUCC};
	
	private List<MonthCardMag.MonthCard> m_FSMonthCardObjectList;
	private MonthCardMag.MonthCard m_monthFirstSEveryCardStruct;
	private MonthCardMag.MonthCard m_monthFirstCCardStruct;
	private Channel m_curChannel;
	
	/// <summary>
	/// Created lazily on first read. The setter can replace or clear the shared instance; after
	/// clearing, the next read makes a fresh one.
	/// </summary>
	public static MonthCardMag Internals
	{
		get 
		{
			if(internals == null)
			{
				internals = new MonthCardMag();
			}
			return internals;
		}
		
		set
		{
			internals = value;
		}
	}

	/// <summary>
	/// Set only by IsHaveGunFirstAward. It keeps its last value until that method runs again.
	/// </summary>
	public bool isHaveGun = false;
	public void SetCommonCmcc(ObscuredInt i)
	{
		SaveManager.Instance.SaveCommonCmcc (i);
	}
	
	public int GetCommonCmcc()
	{
		// ObscuredInt converts implicitly to int on return.
		ObscuredInt _curCommonCmcc = SaveManager.Instance.GetCommonCmcc ();
		return _curCommonCmcc;
	}

	public void SetSupremacyCmcc(ObscuredInt i)
	{
		SaveManager.Instance.SaveSupremacyCmcc (i);
	}
	
	public int GetSupremacyCmcc()
	{
		ObscuredInt _curSupremacyCmcc = SaveManager.Instance.GetSupremacyCmcc ();
		return _curSupremacyCmcc;
	}

	public void SetCtcc(ObscuredInt i)
	{
		SaveManager.Instance.SaveCtcc (i);
	}
	
	public int GetCtcc()
	{
		ObscuredInt _curCtcc = SaveManager.Instance.GetSaveCtcc ();
		return _curCtcc;
	}

	public void SetCucc(ObscuredInt i)
	{
		SaveManager.Instance.SaveCucc (i);
	}
	
	public int GetCucc()
	{
		ObscuredInt _curCucc = SaveManager.Instance.GetCucc ();
		return _curCucc;
	}
	
	
	/// <summary>
	/// The time goes in as a string, but the matching Get method returns a DateTime. SaveManager
	/// does the conversion between the two.
	/// </summary>
	public void SaveCommonCmccR(string enterTime)
	{
		SaveManager.Instance.SaveCommoncmccReceive (enterTime);
	}
	
	public System.DateTime GetCommonCmccR()
	{
		System.DateTime _curCommonCmccR = SaveManager.Instance.GetCommonCmccReceive();
		return _curCommonCmccR;
	}

	public void SaveSupremeCmccR(string enterTime)
	{
		SaveManager.Instance.SaveSupremacycmccR (enterTime);
	}
	
	public System.DateTime GetSupremeCmccR()
	{
		System.DateTime _curSupremeCmccR = SaveManager.Instance.GetSupremacyCmccR();
		return _curSupremeCmccR;
	}

	public void SaveCtccR(string enterTime)
	{
		SaveManager.Instance.SaveCtccR (enterTime);
	}
	
	public System.DateTime GetCtccR()
	{
		System.DateTime _curCtccR = SaveManager.Instance.GetCtccR();
		return _curCtccR;
	}

	public void SaveCuccR(string enterTime)
	{
		SaveManager.Instance.SaveCuccR (enterTime);
	}
	
	public System.DateTime GetCuccR()
	{
		System.DateTime _curCuccR = SaveManager.Instance.GetCuccR();
		return _curCuccR;
	}
	
	/// <summary>
	/// Both branches start from a cleared struct, so no field carries over from an earlier call.
	/// </summary>
	public MonthCardMag.MonthCard GetFirstAward(BuyManager.EN_KindType _BuyKindType, MonthCardMag.EN_MonthCardType _monthCardType)
	{
		m_monthFirstCCardStruct = default(MonthCardMag.MonthCard);
		int kindId = (int)_BuyKindType;
		int monthId = (int)_monthCardType;
		// If the player already owns the goods weapon, the reward is the replacement row
		// "repeated_*" for this card type. Otherwise it is that weapon itself, with its count
		// taken from the goods row.
		if(isHaveGun)
		{
			m_monthFirstCCardStruct.monthObjectInfo.objectType = (GameDefine.EN_ObjectType)month_card.Instance().getIntById(monthId.ToString(),"repeated_type");
			m_monthFirstCCardStruct.monthObjectInfo.objectId = month_card.Instance().getIntById(monthId.ToString(),"repeated_id");
			m_monthFirstCCardStruct.monthObjectInfo.objectNum = (ObscuredInt)(month_card.Instance().getIntById(monthId.ToString(),"repeated_num"));
			m_monthFirstCCardStruct.monthObjectName = (ObscuredString)(month_card.Instance().getById(monthId.ToString(),"repeated_name"));
		}
		else
		{
			m_monthFirstCCardStruct.monthObjectInfo.objectType = GameDefine.EN_ObjectType.ObjectWeapen;			
			ObscuredInt _weaponId = goods.Instance().getIntById(kindId.ToString(),"object_ID_1");
			m_monthFirstCCardStruct.monthObjectInfo.objectId = (int)_weaponId;
			m_monthFirstCCardStruct.monthObjectInfo.objectNum = goods.Instance().getIntById(kindId.ToString(),"object_nub_1");
			// The name comes from the weapon table, keyed by the weapon id just read, not by the
			// goods id.
			m_monthFirstCCardStruct.monthObjectName = wpnConfig.Instance().getById(_weaponId.ToString(), "wpn_name");
		}
		return m_monthFirstCCardStruct;
	}


	public void IsHaveGunFirstAward(BuyManager.EN_KindType _BuyKindType)
	{
		int kindId = (int)_BuyKindType;	
		ObscuredInt _weaponId = goods.Instance().getIntById(kindId.ToString(),"object_ID_1");
		// Any count of that weapon above zero counts as owned.
		if(GunDataManager.Instance.GetSameGun((int)_weaponId) > 0)
		{
			isHaveGun = true;
		}
		else
		{
			isHaveGun = false;
		}
	}
	/// <summary>
	/// Each call returns a new list with exactly two rewards, taken from the numbered columns 1 and
	/// 2 of the card type's row.
	/// </summary>
	public List<MonthCardMag.MonthCard> GeteverydayAward(MonthCardMag.EN_MonthCardType _monthCardType)
	{
		m_FSMonthCardObjectList = new List<MonthCardMag.MonthCard>();
		m_monthFirstSEveryCardStruct = default(MonthCardMag.MonthCard);
		int monthId = (int)_monthCardType;
		
		m_monthFirstSEveryCardStruct.monthObjectInfo.objectType = (GameDefine.EN_ObjectType)month_card.Instance().getIntById(monthId.ToString(),"items_type1");
		m_monthFirstSEveryCardStruct.monthObjectInfo.objectId = month_card.Instance().getIntById(monthId.ToString().ToString(),"items_id1");
		m_monthFirstSEveryCardStruct.monthObjectInfo.objectNum = (ObscuredInt)(month_card.Instance().getIntById(monthId.ToString().ToString(),"items_num1"));
		m_monthFirstSEveryCardStruct.monthObjectName = (ObscuredString)(month_card.Instance().getById(monthId.ToString(),"items_name1"));
		// Add copies the struct, so resetting the field below does not change the entry already in
		// the list.
		m_FSMonthCardObjectList.Add(m_monthFirstSEveryCardStruct);
		
		m_monthFirstSEveryCardStruct = default(MonthCardMag.MonthCard);
		m_monthFirstSEveryCardStruct.monthObjectInfo.objectType = (GameDefine.EN_ObjectType)month_card.Instance().getIntById(monthId.ToString().ToString(),"items_type2");
		m_monthFirstSEveryCardStruct.monthObjectInfo.objectId = month_card.Instance().getIntById(monthId.ToString().ToString(),"items_id2");
		m_monthFirstSEveryCardStruct.monthObjectInfo.objectNum = (ObscuredInt)(month_card.Instance().getIntById(monthId.ToString().ToString(),"items_num2"));
		m_monthFirstSEveryCardStruct.monthObjectName = (ObscuredString)(month_card.Instance().getById(monthId.ToString().ToString(),"items_name2"));
		m_FSMonthCardObjectList.Add(m_monthFirstSEveryCardStruct);
		
		return m_FSMonthCardObjectList;
	}

	public bool IsCommonSetLastSign(System.DateTime curTime)
	{
		//存储的是购买首日礼包的时间//购买的后的时间
		System.DateTime curSignTime = GetCommonCmccR();
		// The result is true once DateDiffDay reports at least one day between now and the stored
		// claim time. A result of 0 returns false. The other three card kinds use the same rule
		// with their own stored time.
		int dif = PopGiftManager.DateDiffDay (curTime, curSignTime);
		if( dif >= 1)
		{
			return true;
		}
		return false;
	}


	public bool IsSupremacySetLastSign(System.DateTime curTime)
	{
		//存储的是购买首日礼包的时间//购买的后的时间
		System.DateTime curSignTime = GetSupremeCmccR();
		int dif = PopGiftManager.DateDiffDay (curTime, curSignTime);
		if( dif >= 1)
		{
			return true;
		}
		return false;
	}

	public bool IsCuccSetLastSign(System.DateTime curTime)
	{
		//存储的是购买首日礼包的时间//购买的后的时间
		System.DateTime curSignTime = GetCuccR();
		int dif = PopGiftManager.DateDiffDay (curTime, curSignTime);
		if( dif >= 1)
		{
			return true;
		}
		return false;
	}

	public bool IsCtccSetLastSign(System.DateTime curTime)
	{
		//存储的是购买首日礼包的时间//购买的后的时间
		System.DateTime curSignTime = GetCtccR();
		int dif = PopGiftManager.DateDiffDay (curTime, curSignTime);
		if( dif >= 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Maps "1" to CMCC, "2" to CUCC and "3" to CTCC. Any other value, empty included, falls back
	/// to CMCC. The result is cached for GetHaveChannel.
	/// </summary>
	public Channel GetChannel()
	{
		switch(FunctionSwitch.CHANNEL_MONO)
		{
		case "1":
			m_curChannel = Channel.CMCC;
			break;
		case "2":
			m_curChannel = Channel.CUCC;
			break;
		case "3":
			m_curChannel = Channel.CTCC;
			break;
		default:
			m_curChannel = Channel.CMCC;
			break;
		}

		return m_curChannel;
	}

	/// <summary>
	/// Returns the cached value without reading FunctionSwitch. Before any GetChannel call it is
	/// CMCC, the enum's zero value.
	/// </summary>
	public Channel GetHaveChannel()
	{
		return m_curChannel;
	}
}

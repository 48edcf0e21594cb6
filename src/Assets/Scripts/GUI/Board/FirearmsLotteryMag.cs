/*
 * Lazily created singleton that records which gun lottery the current activity uses. init maps the
 * first entry of the activity's extra data to a type, a weapon id and a purchase kind. The query
 * methods answer from that state, together with the stored phone flag and the gun data.
 */
using System.Collections.Generic;
using UnityEngine;



public class FirearmsLotteryMag {
	public enum ActWeaponType
	{
		E_Wizards = 1,
		Null = 99,
	}
	private static FirearmsLotteryMag internals;
	BuyManager.EN_KindType m_KindType;
	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_WeaponId = 0;
	
	public FirearmsLotteryMag.ActWeaponType m_type;
	public static FirearmsLotteryMag Internals
	{
		get
		{
			if (internals == null)  internals = new FirearmsLotteryMag();
			return internals;
		}
		set
		{
			internals = value;
		}
	}
	#region [方法]
	
	public void init(List<string> type)
	{
		if (type != null && type.Count > 0)
		{
			// The text is parsed as a float and cast. For example, "1" gives E_Wizards and sets
			// weapon 1212 and kind e_WizardsWho. A value matching no case, such as "3", keeps the
			// weapon id and kind from any earlier call, and text that is not a number throws.
			m_type = (FirearmsLotteryMag.ActWeaponType) float.Parse(type[0]);
			switch (m_type)
			{
				case ActWeaponType.E_Wizards:
					m_WeaponId = 1212;
					m_KindType = BuyManager.EN_KindType.e_WizardsWho;
					break;
				case ActWeaponType.Null:
					m_WeaponId = 0;
					break;
			}
		}
		else
		{
			TestInfoBoard.Log("限时抽奖活动没有接受到活动标识,导致活动无法显示");
			m_type=ActWeaponType.Null;
		}
	}
	
	private string GetImgName(ActWeaponType type)
	{
		// Any type without a case returns "-1" as the image name.
		string _imgNameS = "-1";
		switch (type)
		{
			case ActWeaponType.E_Wizards:
				_imgNameS = "Activity/act_NekrosSkullcrusher";
				break;
			case ActWeaponType.Null:
				_imgNameS = "Activity/act_NekrosSkullcrusher";
				break;
		}
		
		return _imgNameS;
	}
	//获取背景
	public Sprite GetBackground()
	{
		string _imgNameS = GetImgName(m_type);
		
		Sprite _ImgSprite = IconManager.Instance.GetSpriteByImgName(_imgNameS);
		return _ImgSprite;
	}
	
	public bool Ishave()
	{
		// A weapon id of 0 means init has not matched a weapon, so it is retried from the activity
		// data when the activity reports Successful.
		if (m_WeaponId == 0 && PopGiftManager.Internals.IsActiveOpen(PopGiftManager.ActiveType.EnmActiveTypeGunLuckDraw) == PopGiftManager.ActiveNetStatus.Successful)
		{
			PopGiftManager.ActiveControl.ActiveControlInfo _CADailyChargeT = PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeGunLuckDraw);
			init(_CADailyChargeT.extra_string_data);
		}
		if (IsObtain() || IsMobilephones())
		{
			return true;
		}
		return false;
	}
	//是否拥有对应枪
	public bool IsObtain()
	{
		
		return m_WeaponId != 0 && GunDataManager.Instance.GetSameGun(m_WeaponId) == 0;
	}
	
	public bool IsMobilephones()
	{
		return PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeGunLuckDraw).GetMobilephones() == 1;
	}
	
	public BuyManager.EN_KindType GetKindType()
	{
		
		return m_KindType;
	}
	
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetWnpId()
	{
		return m_WeaponId;
	}
	
	
	#endregion
}

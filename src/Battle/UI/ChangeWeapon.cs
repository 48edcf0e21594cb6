/*
 * Drives the battle HUD weapon switcher: three weapon slots, each with a display position, plus a
 * "current/max" bullet label and a reload fill image. Start reads the owned weapons from
 * PlayerDataManager, copies the starting sprites and looks up the sibling HUD controls. Global
 * events drive the rest: a click only sends SWAPWEAPON, the UICHANGEWEAPON handler rotates
 * positions, and the CHANGEWEAPONFINISH handler redraws sprites and tells BattleUIManager and the
 * add-bullet button. Handlers are registered in Awake, but most of them index arrays that are only
 * built in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;

public class ChangeWeapon : MonoBehaviour {
	public enum EN_WeaponTakeType
	{
		e_Null = -1,
		e_Carbine = 0,
		e_Snipe = 1,
		e_Autocannons = 2,
		e_Max
	}

	public enum EN_WeaponContainer
	{
		e_CurrentBig = 0,
		e_LeftSmall = 1,
		e_RightSmall = 2,
		e_Max
	}
	
	/// <summary>
	/// One battle slot. m_pos is the display position: 0 is the current weapon (the large icon), 1
	/// and 2 are the small icons, and -1 means no owned weapon matched this slot in Start.
	/// </summary>
	public struct WeaponInfo
	{
		public EN_WeaponTakeType m_weaponType;
		public float m_weaponID;
		public int m_TotalBullet;
        public int m_CurBullet;
		public Sprite m_WeaponImage;
		public int m_pos;
	}

	private GameObject changeWpn = null;
    private WeaponInfo[] m_BattleWeapons;
	private GameObject[] m_WeaponPos;
	private UnityEngine.UI.Text m_tBulletNum;
	private StringBuilder m_BulletNum;
	/// <summary>
	/// Maps a container index (EN_WeaponContainer) to a weapon type. It is kept apart from the
	/// m_pos values in m_BattleWeapons and is changed only by GuideAward.
	/// </summary>
	private EN_WeaponTakeType[] m_containWeaponData;
	private UnityEngine.UI.Image m_ReloadBulletProgress;
    private CrouchButtonPress m_crouchPress;
    private FireButtonPress m_firePress;
    private AddBulletButtonPress m_addBulletScript;
    private Transform m_fireCrossHair;
    private Transform m_snipeCrossHair;
	private ThrowGrenades m_throwGrenades1;
	private ThrowGrenades m_throwGrenades2;
	private BattleUIManager m_BattleUIManager;
	private PlayerData m_playerData;

	private int m_changeType;
	private int m_changePos = 0;
	/// <summary>
	/// Number of weapon-data entries that matched a slot in Start. ChangeWeaponBySystem branches on
	/// this count.
	/// </summary>
	private int m_WeaponNum;
	private bool m_isShowButton = true;
	public bool m_IsLoadSpecialBullet;
	public int m_TextMaxNum;
	public int m_TextCurnum;
	/// <summary>
	/// Cleared by RefreshWeaponImage when at most one weapon is owned. Nothing here sets it back to
	/// true.
	/// </summary>
	private bool m_isChangeWeapon = true;
	/// <summary>
	/// False for the 0.2 seconds after a system switch, which blocks further clicks.
	/// </summary>
	private bool m_isChangeWeaponFinish = true;
	/// <summary>
	/// While true, GetCurWeaponType reads the type from player data instead of the slots.
	/// </summary>
	public bool m_IsGuideGun = false;
    
    private void Awake()
    {
        vp_GlobalEvent<bool>.Register(EventName.SET_CHANGE_WPN, setChangeWpn);
        vp_GlobalEvent.Register(EventName.UICHANGEWEAPON, UIChangeWeapon);
        vp_GlobalEvent.Register(EventName.CHANGEWEAPONFINISH, WeaponChangeFinish);
        vp_GlobalEvent<bool>.Register(EventName.SNIPERAIM, openSnipeCamera);
		vp_GlobalEvent<int, int, int>.Register(EventName.SENDGUIDEAWARD, GuideAward);
		vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType", EventMessageHandle);
    }

    private void OnDestroy()
    {
        vp_GlobalEvent<bool>.Unregister(EventName.SET_CHANGE_WPN, setChangeWpn);
        vp_GlobalEvent.Unregister(EventName.UICHANGEWEAPON, UIChangeWeapon);
        vp_GlobalEvent.Unregister(EventName.CHANGEWEAPONFINISH, WeaponChangeFinish);
        vp_GlobalEvent<bool>.Unregister(EventName.SNIPERAIM, openSnipeCamera);
		vp_GlobalEvent<int, int, int>.Unregister(EventName.SENDGUIDEAWARD, GuideAward);
        vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", EventMessageHandle);
    }

    private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
		switch (_msgType)
        {
            case GameDefine.MessageType.MSG_UNLIMITBULLE:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Relies on Start having run, since changeWpn and m_BattleWeapons are set there. When
    /// deactivated, all three slots report carbine, but their positions and bullets stay as they
    /// are.
    /// </summary>
    public void setChangeWpn(bool isAct) {
        changeWpn.SetActive(isAct);
        if (isAct)
        {
            m_BattleWeapons[0].m_weaponType = EN_WeaponTakeType.e_Carbine;
            m_BattleWeapons[1].m_weaponType = EN_WeaponTakeType.e_Snipe;
            m_BattleWeapons[2].m_weaponType = EN_WeaponTakeType.e_Autocannons;
        }
        else {
            m_BattleWeapons[0].m_weaponType = EN_WeaponTakeType.e_Carbine;
            m_BattleWeapons[1].m_weaponType = EN_WeaponTakeType.e_Carbine;
            m_BattleWeapons[2].m_weaponType = EN_WeaponTakeType.e_Carbine;
        }
    }
    private void Start()
	{
		m_playerData  =vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
		m_tBulletNum = transform.FindChild("reloadbulletNum").GetComponent<UnityEngine.UI.Text>();
		m_ReloadBulletProgress = transform.Find("reloadTimeCount").gameObject.GetComponent<UnityEngine.UI.Image>();
		m_ReloadBulletProgress.fillAmount = 0;
		m_BulletNum = new StringBuilder();

		m_containWeaponData = new EN_WeaponTakeType[] { EN_WeaponTakeType.e_Carbine, EN_WeaponTakeType.e_Snipe, EN_WeaponTakeType.e_Autocannons };
		m_BattleWeapons = new WeaponInfo[3];
		m_BattleWeapons[0].m_weaponType = EN_WeaponTakeType.e_Carbine;
		m_BattleWeapons[1].m_weaponType = EN_WeaponTakeType.e_Snipe;
		m_BattleWeapons[2].m_weaponType = EN_WeaponTakeType.e_Autocannons;
		m_WeaponNum = 0;

		// For each slot k, scans the first three weapon-data entries. wpn_type is one-based, so
		// slot 1 (e_Snipe = 1) matches an entry with wpn_type 2 and a positive ID. A match puts
		// the slot at position k, so slot order equals starting display order. If several entries
		// match, the last one wins but each still counts in m_WeaponNum.
		for (int k = 0; k < m_BattleWeapons.Length; ++k)
		{
			m_BattleWeapons[k].m_pos = -1;
			for (int i = 0; i < m_BattleWeapons.Length; ++i)
			{
				if (PlayerDataManager.GetInstance().m_weaponData[i].wpn_ID > 0 &&
					PlayerDataManager.GetInstance().m_weaponData[i].wpn_type == (int)m_BattleWeapons[k].m_weaponType + 1)
				{
                    m_BattleWeapons[k].m_TotalBullet = (int)PlayerDataManager.GetInstance().m_weaponData[i].Weapon_magazine_size;
                    m_BattleWeapons[k].m_CurBullet = m_BattleWeapons[k].m_TotalBullet;
					m_BattleWeapons[k].m_weaponID = (int)PlayerDataManager.GetInstance().m_weaponData[i].wpn_ID;
					m_BattleWeapons[k].m_pos = k;
					m_WeaponNum++;
				}
			}
		}
		
		// Each slot takes a new sprite built from whatever weapon_1..weapon_3 shows at start.
		// Sprites move with their slot when positions change.
		Image img = transform.Find("weapon_1").GetComponent<Image>();
		m_BattleWeapons[0].m_WeaponImage = Sprite.Create(img.sprite.texture, img.sprite.rect, new Vector2(0.5f, 0.5f));
		
		img = transform.Find("weapon_2").GetComponent<Image>();
		m_BattleWeapons[1].m_WeaponImage = Sprite.Create(img.sprite.texture, img.sprite.rect, new Vector2(0.5f, 0.5f));
		
		img = transform.Find("weapon_3").GetComponent<Image>();
		m_BattleWeapons[2].m_WeaponImage = Sprite.Create(img.sprite.texture, img.sprite.rect, new Vector2(0.5f, 0.5f));

		m_WeaponPos = new GameObject[3] { transform.Find("weapon_1").gameObject, transform.Find("weapon_2").gameObject, transform.Find("weapon_3").gameObject };
		Transform transformUI = GameObject.Find("joyStickControl").transform;
        m_throwGrenades1 = transformUI.Find("itemManager/item_1").GetComponent<ThrowGrenades>();
        m_throwGrenades2 = transformUI.Find("itemManager/item_2").GetComponent<ThrowGrenades>();
		m_BattleUIManager = transformUI.GetComponent<BattleUIManager>();
        m_fireCrossHair = transformUI.Find("Crosshair/FireCrosshair/CrosshairImage");
        m_snipeCrossHair = transformUI.Find("Crosshair/snipeCrossHair/snipeCrossHairImage");
        m_crouchPress = transform.parent.Find("crouchButton").GetComponent<CrouchButtonPress>();
        m_firePress = transform.parent.Find("fireButton").GetComponent<FireButtonPress>();
        m_addBulletScript = transform.parent.Find("addBulletButton").GetComponent<AddBulletButtonPress>();
        
        // Slot 0 starts at position 0 only if it matched in Start. Otherwise the label starts at
        // the zero-initialised counts.
        m_TextCurnum = m_BattleWeapons[0].m_CurBullet; 
		m_TextMaxNum = m_BattleWeapons[0].m_TotalBullet; 
		RefreshWeaponImage();
		UpdateBulletNum();

		if (changeWpn == null)
		{
			changeWpn = GameObject.Find("wp_change");
		}
	}
	public void SetImageProgress(float _value)
	{
		if (m_ReloadBulletProgress)
		{
			m_ReloadBulletProgress.fillAmount = _value;
		}
	}

	/// <summary>
	/// Puts each owned weapon's sprite on the icon at its m_pos. Every slot with a positive ID was
	/// given a position 0..2 in Start, so the index stays inside m_WeaponPos.
	/// </summary>
	void RefreshWeaponImage()
	{
		int num = 0;
		for (int i = 0; i < m_BattleWeapons.Length; i++)
		{
            if (m_BattleWeapons[i].m_weaponID > 0)
            {
                Image image = m_WeaponPos[m_BattleWeapons[i].m_pos].GetComponent<Image>();
                image.sprite = m_BattleWeapons[i].m_WeaponImage;
                num ++;
            }
		}

		if(num <= 1)
		{
			m_isChangeWeapon = false;
		}
	}
	
	public void Fire(int _curnum)
	{
		m_TextCurnum = _curnum;
		UpdateBulletNum();
	}

	/// <summary>
	/// A _maxbullet of 0 keeps the current maximum. In special-bullet mode only the label changes,
	/// so the slot's stored count stays as it was for the next switch back.
	/// </summary>
	public void SetBulletNum(int _curbullet, int _maxbullet = 0)
    {
		if(m_IsLoadSpecialBullet)
		{
        m_TextCurnum = _curbullet;
		if (_maxbullet != 0)
		{
			m_TextMaxNum = _maxbullet;
		}
        }
		else
        {
            if (m_BattleWeapons != null)
            {
            m_BattleWeapons[GetCurWeaponIndex()].m_CurBullet = _curbullet;
            }
            m_TextCurnum = _curbullet;
            if (_maxbullet != 0)
            {
                m_TextMaxNum = _maxbullet;
            }
        }
        UpdateBulletNum();
    }
	
	/// <summary>
	/// Reuses one StringBuilder. For example, 12 and 30 give "12/30" and a fill of 0.4.
	/// </summary>
	private void UpdateBulletNum()
	{
		if (m_BulletNum == null)
		{
			m_BulletNum = new StringBuilder();
		}
		m_BulletNum.Remove(0, m_BulletNum.Length);
		m_BulletNum.Append(m_TextCurnum.ToString());
		m_BulletNum.Append("/");
		m_BulletNum.Append(m_TextMaxNum.ToString());
		if (m_tBulletNum)
		{
			m_tBulletNum.text = m_BulletNum.ToString();
		}
		SetImageProgress((float)m_TextCurnum / m_TextMaxNum);
	}

	/// <summary>
	/// Returns the slot at position 0. If no slot is there, or before Start, it falls back to slot
	/// 0.
	/// </summary>
	private int GetCurWeaponIndex()
    {
        if (m_BattleWeapons != null)
        {
            for (int i = 0; i < 3; ++i)
		    {			
			    if(m_BattleWeapons[i].m_pos == 0)
			    {
				    return i;					
			    }
		    }
		}
		
		return 0;
	}

	public void ClickChangeButton(int changeId)
	{
		// Acts only when no grenade is held on either item, switching is enabled, the previous
		// switch has finished and the add-bullet button reports false. changeId is not read.
		if (!m_throwGrenades1.GetIsCatchGrenades() && !m_throwGrenades2.GetIsCatchGrenades() && m_isChangeWeapon && m_isChangeWeaponFinish && !m_addBulletScript.getAddBulletStatus()) //判断当前无手雷且武器可切换
		{
			// Prefers the owned weapon at position 1, then the one at position 2. m_changePos
			// remembers which position was chosen for the two-weapon case in ChangeWeaponBySystem.
			m_changeType = -1;
			for (int i = 0; i <= 2; i++)
			{
				if (m_BattleWeapons[i].m_pos == 1 && m_BattleWeapons[i].m_weaponID != 0)
				{
					m_changeType = (int)m_BattleWeapons[i].m_weaponType;
					m_changePos = m_BattleWeapons[i].m_pos;
					break;
				}
			}

			if (m_changeType == -1)
			{
				for (int i = 0; i <= 2; i++)
				{
					if (m_BattleWeapons[i].m_pos == 2 && m_BattleWeapons[i].m_weaponID != 0)
					{
						m_changeType = (int)m_BattleWeapons[i].m_weaponType;
						m_changePos = m_BattleWeapons[i].m_pos;
						break;
					}
				}
			}
			
			// Boss challenge levels send nothing, so no switch happens.
			if (m_changeType != -1 && !GlobalLevelData.Instance.IsBossCLG())
			{
                vp_GlobalEvent<int>.Send(EventName.SWAPWEAPON, m_changeType);
			}
		}
	}
    //系统强制切换武器
    private void ChangeWeaponBySystem()
    {
		m_isChangeWeaponFinish = false;
        // Invoke looks the method up by its string name, so renaming changeWeaponFinish would
        // silently leave switching locked.
        base.Invoke("changeWeaponFinish", 0.2f);
		vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "wp_change_button_1");
        m_firePress.m_isChangeWP = true;

		int temp = 0;
		switch (m_WeaponNum)
		{
			// Two weapons: next is the first slot with a position above 0, replaced by the one at
			// m_changePos if found. other is the last remaining owned slot, the current one.
			// Example: A at 0, B at 2, C at -1, m_changePos 2 gives B at 0 and A at 2.
			case 2:
			int next = -1, other = -1;
			for (int i = 0; i < m_BattleWeapons.Length; ++i)
			{
				if (m_BattleWeapons[i].m_pos > 0 && (next < 0 || m_BattleWeapons[i].m_pos == m_changePos))
				{
					next = i;
				}
			}
			for (int i = 0; i < m_BattleWeapons.Length; ++i)
			{
				if (m_BattleWeapons[i].m_pos >= 0 && i != next)
				{
					other = i;
				}
			}
			if (next >= 0 && other >= 0)
			{
				temp = m_BattleWeapons[next].m_pos;
				m_BattleWeapons[next].m_pos = 0;
				m_BattleWeapons[other].m_pos = temp;
			}
			break;

			// Three weapons: rotates positions so the slot at 1 becomes current. (0,1,2) becomes
			// (2,0,1), then (1,2,0). Any other count leaves positions unchanged.
			case 3:
			temp = m_BattleWeapons[2].m_pos;
			m_BattleWeapons[2].m_pos = m_BattleWeapons[1].m_pos;
			m_BattleWeapons[1].m_pos = m_BattleWeapons[0].m_pos;
			m_BattleWeapons[0].m_pos = temp;
			break;
		}
		

		// Loads the label from the newly current slot's stored counts.
		m_TextCurnum = m_BattleWeapons[GetCurWeaponIndex()].m_CurBullet;
		m_TextMaxNum = m_BattleWeapons[GetCurWeaponIndex()].m_TotalBullet;
        
        UpdateBulletNum();
        CrossHailChangeFinish();
    }
    /// <summary>
    /// Finds the slot at position 0 and falls back to slot 2 if none. Only the sniper shows the
    /// sniper crosshair and opens the scope. While crouched, the crosshairs and scope are left as
    /// they are.
    /// </summary>
    private void CrossHailChangeFinish()
    {
        int iCurWeaponIndex = 0;
        for (iCurWeaponIndex = 0; iCurWeaponIndex < 3; ++iCurWeaponIndex)
        {
            if (m_BattleWeapons[iCurWeaponIndex].m_pos == 0)
            {
                break;
            }
        }
        if (iCurWeaponIndex >2)
        {
            iCurWeaponIndex = 2;
        }
        switch (m_BattleWeapons[iCurWeaponIndex].m_weaponType)
        {
            case EN_WeaponTakeType.e_Carbine:
                if (!m_crouchPress.getCrouchStatus())
                {
                    m_fireCrossHair.gameObject.SetActive(true);
                    m_snipeCrossHair.gameObject.SetActive(false);
                    vp_GlobalEvent<bool>.Send(EventName.OPENSNIPEGLASS, false); 
                }
            
            break;
            case EN_WeaponTakeType.e_Snipe:
            if (!m_crouchPress.getCrouchStatus())
                {
                    m_fireCrossHair.gameObject.SetActive(false);
                    m_snipeCrossHair.gameObject.SetActive(true);
                    vp_GlobalEvent<bool>.Send(EventName.OPENSNIPEGLASS, true); 
                }
            
            break;
            case EN_WeaponTakeType.e_Autocannons:
            if (!m_crouchPress.getCrouchStatus())
            {
                    m_fireCrossHair.gameObject.SetActive(true);
                    m_snipeCrossHair.gameObject.SetActive(false);
                    vp_GlobalEvent<bool>.Send(EventName.OPENSNIPEGLASS, false); 
            }
            break;
        }
    }

	/// <summary>
	/// Type 1 swaps carbine into the current-big entry of m_containWeaponData. The entry that held
	/// carbine receives the old current type. If carbine was already current, both writes hit entry
	/// 0. The crosshair refresh still reads m_BattleWeapons positions. m_IsGuideGun stays set until
	/// changeWeaponFinish runs after a system switch.
	/// </summary>
	private void GuideAward(int awardType, int _wpnId, int _star)
	{
		if (awardType == 1)
        {
			
			EN_WeaponTakeType tempWpn = GetWeaponTypeByContainer(EN_WeaponContainer.e_CurrentBig);
			m_containWeaponData[(int)GetContainerTypeByWeaponType(EN_WeaponTakeType.e_Carbine)] = tempWpn;
	
			m_containWeaponData[0] = EN_WeaponTakeType.e_Carbine;
			m_IsGuideGun = true;
			CrossHailChangeFinish();
        }else if (awardType == 2)
        {
			m_IsGuideGun = true;
        }
	}

	private void UIChangeWeapon()
	{
		ChangeWeaponBySystem();
        AudioMusicManager.PlayEffectByID("UI_button");
	}

	/// <summary>
	/// Redraws the icons after positions change, then reports the current slot's type to the UI
	/// manager and the add-bullet button before the UI manager's own ChangeWeapon call.
	/// </summary>
	private void WeaponChangeFinish()
	{
		for (int i = 0; i < m_BattleWeapons.Length; i++)
		{
			if (m_BattleWeapons[i].m_weaponID > 0)
			{
				Image image = m_WeaponPos[m_BattleWeapons[i].m_pos].GetComponent<Image>();
				image.sprite = m_BattleWeapons[i].m_WeaponImage;
			}
		}

		

		m_BattleUIManager.SweaponWeapon((int)m_BattleWeapons[GetCurWeaponIndex()].m_weaponType);
		m_addBulletScript.changeWeaponBullet((int)m_BattleWeapons[GetCurWeaponIndex()].m_weaponType);
		m_BattleUIManager.ChangeWeapon();
	}

	private void changeWeaponFinish()
	{
		m_isChangeWeaponFinish = true;
		m_IsGuideGun = false;
	}

	//当前的武器类型
	public EN_WeaponTakeType GetCurWeaponType()
	{
		// Golden levels and guide mode use the player's weapon data, whose wpn_type is one-based,
		// so 2 becomes e_Snipe. Before Start builds the slots, PUBG levels use the PUBG gun type
		// and others default to carbine.
		if (GlobalLevelData.Instance.IsGolden() || m_IsGuideGun)
		{
			return(EN_WeaponTakeType)(int)m_playerData.WeaponData.wpn_type-1;
		}
		else
		{
			if (m_BattleWeapons != null)
			{
				return m_BattleWeapons[GetCurWeaponIndex()].m_weaponType;
			}
			else
			{
				if (GlobalLevelData.Instance.IsPUBG())
				{
					return (ChangeWeapon.EN_WeaponTakeType)(int)PUBGDataMag.Instance.PUBGGunType-1;
				}
				else
				{
					return EN_WeaponTakeType.e_Carbine;
				}
			}
        }
	}
	//获取到武器列表中的武器类型 （自动炮 ，狙击，冲锋枪）
	private EN_WeaponTakeType GetWeaponTypeByContainer(EN_WeaponContainer containerType)
	{
		return m_containWeaponData[(int)containerType];
	}
	//通过点击武器的那个位置来获取武器类型
	private EN_WeaponContainer GetContainerTypeByClick(int id)
    {
		EN_WeaponContainer containerType = EN_WeaponContainer.e_CurrentBig;
		if (id == 1)
		{
			containerType = EN_WeaponContainer.e_LeftSmall;
        }else if (id == 2)
        {
            containerType = EN_WeaponContainer.e_RightSmall;
        }
		return containerType;
	}

	/// <summary>
	/// Returns the first container holding the type, or e_CurrentBig when no container has it.
	/// </summary>
	private EN_WeaponContainer GetContainerTypeByWeaponType(EN_WeaponTakeType weaponType)
	{
		for (int i = 0; i <= (int)EN_WeaponContainer.e_RightSmall; ++i)
		{
			if (m_containWeaponData[i] == weaponType)
			{
				return (EN_WeaponContainer)i;
			}
		}

		return EN_WeaponContainer.e_CurrentBig;
	}
    /// <summary>
    /// Does nothing until Start has found the crosshairs. Closing hides only the sniper crosshair
    /// and does not show the fire crosshair again.
    /// </summary>
    private void openSnipeCamera(bool isOpen)
    {
        if (m_snipeCrossHair == null)
        {
            return;
        }
        if (isOpen)
        {
            m_fireCrossHair.gameObject.SetActive(false);
            m_snipeCrossHair.gameObject.SetActive(true);
        }
        else
        {
            m_snipeCrossHair.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Alpha 0 hides the icons while they stay active. GameObject.Find searches by name on every
	/// call and finds only active objects.
	/// </summary>
	public void SetButtonStatus(bool buttonStatus)
	{
		m_isShowButton = buttonStatus;
		Color color;		
		if (m_isShowButton)
		{
			color = new Color(1, 1, 1, 1);
		}
		else
		{
			color = new Color(1, 1, 1, 0);
		}
		GameObject.Find("wp_change_1").GetComponent<Image>().color = color;
		GameObject.Find("wp_change_2").GetComponent<Image>().color = color;
		GameObject.Find("wp_change_3").GetComponent<Image>().color = color;
		GameObject.Find("weapon_1").GetComponent<Image>().color = color;
		GameObject.Find("weapon_2").GetComponent<Image>().color = color;
		GameObject.Find("weapon_3").GetComponent<Image>().color = color;
	}
}

/*
 * Turns presses on the fire button into shots, reloads, grenade throws and crouch exits. For
 * carbines and autocannons, OnPointerDown fires once and then repeats Fire at 1 /
 * Weapon_fire_rate; OnPointerUp cancels the repeat and calls FireUp. A sniper shot fires once per
 * press, and Update runs down a cooldown (m_CountTime) that blocks faster shots. After the last
 * sniper bullet, snipeCloseDelay runs after closeSnipeTime to close the scope and reload. The
 * GIVEUPFIRE and BUTTONFIREUP events stop repeating fire from outside and set m_isGiveFire, so the
 * next pointer-up only clears that flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using pvp;

public class FireButtonPress : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IDragHandler {
	private AddBulletButtonPress m_addBulletScript;
	private BattleUIManager m_BattleUIManager;
	private CrouchButtonPress m_crouchScript;
	private ThrowGrenades m_throwGrenades1;
	private ThrowGrenades m_throwGrenades2;
	private Transform m_crouchCrossHair;
	private Transform m_fireCrossHair;
	private Transform m_fireCrossHairImg;
	private Transform m_snipeCrossHair;
	private ChangeWeapon m_weaponManager;
	private FPSCameraController m_fpsCameraControl;
	/// <summary>
	/// Set by GiveFire or GiveUpFireUI. The next OnPointerUp sees it, skips its own handling, and
	/// resets it.
	/// </summary>
	private bool m_isGiveFire = false;
	public bool m_isChangeWP = false;
	/// <summary>
	/// True for 0.8 s after a grenade throw. During that time a press does not take the player out
	/// of crouch.
	/// </summary>
	private bool m_fireDelay = false;
	/// <summary>
	/// Together with m_CountTime, this is the sniper cooldown. Update counts m_CountTime down only
	/// while this is true.
	/// </summary>
	private bool m_IsFiring = false;
	private PlayerData m_playerdata;
	private float closeSnipeTime = 0.75f;	//剑兰狙击镜退出时间
	/// <summary>
	/// Mirrors SetButtonStatus. Every pointer handler checks it, because this component's handlers
	/// still receive events when the Button is not interactable.
	/// </summary>
	private bool m_isShowButton = true;
	private float m_CountTime = -0.1f;


	void Awake () 
	{
		vp_GlobalEvent.Register(EventName.GIVEUPFIRE,GiveFire);
		vp_GlobalEvent.Register(EventName.BUTTONFIREUP,GiveUpFireUI);
	}

	void OnDestroy()
	{
		vp_GlobalEvent.Unregister(EventName.GIVEUPFIRE,GiveFire);
		vp_GlobalEvent.Unregister(EventName.BUTTONFIREUP,GiveUpFireUI);
	}

	void Start()
	{
		Transform tempTrans = GameObject.Find("joyStickControl").transform;
		m_addBulletScript = tempTrans.Find("addBulletButton").GetComponent<AddBulletButtonPress>();
		m_crouchScript = tempTrans.Find("crouchButton").GetComponent<CrouchButtonPress>();
		m_throwGrenades1 = tempTrans.Find("itemManager/item_1").GetComponent<ThrowGrenades>();
		m_throwGrenades2 = tempTrans.Find("itemManager/item_2").GetComponent<ThrowGrenades>();
		m_BattleUIManager = tempTrans.GetComponent<BattleUIManager>();
		m_crouchCrossHair = tempTrans.Find("Crosshair/CrouchCrosshair/crossHairImage");
		m_fireCrossHair = tempTrans.Find("Crosshair/FireCrosshair");
		m_fireCrossHairImg = tempTrans.Find("Crosshair/FireCrosshair/CrosshairImage");
		m_snipeCrossHair = tempTrans.Find("Crosshair/snipeCrossHair/snipeCrossHairImage");
		m_weaponManager = tempTrans.Find("wp_change").GetComponent<ChangeWeapon>();
		m_fpsCameraControl = GameObject.Find("Main Camera").GetComponent<FPSCameraController>();
		if(ButtonUnblock.Instance().GetIsShow("fireButton"))
		{
			SetButtonStatus(true);
		}
		else
		{
			SetButtonStatus(false);
		}
		m_playerdata = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
	}

	void Update () 
	{
		if(m_IsFiring)
		{
			// With Weapon_fire_rate 2, the cooldown is 0.5 s, so a sniper shot inside that window
			// returns early.
			m_CountTime -=Time.deltaTime;
			if(m_CountTime <= 0)
			{
				m_CountTime = 0;
				m_IsFiring = false;
			}
		}
		// A value of 0 or more means the guide's fire hold timer is running. OnPointerDown sets it
		// to 0 and OnPointerUp sets it to -1. Once it passes m_fireTime, FireContinue is sent
		// every frame until release.
		if(GuideManager.m_fireAllTime>=0f)
		{
			GuideManager.m_fireAllTime += Time.deltaTime;
			if(GuideManager.m_fireAllTime>=GuideManager.m_fireTime)
			{
				vp_GlobalEvent<string, string>.Send("GuideSystemEventName","FireContinue","");
			}
		}
	}

	public void Fire () 
	{
		// Starts a reload when the magazine is empty, no reload is running, and no sniper close is
		// pending. The same check runs again after the shot.
		if ((int)m_addBulletScript.getCurrentBullet() <= 0 && !m_addBulletScript.getAddBulletStatus() && !IsInvoking("snipeCloseDelay"))
		{
			m_addBulletScript.addBullet();
		}

		// Nothing below runs while reloading or running. The branches are tried in order: item 1
		// RPG, item 2 grenade, leaving crouch, then shooting.
		if (!m_addBulletScript.getAddBulletStatus() && !vp_GlobalEventReturn<bool>.Send(EventName.RUNSTATE))
		{
			if (m_throwGrenades1.GetIsCatchGrenades())
			{
				vp_GlobalEvent.Send(EventName.RPG_FIRE);
			}
			else if (m_throwGrenades2.GetIsCatchGrenades())
			{
				vp_GlobalEvent<Vector3>.Send(EventName.GRENADE_FIRE,m_throwGrenades2.m_crossHairSight.GetSightPoint());
				m_fireDelay = true;
				Invoke("startFireDelay",0.8f);
			}
			else if (m_crouchScript.getCrouchStatus() && m_fireDelay == false)
			{
				vp_GlobalEvent<bool>.Send(EventName.CROUCH,false);
				m_crouchScript.setCrouchStatus(false);
				m_crouchCrossHair.gameObject.SetActive(false);
				switch (m_weaponManager.GetCurWeaponType())
				{
					case ChangeWeapon.EN_WeaponTakeType.e_Carbine:
						m_fireCrossHairImg.gameObject.SetActive(true);
						break;
					case ChangeWeapon.EN_WeaponTakeType.e_Snipe:
						break;
					case ChangeWeapon.EN_WeaponTakeType.e_Autocannons:
						m_fireCrossHairImg.gameObject.SetActive(true);
						break;
				}
			}
			else if((int)m_addBulletScript.getCurrentBullet() > 0 && !m_addBulletScript.getAddBulletStatus() && !m_fpsCameraControl.m_ChangeCamera)
			{
				// Only the listed role states allow a shot. Any other state returns without firing
				// or reloading.
				switch (vp_GlobalEventReturn<GameDefine.RoleActionType>.Send(EventName.ROLESTATE))
				{
					case GameDefine.RoleActionType.E_Crouch:
						break;
					case GameDefine.RoleActionType.E_Idle:
						break;
					case GameDefine.RoleActionType.E_Fire:
						break;
					case GameDefine.RoleActionType.E_CrouchLeft:
						break;
					case GameDefine.RoleActionType.E_CrouchRight:
						break;
					default:
						return;
				}
				switch (m_weaponManager.GetCurWeaponType())
				{
					case ChangeWeapon.EN_WeaponTakeType.e_Carbine:
					case ChangeWeapon.EN_WeaponTakeType.e_Autocannons:
						if(m_addBulletScript != null)
						{
							// In golden mode the bullet is spent only when the mode's wpn_bullet
							// value is 0. Any other value leaves the count unchanged.
							if(GlobalLevelData.Instance.IsGolden())
							{
								int count = golden_mode.Instance().getIntById(((int)GlobalLevelData.Instance.CurModeType).ToString(),"wpn_bullet");
								if(count == 0)
									m_addBulletScript.setCurrentBullet((int)m_addBulletScript.getCurrentBullet()-1);
							}
							else
								m_addBulletScript.setCurrentBullet((int)m_addBulletScript.getCurrentBullet()-1);
							m_addBulletScript.setBulletStatus(true);
						}
						vp_GlobalEvent.Send(EventName.FIRE);
						m_BattleUIManager.Fire();
						m_fireCrossHair.GetComponent<FireCrosshairEffect>().FireEffect();
						break;
					case ChangeWeapon.EN_WeaponTakeType.e_Snipe:
						if (m_weaponManager.GetCurWeaponType() == ChangeWeapon.EN_WeaponTakeType.e_Snipe)
						{
							if (m_CountTime > 0)
							{
								return;
							}

							// Cooldown equals the time between shots. For example, rate 4 gives
							// 0.25 s.
							m_CountTime = 1 / (float)m_playerdata.WeaponData.Weapon_fire_rate;
							m_IsFiring = true;
						}
					
						// While the scope close is pending, further sniper shots do nothing.
						if (!IsInvoking("snipeCloseDelay"))
						{
							// The shot that empties the magazine (count 1 → 0) clears m_isChangeWP
							// and schedules the scope close after closeSnipeTime.
							if ((int)m_addBulletScript.getCurrentBullet() <= 1)
							{
								m_isChangeWP = false;
								m_addBulletScript.setCurrentBullet((int)m_addBulletScript.getCurrentBullet() - 1);
								Invoke("snipeCloseDelay", closeSnipeTime);
							}
							else
								m_addBulletScript.setCurrentBullet((int)m_addBulletScript.getCurrentBullet() - 1);
							m_BattleUIManager.Fire();
							vp_GlobalEvent.Send(EventName.FIRE);
						}
						break;
				}
			}
		}
		// When the carbine shot that just fired used the last bullet, the reload starts at once. A
		// sniper reload waits for snipeCloseDelay.
		if ((int)m_addBulletScript.getCurrentBullet() <= 0 && !m_addBulletScript.getAddBulletStatus() && !IsInvoking("snipeCloseDelay"))
		{
			m_addBulletScript.addBullet();
		}
	}

	void startFireDelay()
	{
		m_fireDelay = false;
	}

	/// <summary>
	/// Does nothing if m_isChangeWP became true during the delay. Otherwise it restores the crouch
	/// crosshair, closes the scope, shows the player again, and reloads if empty.
	/// </summary>
	void snipeCloseDelay()
	{
		if (!m_isChangeWP)
		{
			m_addBulletScript.setBulletStatus(true);
			m_crouchCrossHair.gameObject.SetActive(true);
			m_snipeCrossHair.gameObject.SetActive(false);
			vp_GlobalEvent<bool>.Send(EventName.OPENSNIPEGLASS,false);
			vp_GlobalEvent<bool>.Send(EventName.SHOWPLAYER,true);
			if ((int)m_addBulletScript.getCurrentBullet() <= 0 && !m_addBulletScript.getAddBulletStatus())
			{
				m_addBulletScript.addBullet();
			}
		}
	}

	public void playerDie()
	{
		m_crouchCrossHair.gameObject.SetActive(true);
		m_snipeCrossHair.gameObject.SetActive(false);
		m_fireCrossHairImg.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Returns while reloading, running or crouched. FIREUP is sent only when bullets remain.
	/// </summary>
	public void FireUp()
	{
		if (m_addBulletScript.getAddBulletStatus() || vp_GlobalEventReturn<bool>.Send(EventName.RUNSTATE))
		{
			return;
		}
		else
		{
			if (m_crouchScript.getCrouchStatus())
			{
				return;
			}
			if((int)m_addBulletScript.getCurrentBullet() > 0 && !m_addBulletScript.getAddBulletStatus())
			{
				vp_GlobalEvent.Send(EventName.FIREUP);
			}
		}
	}

	public void OnPointerDown (PointerEventData eventData) 
	{
		m_isGiveFire = false;

		if (m_isShowButton)
		{
			vp_GlobalEvent<string, string>.Send("GuideSystemEventName","ClickButton","fireButton");
		ChangeWeapon.EN_WeaponTakeType nType = m_weaponManager.GetCurWeaponType();
		if (nType == ChangeWeapon.EN_WeaponTakeType.e_Carbine || nType == ChangeWeapon.EN_WeaponTakeType.e_Autocannons)
		{
			// Fetches the player data again here if Start got null, because the repeat interval
			// below needs it.
			if(m_playerdata == null)
			{
				m_playerdata = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
			}
			
			// The first repeat comes 0.1 s after the immediate Fire call below. After that it
			// repeats every 1 / rate; for example, rate 10 gives 0.1 s.
			InvokeRepeating("Fire", 0.1f, 1 / (float)m_playerdata.WeaponData.Weapon_fire_rate);
		}
		
		Fire();
		GuideManager.m_fireAllTime = 0f;
	}
	}

	void GiveUpFireUI()
	{
		m_isGiveFire = true;
		CancelInvoke("Fire");
	}

	/// <summary>
	/// Unlike GiveUpFireUI, this one also sends FIREUP through FireUp.
	/// </summary>
	void GiveFire()
	{
		m_isGiveFire = true;
		CancelInvoke("Fire");
		FireUp();
	}
	
	public void OnPointerUp (PointerEventData eventData) 
	{
		if(m_isGiveFire == false)
		{
			if (m_isShowButton)
			{
				if (m_weaponManager.GetCurWeaponType() == ChangeWeapon.EN_WeaponTakeType.e_Carbine ||
				    m_weaponManager.GetCurWeaponType() == ChangeWeapon.EN_WeaponTakeType.e_Autocannons)
				{
					// Only the automatic types need a cancel, since OnPointerDown starts a repeat
					// only for them.
					CancelInvoke("Fire");
				}
				FireUp();

				if(GuideManager.m_fireAllTime>=GuideManager.m_fireTime)
				{
					vp_GlobalEvent<string, string>.Send("GuideSystemEventName","FireContinue","");
				}
				GuideManager.m_fireAllTime=-1f;
			}
		}
		else
		{
			m_isGiveFire = false;
		}

	}
	
	public void OnDrag(PointerEventData eventData)
	{
		if (m_isShowButton)
		{
			vp_GlobalEvent.Send(EventName.CAMERAMOVE);
		}
	}

	/// <summary>
	/// Hiding uses alpha 0 and a non-interactable Button, and the pointer handlers are gated by
	/// m_isShowButton as well.
	/// </summary>
	public void SetButtonStatus(bool buttonStatus)
	{
		m_isShowButton = buttonStatus;
		Color tempColor;
		if (m_isShowButton)
			tempColor = new Color(1, 1, 1, 1);
		else
			tempColor = new Color(1, 1, 1, 0);
		GetComponent<Button>().interactable = buttonStatus;
		GetComponent<Image>().color = tempColor;
	}
}

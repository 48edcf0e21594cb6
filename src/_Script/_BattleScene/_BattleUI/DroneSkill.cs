/*
 * Drives the drone skill button: it loads the current drone's active-skill data, applies the
 * drone's passive effects once, and runs the cooldown and active-duration timers. Start fetches
 * PlayerData and calls GetSkillInfo. GetSkillInfo reads cooldown, duration and effect strength
 * from the uac and uac_skill tables, then applies passive, perk and health/defence buffs. A click
 * while off cooldown starts the cooldown, shows the skill effect and, for drones 101, 201, 202 and
 * 203, adds the active buff. Update removes that buff when the duration runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class DroneSkill : MonoBehaviour {

	ObscuredInt m_droneID = 0;
	ObscuredFloat m_skillCDTime = 0;
	ObscuredFloat m_skillDuration = 0;
	ObscuredFloat m_activeEffect = 0;
	ObscuredFloat m_passiveEffect = 0;
	private Image m_progress;
	private Image m_icon;
	PlayerData m_playerdata;
	private Button m_releaseButton;

	/// <summary>
	/// Remaining cooldown and remaining active time. Both count down in Update and are zero when
	/// idle.
	/// </summary>
	private ObscuredFloat m_skillCD = 0;
	private ObscuredFloat m_skillDur = 0;

	void Awake () {
		m_icon = transform.Find ("iconImage").GetComponent (typeof(Image)) as Image;
		m_progress = transform.Find ("item_progress").GetComponent (typeof(Image)) as Image;
		m_releaseButton = GetComponent (typeof(Button)) as Button;
		m_releaseButton.onClick.AddListener (ReleaseSkillClick);
	}

	private void GetSkillInfo() {
		//当前出战无人机ID
		m_droneID = SaveManager.Instance.CurDrone ();
		ObscuredString skillID = uac.Instance ().getById (m_droneID.ToString (), "uac_skill_active");

		//当前技能冷却时间
		m_skillCDTime = uac_skill.Instance().getFloatById(skillID,"uac_skill_active_cd");

		//主动技能基础持续时间
		m_skillDuration = uac_skill.Instance().getFloatById(skillID,"uac_skill_active_time");
		ObscuredInt tarUacLv = SaveManager.Instance.LoadDroneData(m_droneID);
		// Effect strength grows linearly with drone level: a step of 0.05 at level 4 gives 0.2.
		m_activeEffect = uac_skill.Instance().getFloatById(skillID,"uac_skill_active_step") * tarUacLv;
		if (m_icon != null) {
			ObscuredString skillStr = uac_skill.Instance().getById(skillID,"uac_skill_active_fight");
			m_icon.sprite = IconManager.Instance.GetSpriteByImgName(skillStr);
			m_icon.SetNativeSize();
		}

		ReleasePassiveSkill ();
		AddPerkBuff ();
		RaiseBloodAndDefense ();
	}

	private void ReleasePassiveSkill() {
		m_playerdata.AddDronePassiveBuff ();
	}

	//增加特性加成
	private void AddPerkBuff() {
		// Up to three perks are read from PlayerPrefs keys built from the drone ID and slot
		// number; for example, drone 201 slot 1 gives DronePerk2011. The first empty slot ends the
		// loop, so later slots are ignored.
		for(int i=0;i<3;i++) {
			//当前技能
			ObscuredString tarStr = PlayerPrefs.GetString (string.Format("DronePerk{0}{1}",m_droneID.ToString(),(i+1).ToString()));
			if(tarStr == null || string.IsNullOrEmpty(tarStr)) {
				break;
			}
			m_playerdata.AddDronePerkBuff(tarStr);
		}
	}

	//增加攻击与生命
	private void RaiseBloodAndDefense() {
		m_playerdata.RaiseBloodAndDefense ();
	}

	// Use this for initialization
	void Start () {
		m_playerdata = vp_GlobalEventReturn<PlayerData>.Send (EventName.GETPLAYERDATA);
		GetSkillInfo ();
		m_progress.fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// At game over both timers freeze, so the fill bar and any active buff stay as they are.
		if(PlayerDataManager.GetInstance().m_IsGameOver)
		{
			
		}
		else {
			if(m_skillCD > 0) {
				m_skillCD -= Time.deltaTime;
				// The bar empties as the cooldown ends: 4 s left of a 10 s cooldown gives 0.4.
				m_progress.fillAmount = m_skillCD/m_skillCDTime;
			}
			if(m_skillDur > 0) {
				m_skillDur -= Time.deltaTime;
				// Runs once, on the frame the duration crosses zero. The buff is removed with the
				// same strength it was added with, and the skill text and effect are hidden.
				if(m_skillDur <=0) {
					m_playerdata.AddDroneActiveBuff (false,m_activeEffect);
					vp_GlobalEvent<ObscuredBool, ObscuredString>.Send(EventName.SHOW_DRONE_SKILL_TEXT, false, string.Empty);
					vp_GlobalEvent<ObscuredBool>.Send(EventName.SHOW_DRONE_SKILL_EFFECT, false);
				}
			}
		}

	}

	private void ReleaseSkillClick() {
		if (m_skillCD > 0) {
			return;
		}
		m_skillCD = m_skillCDTime;
		//主动技能
		vp_GlobalEvent<ObscuredBool>.Send(EventName.SHOW_DRONE_SKILL_EFFECT,true);
		switch ((int)m_droneID) {
		case 201:
		case 202:
		case 203:
		case 101:
			m_skillDur = m_skillDuration;
			m_playerdata.AddDroneActiveBuff(true,m_activeEffect);
			break;
		case 204:
			RefreshAttak();
			break;
		}
	}

	public void RefreshAttak()
	{
	}

	/// <summary>
	/// Puts the full cooldown back and redraws the bar at 1.
	/// </summary>
	public void RefreshFillAmount() {
		m_skillCD = m_skillCDTime;
		m_progress.fillAmount = m_skillCD/m_skillCDTime;
	}
}

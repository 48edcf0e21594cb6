/*
 * The base screen of an asynchronous PvP mode. Awake caches its UI references once; each time the
 * screen is enabled it wires button and event listeners, requests fresh player state, and redraws
 * from data held by BaseManager. Server and BaseManager data go into the private m_ fields through
 * RefreshPlayerInfo and RefreshBaseInfo, and RefreshInterface turns those fields into texts,
 * percentages, division sprites and upgrade badges. The upgrade panel and the finance panel
 * replace each other: opening either one shifts the two energy buttons left by 67 units and
 * closing moves them back, with m_canShift recording whether that shift is applied. BaseEnergyData
 * holds the table key, cost and owned material count for one energy stone.
 */
using UnityEngine;
using UnityEngine.UI;
using pvp;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using static GameDefine;

public class BaseUI : MonoBehaviour
{
	private GameObject m_root;

	private Text m_nameText;
	private Text m_baseLvText;
	private Text m_combatPowerText;
	private Text m_baseAttackBonusText;
	private Text m_baseDefenseBonusText;
	private Text m_attackEnergyBonusText;
	private Text m_DefenseEnergyBonusText;
	private Text m_attackEnergyLvText;
	private Text m_defenseEnergyLvText;
	private Text m_rankText;
	private Text m_scoreText;
	private Text m_attackWinText;
	private Text m_attackWinRatioText;
	private Text m_defenseWinText;
	private Text m_defenseWinRatioText;
	private Text m_financeLvText;

	private Image m_baseImage;
	private Image m_divisionLogoImage;
	private Image m_divisionTypeImage;
	private Image m_divisionLvImage;
	private Image m_baseExpImage;

	private Button m_attackEnergyButton;
	private Button m_defenseEnergyButton;
	private Button m_PVP_Button;
	private Button m_shopButton;
	private Button m_weaponCompositionButton;
	private Button m_financeButton;

	private GameObject m_weaponCompositionRedGo;
	private GameObject m_netError;
	private GameObject m_logPanel;
	private GameObject m_upgradePanel;
	private GameObject m_financePanel;

	private GameObject m_attackCanUpgrade;
	private GameObject m_defenseCanUpgrade;
	private GameObject m_attackUpgradeEffect;
	private GameObject m_defenseUpgradeEffect;
	private GameObject m_financeNotice;
	/// <summary>
	/// Must be assigned on the component before Awake runs, because Awake instantiates it twice,
	/// once for each energy button.
	/// </summary>
	public GameObject EffectPrefab;

	/// <summary>
	/// Cached copies of the last player and base records; RefreshInterface reads only these fields,
	/// so they must be filled before it runs.
	/// </summary>
	private string m_name = string.Empty;
	private int m_score;
	private int m_baseExp;
	private int m_rank;
	private int m_attackWin;
	private int m_attackFail;
	private int m_defenseWin;
	private int m_defenseFail;
	private double m_attackBonus;
	private double m_defenseBonus;
	private int m_baseLevel;

	private static GlobalData.NetCallback refushCallback;
	private int m_maxShowNum = 5;
	/// <summary>
	/// True while the energy buttons sit at their normal position and may be shifted left; false
	/// once the shift has been applied.
	/// </summary>
	private bool m_canShift;

	private BaseRob m_baseRobPanel;

	/// <summary>
	/// Every reference is found by a fixed hierarchy path, so renaming or moving one of these
	/// children makes Find return null and the chained call throw.
	/// </summary>
	void Awake()
	{
		m_root = transform.Find("Panel").gameObject;
		m_nameText = transform.Find("Panel/BasePanel/InfoPanel/NamePanel/Name").GetComponent<Text>();
		m_baseLvText = transform.Find("Panel/BasePanel/InfoPanel/NamePanel/BaseLevel").GetComponent<Text>();
		m_combatPowerText = transform.Find("Panel/BasePanel/InfoPanel/DataPanel/CombatPower").GetComponent<Text>();
		m_baseAttackBonusText = transform.Find("Panel/BasePanel/InfoPanel/DataPanel/BaseAttackBonus").GetComponent<Text>();
		m_baseDefenseBonusText = transform.Find("Panel/BasePanel/InfoPanel/DataPanel/BaseDefenseBonus").GetComponent<Text>();
		m_attackEnergyBonusText = transform.Find("Panel/BasePanel/InfoPanel/DataPanel/EnergyAttackBonus").GetComponent<Text>();
		m_DefenseEnergyBonusText = transform.Find("Panel/BasePanel/InfoPanel/DataPanel/EnergyDefenseBonus").GetComponent<Text>();
		m_attackEnergyLvText = transform.Find("Panel/AttackEnergyButton/Level").GetComponent<Text>();
		m_defenseEnergyLvText = transform.Find("Panel/DefenseEnergyButton/Level").GetComponent<Text>();
		m_rankText = transform.Find("Panel/BasePanel/DivisionPanel/Rank").GetComponent<Text>();
		m_scoreText = transform.Find("Panel/BasePanel/DivisionPanel/ScoreText").GetComponent<Text>();
		m_attackWinText = transform.Find("Panel/LogPanel/ReportPanel/AttackWin").GetComponent<Text>();
		m_attackWinRatioText = transform.Find("Panel/LogPanel/ReportPanel/AttackWinRatio").GetComponent<Text>();
		m_defenseWinText = transform.Find("Panel/LogPanel/ReportPanel/DefenseWin").GetComponent<Text>();
		m_defenseWinRatioText = transform.Find("Panel/LogPanel/ReportPanel/DefenseWinRatio").GetComponent<Text>();
		m_financeLvText = transform.Find("Panel/FinanceButton/LvText").GetComponent<Text>();

		m_baseImage = transform.Find("Panel/BasePanel").GetComponent<Image>();
		m_divisionLogoImage = transform.Find("Panel/BasePanel/DivisionPanel/DivisionLogo").GetComponent<Image>();
		m_divisionTypeImage = transform.Find("Panel/BasePanel/DivisionPanel/DivisionType").GetComponent<Image>();
		m_divisionLvImage = transform.Find("Panel/BasePanel/DivisionPanel/DivisionLv").GetComponent<Image>();
		m_baseExpImage = transform.Find("Panel/BasePanel/InfoPanel/NamePanel/BaseExp").GetComponent<Image>();

		m_attackEnergyButton = transform.Find("Panel/AttackEnergyButton").GetComponent<Button>();
		m_defenseEnergyButton = transform.Find("Panel/DefenseEnergyButton").GetComponent<Button>();
		m_PVP_Button = transform.Find("Panel/LogPanel/PVP_Button").GetComponent<Button>();
		m_shopButton = transform.Find("Panel/HonorShopButton").GetComponent<Button>();
		m_weaponCompositionButton = transform.Find("Panel/WeaponCompositionButton").GetComponent<Button>();
		m_financeButton = transform.Find("Panel/FinanceButton").GetComponent<Button>();

		m_netError = transform.Find("Panel/LogPanel/NetError").gameObject;
		m_logPanel = transform.Find("Panel/LogPanel").gameObject;
		m_upgradePanel = transform.Find("Panel/UpgradePanel").gameObject;
		m_financePanel = transform.Find("Panel/FinancePanel").gameObject;

		m_attackCanUpgrade = transform.Find("Panel/AttackEnergyButton/AttackCanUpgrade").gameObject;
		m_defenseCanUpgrade = transform.Find("Panel/DefenseEnergyButton/DefenseCanUpgrade").gameObject;
		m_financeNotice = transform.Find("Panel/FinanceButton/FinanceNotice").gameObject;
		// Each effect instance is parented to its energy button and placed 16 units toward the
		// camera on z, so it draws in front of the button.
		m_attackUpgradeEffect = GameObject.Instantiate(EffectPrefab)as GameObject;
		m_attackUpgradeEffect.transform.SetParent(m_attackEnergyButton.transform);
		m_attackUpgradeEffect.transform.localPosition = new Vector3(0, 0, -16);
		m_defenseUpgradeEffect = GameObject.Instantiate(EffectPrefab)as GameObject;
		m_defenseUpgradeEffect.transform.SetParent(m_defenseEnergyButton.transform);
		m_defenseUpgradeEffect.transform.localPosition = new Vector3(0, 0, -16);

		m_baseRobPanel = transform.Find("Panel/LogPanel").GetComponent<BaseRob>();
		PvpNetManager.Instance.NetGetGunGebris(_Status =>
		{
		});
	}

	/// <summary>
	/// Listeners are added here and removed in OnDisable, so each enable is matched by one set of
	/// registrations and clicks do not fire twice.
	/// </summary>
	void OnEnable()
	{
		// Hides whichever menu was current and makes this screen the current one, so MainFunc's
		// back logic returns from here.
		if (MainFunc.m_currentMenu != gameObject)
		{
			MainFunc.m_currentMenu.SetActive(false);
			MainFunc.m_currentMenu = gameObject;
		}

		HonorShopManager.Instance.SetGoodsBuyNum();

		// Draws right away from what BaseManager already holds and also asks the server for a new
		// player state.
		RefreshBaseData();
		m_netError.SetActive(false);
		m_logPanel.SetActive(true);
		m_upgradePanel.SetActive(false);
		m_financePanel.SetActive(false);
		// Resets the shift flag because both side panels start closed.
		m_canShift = true;
        m_attackEnergyButton.onClick.AddListener(() => { OpenUpgradePanel(BaseManager.EnergyType.AttackEnergy); });
		m_defenseEnergyButton.onClick.AddListener(() => { OpenUpgradePanel(BaseManager.EnergyType.DefenseEnergy); });
		m_PVP_Button.onClick.AddListener(GotoPVP);
		m_financeButton.onClick.AddListener(OpenFinancePanel);
		m_shopButton.onClick.AddListener(GetPlayerInfo);
		vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, OnBackMain);
		vp_TargetEvent<int>.Register(transform, EventName.REFRESH_FINANCE_LEVEL, RefreshFinanceLevel);
		vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, OnDataChange);
		m_attackUpgradeEffect.SetActive(false);
		m_defenseUpgradeEffect.SetActive(false);
	}

	/// <summary>
	/// Also clears the weapon composition button, which nothing in this class registers; the effect
	/// objects are checked for null before they are hidden.
	/// </summary>
	void OnDisable()
	{
		m_attackEnergyButton.onClick.RemoveAllListeners();
		m_defenseEnergyButton.onClick.RemoveAllListeners();
		m_PVP_Button.onClick.RemoveAllListeners();
		m_financeButton.onClick.RemoveAllListeners();
		m_shopButton.onClick.RemoveAllListeners();
		m_weaponCompositionButton.onClick.RemoveAllListeners();
		vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, OnBackMain);
		vp_TargetEvent<int>.Unregister(transform, EventName.REFRESH_FINANCE_LEVEL, RefreshFinanceLevel);
		vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, OnDataChange);
		if(m_attackUpgradeEffect != null)
		{
			m_attackUpgradeEffect.SetActive(false);
		}

		if(m_defenseUpgradeEffect != null)
		{
			m_defenseUpgradeEffect.SetActive(false);
		}
	}

	/// <summary>
	/// Runs on PLAYERDATACHANGE: it re-reads both stones' material counts from the inventory so
	/// that the badges and the upgrade panel show current amounts.
	/// </summary>
	private void OnDataChange()
	{
		BaseManager.Instance.AttackEnergy.MaterialNum = ItemManager.instance.getItemNumById(BaseManager.Instance.AttackEnergy.MaterialID);
		BaseManager.Instance.DefenseEnergy.MaterialNum = ItemManager.instance.getItemNumById(BaseManager.Instance.DefenseEnergy.MaterialID);
		RefreshInterface();
		// If BaseUpgrade's m_root is still null, its Awake is called by hand, so
		// RefreshEnergyStone works on an initialised component even when the panel was never
		// active.
		if(m_upgradePanel.transform.GetComponent<BaseUpgrade>().m_root == null)
		{
			m_upgradePanel.transform.GetComponent<BaseUpgrade>().Awake();
		}
		
		m_upgradePanel.transform.GetComponent<BaseUpgrade>().RefreshEnergyStone(BaseManager.Instance.BaseEnergyType);
	}

	/// <summary>
	/// If the PvP canvas exists and is hidden, it swaps back to that canvas in mode-choice state;
	/// otherwise it goes back through MainFunc and clears the rob log. In both paths, shifted
	/// buttons are moved back first.
	/// </summary>
	public void OnBackMain()
	{

		if (MainFunc.m_PVPCanvas && !MainFunc.m_PVPCanvas.activeInHierarchy)
		{
			if(m_canShift == false)
			{
				ShiftPosition(false);
			}
			MainFunc.m_currentMenu.SetActive(false);
			MainFunc.m_PVPCanvas.SetActive(true);
			gameObject.SetActive(false);
			MainFunc.m_currentMenu = MainFunc.m_PVPCanvas;
			MainFunc.m_PVPCanvas.GetComponent<PVP_UI>().ChooseMode(true);
            DataReportManager.instance.ReportEnterReset();
        }
		else
		{
			MainFunc.back();
			m_baseRobPanel.ClearLog();
			if(m_canShift == false)
			{
				ShiftPosition(false);
			}
        }
	}

	/// <summary>
	/// Closing the finance panel first puts the buttons back and sets m_canShift true, so the
	/// following ShiftPosition(true) applies exactly one shift. If the upgrade panel is already
	/// open and the other energy is clicked, m_canShift is false and the buttons stay where they
	/// are.
	/// </summary>
	private void OpenUpgradePanel(BaseManager.EnergyType _type)
	{
		if (m_financePanel.activeInHierarchy)
		{
			CloseFinancePanel();
		}
		// Records the chosen energy in BaseManager; UpgradeRefresh later reads it to pick which
		// button plays the effect.
		BaseManager.Instance.BaseEnergyType = _type;
		m_upgradePanel.SetActive(true);
		m_upgradePanel.transform.GetComponent<BaseUpgrade>().RefreshEnergyStone(_type);
		
		ShiftPosition(true);
	}

	public void CloseUpgradePanel()
	{
		m_upgradePanel.SetActive(false);
		m_baseRobPanel.SwitchLogoState(true);
		// The flag is set before ShiftPosition(false) because that call moves the buttons but
		// never touches the flag.
		m_canShift = true;
		ShiftPosition(false);
	}

    private void GotoPVP()
    {
		MainFunc.back();
		// MainFunc.back runs in every case; the sound and the two events are sent only when mode
		// 201's LockState is not -1.
		if (SaveManager.Instance.ModeGroup[201].LockState != -1)
        {
            AudioMusicManager.PlayEffectByID("UI_button");
            vp_GlobalEvent<EN_MODETYPE>.Send(EventName.MAINUI_ANIM, EN_MODETYPE.E_PvpAsyn);
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
        }
	}

	/// <summary>
	/// Plays the level-up effect on the button of the energy that was last opened in the upgrade
	/// panel; for any other value upgradeEffect stays null and nothing plays. It then redraws and
	/// updates the saved notice flag.
	/// </summary>
	public void UpgradeRefresh()
	{
		ParticleSystem upgradeEffect = null;
		
		switch(BaseManager.Instance.BaseEnergyType)
	    {
		    case BaseManager.EnergyType.AttackEnergy:
				m_attackUpgradeEffect.gameObject.SetActive(true);
			    upgradeEffect = m_attackUpgradeEffect.GetComponentInChildren<ParticleSystem>();
			    break;

		    case BaseManager.EnergyType.DefenseEnergy:
				m_defenseUpgradeEffect.gameObject.SetActive(true);
			    upgradeEffect = m_defenseUpgradeEffect.GetComponentInChildren<ParticleSystem>();
			    break;
	    }

		if(upgradeEffect != null)
		{
			upgradeEffect.Play();
		}

	    AudioMusicManager.PlayEffectByID("UI_levelup_wpn", audio);
		RefreshInterface();
		GlobalShowUpgradeNotice();
	}

	private void RefreshInterface()
	{
		m_nameText.text = m_name;
		// The level is derived again from experience on every call and cached, because the two
		// bonus lookups below use it as their table key.
		m_baseLevel = PVP_PublicMethod.GetBaseLevel(m_baseExp);
		m_baseLvText.text = m_baseLevel.ToString();
		m_combatPowerText.text = PVP_PublicMethod.GetFightCapital().ToString();
		m_baseExpImage.fillAmount = BaseManager.Instance.ImageFillAmount(m_baseLevel, m_baseExp);

		// Table values are fractions scaled to percent, so a stored 0.25 shows as "+25%".
		m_baseAttackBonusText.text = string.Format("+{0}%", PVP_base_level.Instance().getFloatById((m_baseLevel).ToString(), "atk_extra") * 100);
		m_baseDefenseBonusText.text = string.Format("+{0}%", PVP_base_level.Instance().getFloatById((m_baseLevel).ToString(), "defense_extra") * 100);
		m_attackEnergyBonusText.text = string.Format("+{0}%", PVP_energy_promote.Instance().getFloatById(BaseManager.Instance.AttackEnergy.EnergyID, "promote_number") * 100);
		m_DefenseEnergyBonusText.text = string.Format("+{0}%", PVP_energy_promote.Instance().getFloatById(BaseManager.Instance.DefenseEnergy.EnergyID, "promote_number") * 100);
		
		// BaseData receives the server's bonus values, not the table values shown just above.
		BaseData.Instance.BaseAttackBonus = (float)m_attackBonus;
		BaseData.Instance.BaseDefenseBonus = (float)m_defenseBonus;

		m_rankText.text = m_rank.ToString();
		m_scoreText.text = m_score.ToString();
		m_attackWinText.text = string.Format("进攻战绩：{0}胜{1}负", m_attackWin, m_attackFail);
		m_defenseWinText.text = string.Format("防守战绩：{0}胜{1}负", m_defenseWin, m_defenseFail);

		// Guards the division when no attacks have been played. The ratio is truncated, so 2 wins
		// and 1 loss gives 66.66… and shows 66%.
		if(m_attackWin + m_attackFail == 0)
		{
			m_attackWinRatioText.text = string.Format("胜率：{0}%", 0);
		}
		else
		{
			m_attackWinRatioText.text = string.Format("胜率：{0}%", (int)((float)m_attackWin / (float)(m_attackWin + m_attackFail) * 100));
		}

		if(m_defenseWin + m_defenseFail == 0)
		{
			m_defenseWinRatioText.text = string.Format("胜率：{0}%", 0);
		}
		else
		{
			m_defenseWinRatioText.text = string.Format("胜率：{0}%", (int)((float)m_defenseWin / (float)(m_defenseWin + m_defenseFail) * 100));
		}

		m_attackEnergyLvText.text = string.Format("等级.{0}", PVP_energy_promote.Instance().getIntById(BaseManager.Instance.AttackEnergy.EnergyID, "energy_level"));
		m_defenseEnergyLvText.text = string.Format("等级.{0}", PVP_energy_promote.Instance().getIntById(BaseManager.Instance.DefenseEnergy.EnergyID, "energy_level"));

		// Each ShowUpgradeNotice call that returns true also saves notice state 1.
		m_attackCanUpgrade.SetActive(ShowUpgradeNotice(BaseManager.Instance.AttackEnergy));
		m_defenseCanUpgrade.SetActive(ShowUpgradeNotice(BaseManager.Instance.DefenseEnergy));
		RefreshDivision();
	}

	private void RefreshDivision()
	{
		// Score maps to a division index, and that one index selects all three sprites, so they
		// always agree.
		int division = PVP_PublicMethod.GetDivision(m_score);
		m_divisionLogoImage.sprite = PVP_PublicMethod.GetDivisionLogo(division);
		m_divisionTypeImage.sprite = PVP_PublicMethod.GetDivisionType(division);
		m_divisionLvImage.sprite = PVP_PublicMethod.GetDivisionTLv(division);
	}

	/// <summary>
	/// Returns true only when the stone has a next level (cost_id is not -1) and the owned material
	/// count is at least the cost; in that case it also saves notice state 1. It never saves 0.
	/// </summary>
	private bool ShowUpgradeNotice(BaseEnergyData _energy)
	{
		int costID = PVP_energy_promote.Instance().getIntById(_energy.EnergyID, "cost_id");

		if(costID == -1)//已等级上限
		{
			return false;
		}

		if(_energy.MaterialNum < _energy.CostNum)//材料不足
		{
			return false;
		}
	    
		SaveManager.Instance.SaveNotice(1);
	    return true;
	}

	/// <summary>
	/// Saves state 0 only when both energies are short of material; if either has enough, it saves
	/// 1. It compares counts only.
	/// </summary>
	private void GlobalShowUpgradeNotice()
	{
		if(BaseManager.Instance.AttackEnergy.MaterialNum < BaseManager.Instance.AttackEnergy.CostNum 
		   && BaseManager.Instance.DefenseEnergy.MaterialNum < BaseManager.Instance.DefenseEnergy.CostNum)
		{
            SaveManager.Instance.SaveNotice(0);
        }
        else
        {
            SaveManager.Instance.SaveNotice(1);
        }
    }
	/// <summary>
	/// Hides both upgrade effects before leaving, then opens the shop with argument 2.
	/// </summary>
	private void GetPlayerInfo()
	{
		AudioMusicManager.PlayEffectByID("UI_button");
		if(m_attackUpgradeEffect != null)
		{
			m_attackUpgradeEffect.SetActive(false);
		}

		if(m_defenseUpgradeEffect != null)
		{
			m_defenseUpgradeEffect.SetActive(false);
		}
		MainFunc.GotoNewShop(2);
    }

	/// <summary>
	/// With true, the buttons move 67 units left only when m_canShift is set, and the flag is then
	/// cleared; with false, they always move 67 right. For example, opening and then closing the
	/// upgrade panel nets zero movement.
	/// </summary>
	private void ShiftPosition(bool _shift)
	{
		if(_shift && m_canShift)
		{
			((RectTransform)m_attackEnergyButton.transform).anchoredPosition3D += new Vector3(-67, 0, 0);
			((RectTransform)m_defenseEnergyButton.transform).anchoredPosition3D += new Vector3(-67, 0, 0);
			m_canShift = false;
		}
		else if(_shift == false)
		{
			((RectTransform)m_attackEnergyButton.transform).anchoredPosition3D += new Vector3(67, 0, 0);
			((RectTransform)m_defenseEnergyButton.transform).anchoredPosition3D += new Vector3(67, 0, 0);
		}
	}

	/// <summary>
	/// Closing the upgrade panel first restores the button position, so this panel's shift starts
	/// from the normal place; the finance badge is hidden once the panel is opened.
	/// </summary>
	private void OpenFinancePanel()
	{
		if(m_upgradePanel.activeInHierarchy)
		{
			CloseUpgradePanel();
		}
		m_financePanel.SetActive(true);
		RefreshFinanceNotice(false);
		ShiftPosition(true);
	}

	public void CloseFinancePanel()
	{
		m_financePanel.SetActive(false);
		m_baseRobPanel.SwitchLogoState(true);
		m_canShift = true;
		ShiftPosition(false);
	}

	private void RefreshFinanceNotice(bool _show)
	{
		m_financeNotice.SetActive(_show);
	}

	/// <summary>
	/// Receives the level through the REFRESH_FINANCE_LEVEL event that OnEnable registers.
	/// </summary>
	private void RefreshFinanceLevel(int _level)
	{
		m_financeLvText.text = "LV." + _level.ToString();
	}

	#region GetBaseData
	/// <summary>
	/// GetPlayerState sends a request whose reply, handled in OnGetPlayerState, repeats the refresh
	/// steps with the new player record; the steps after it draw from BaseManager's current data.
	/// </summary>
	private void RefreshBaseData()
	{
		GetPlayerState();
		RefreshPlayerInfo(BaseManager.Instance.PlayerInfo);
		RefreshBaseInfo(BaseManager.Instance.BaseInfo);
		RefreshRobbedNotice(BaseManager.Instance.RobberData);
		RefreshFinanceInfo(BaseManager.Instance.BaseFinanceInfo);
		RefreshInterface();
		GlobalShowUpgradeNotice();
	}
	#endregion

    #region Net
	//获取基地数据
    private void GetPlayerState()
    {
        NetUtil.Instance.GetPlayerState(OnGetPlayerState);
    }

    /// <summary>
    /// A null deserialization result leaves the screen unchanged. Only PlayerInfo is replaced; the
    /// base, robber and finance data are read again from BaseManager as they are.
    /// </summary>
    private void OnGetPlayerState(uint _cmd, byte[] _content)
    {
        GetPlayerStateRes t_res = Network.PackCodec.Deserialize<GetPlayerStateRes>(_content);
        if (t_res != null)
        {
			BaseManager.Instance.PlayerInfo = t_res.player;
			RefreshPlayerInfo(BaseManager.Instance.PlayerInfo);
			RefreshBaseInfo(BaseManager.Instance.BaseInfo);
			RefreshRobbedNotice(BaseManager.Instance.RobberData);
			RefreshFinanceInfo(BaseManager.Instance.BaseFinanceInfo);
			RefreshInterface();
		}
    }
    #endregion

	private void RefreshPlayerInfo(UserInfo _info)
	{
		//玩家数据
		m_name = _info.name;
		m_score = _info.score;
		// The server rank is shifted by one before display, so a received 0 shows as 1.
		m_rank = _info.rank + 1;
		BaseData.Instance.PlayerRank = m_rank;
		m_attackWin = _info.win;
		m_attackFail = _info.failed;
		m_defenseWin = _info.defend_win;
		m_defenseFail = _info.defend_failed;
		m_attackBonus = _info.atk_extra;
		m_defenseBonus = _info.defense_extra;

		BaseManager.Instance.PlunderNumber = _info.rob_max;
		// Stored as 5 minus rob_base_max, so a value of 2 gives 3.
		BaseManager.Instance.BaseRobNumber = 5 - _info.rob_base_max;
	}

	/// <summary>
	/// Expects at least two stones, index 0 for attack and 1 for defense; fewer would throw on the
	/// index.
	/// </summary>
	private void RefreshBaseInfo(BaseInfo _info)
	{
        m_baseExp = (int)_info.exp;

        // Only on the first entry is the development data reported and the current level saved as
        // the baseline.
        if (SaveManager.Instance.IsFirstEnterBase())
        {
            DataReportManager.instance.BaseDevelopment(PVP_PublicMethod.GetBaseLevel((int)_info.exp),_info.stone_list[0].level);
            SaveManager.Instance.SaveFirstEnterBase();
            SaveManager.Instance.SetBaseLevel(PVP_PublicMethod.GetBaseLevel((int)_info.exp));
        }

        // The saved level is only raised, never lowered.
        if (PVP_PublicMethod.GetBaseLevel((int)_info.exp) > SaveManager.Instance.GetBaseLevel())
        {
            SaveManager.Instance.SetBaseLevel(PVP_PublicMethod.GetBaseLevel((int)_info.exp));
        }

		BaseManager.Instance.AttackEnergy.SetData(_info.stone_list[0], _info.stone_cost_list);
		BaseManager.Instance.DefenseEnergy.SetData(_info.stone_list[1], _info.stone_cost_list);
	}

	/// <summary>
	/// The first entry with robstate 0 triggers the popup and the event and switches the logo off;
	/// with no such entry, or an empty list, the logo is switched on.
	/// </summary>
	private void RefreshRobbedNotice(List<RobBaseInfo> _robber)
	{
		bool switchLogo = true;
		for (int i = 0; i < _robber.Count; i++)
		{
			if(_robber[i].robstate == 0)//正在被洗劫
			{
				PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_RobbedNoticeBoard, true);
				vp_GlobalEvent<List<RobBaseInfo>>.Send(EventName.BASE_ROBBED_NOTICE, _robber);
                switchLogo = false;
                break;
			}
		}
        m_baseRobPanel.SwitchLogoState(switchLogo);
    }

	/// <summary>
	/// The badge shows as soon as any entry has a non-zero cur_value, and the loop stops there. If
	/// all values are zero it is hidden, and with an empty list it keeps its previous state.
	/// </summary>
	private void RefreshFinanceInfo(BaseManager.BaseFinance _financeInfo)
	{
		m_financePanel.GetComponent<BaseFinance>().GetData(_financeInfo.Level, _financeInfo.LevelUpCost, _financeInfo.FinancialInfo);
		m_financeLvText.text = "LV." + _financeInfo.Level;

		for (int i = 0; i < _financeInfo.FinancialInfo.Count; i++)
		{
			if (_financeInfo.FinancialInfo[i].cur_value != 0)
			{
				RefreshFinanceNotice(true);
				break;
			}
			else
			{
				RefreshFinanceNotice(false);
			}
		}
	}
}

/// <summary>
/// Data for one energy stone. EnergyID is the row key into the PVP_energy_promote table, and
/// CostNum is the material needed for the next level.
/// </summary>
public class BaseEnergyData
{
	public int MaterialNum;
	public int CostNum;
	public int MaterialID;
	public int MaterialType;

	public string EnergyID = "11";

	public void SetData(EnergyStone _stone, List<EnergyStoneCost> _stoneCost)
	{
		// The key is the stone id times 100 plus its level, so id 2 at level 5 gives "205".
		EnergyID = (_stone.id * 100 + _stone.level).ToString();
		CostNum = PVP_energy_promote.Instance().getIntById(EnergyID, "cost_number");

		// The material fields come from the EnergyID row; with an empty _stoneCost they keep their
		// previous values.
		for (int i = 0; i < _stoneCost.Count; i++)
		{
			MaterialID = PVP_energy_promote.Instance().getIntById(EnergyID, "cost_id");
			MaterialType = PVP_energy_promote.Instance().getIntById(EnergyID, "cost_type");
			MaterialNum = ItemManager.instance.getItemNumById(MaterialID);
		}
	}

	/// <summary>
	/// After a level-up, EnergyID and CostNum take the new level's row, while the material and the
	/// amount to deduct come from the previous level's row. For example, id 2 at level 6 reads
	/// "205" for the deduction.
	/// </summary>
	public void UpgradeRefresh(EnergyStone _stone, List<EnergyStoneCost> _stoneCost)
	{
		EnergyID = (_stone.id * 100 + _stone.level).ToString();
		CostNum = PVP_energy_promote.Instance().getIntById(EnergyID, "cost_number");
		string lastEnergyID = (_stone.id * 100 + (_stone.level - 1)).ToString();
		int costNum = PVP_energy_promote.Instance().getIntById(lastEnergyID, "cost_number");

		for (int i = 0; i < _stoneCost.Count; i++)
		{
			MaterialID = PVP_energy_promote.Instance().getIntById(lastEnergyID, "cost_id");
			MaterialType = PVP_energy_promote.Instance().getIntById(lastEnergyID, "cost_type");

			// Only a cost entry that matches both id and type removes material. It is given a
			// negative count and the owned total is read again afterward.
			if(_stoneCost[i].id == MaterialID && _stoneCost[i].type == MaterialType)
			{
				ObjectInfo t_costInfo = new ObjectInfo();
				t_costInfo.objectId = MaterialID;
				t_costInfo.objectType = (EN_ObjectType)MaterialType;
				t_costInfo.objectNum = -costNum;
				AddObjectManager.Instance.AddObjectByObjectInfo(t_costInfo, 50);
				MaterialNum = ItemManager.instance.getItemNumById(MaterialID);
				break;
			}
		}
	}
}

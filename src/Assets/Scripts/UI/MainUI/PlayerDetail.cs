/*
 * Fills the character details board each time it is enabled. It shows a combat total summed from
 * equipped weapons, hero equipment and the hero level table. It also shows the hero's total stats
 * and play statistics taken from game data and save data. Crit, weapon and item power values
 * appear as percentages. Every refresh shows the property panel, and ShowCurInfo switches between
 * it and the statistics panel.
 */
using UnityEngine;
using UnityEngine.UI;
using static GameDefine;
using System.Text;

/// <summary>
/// 玩家详情，角色详情
/// </summary>
public class PlayerDetail : MonoBehaviour 
{
	/// <summary>
	/// Holds the last id passed to ShowCurInfo: 0 is the property panel and 1 the statistics panel.
	/// </summary>
	private int curInfoId = 0;
	
	private Transform m_properPanel;
	private Transform m_statisPanel;
	
	private Text m_fightInfoText;
	
	private Text m_hpGreenInfo;
	private Text m_defenseGreenInfo;
	private Text m_speedGreenInfo;
	private Text m_criGreenInfo;
	private Text m_weapenGreenInfo;
	private Text m_itemPowerGreenInfo;
	private Text m_itemCdGreenInfo;
	
	private Text m_killGreenInfo;
	private Text m_headShootGreenInfo;
	private Text m_levelStarGreenInfo;
	private Text m_passLevelGreenInfo;
	private Text m_maxLevelGreenInfo;
	private Text m_levelFailGreenInfo;
	private Text m_maxKillGreenInfo;
	
	void Awake()
	{
		m_properPanel = transform.Find("roleInfoBoard/PanelPropertyInfo");
		m_statisPanel = transform.Find("roleInfoBoard/PanelStatisInfo");
		
		m_fightInfoText = transform.Find("roleInfoBoard/fightInfoText").GetComponent<Text>();
		
		m_hpGreenInfo = transform.Find("roleInfoBoard/PanelPropertyInfo/TextHp/hpInfoPanel/greenInfo").GetComponent<Text>();
		
		m_defenseGreenInfo = transform.Find("roleInfoBoard/PanelPropertyInfo/TextDef/defenseInfoPanel/greenInfo").GetComponent<Text>();
		
		m_speedGreenInfo = transform.Find("roleInfoBoard/PanelPropertyInfo/TextSpeed/moveInfoPanel/greenInfo").GetComponent<Text>();
		
		m_criGreenInfo = transform.Find("roleInfoBoard/PanelPropertyInfo/TextCri/criInfoPanel/greenInfo").GetComponent<Text>();
		
		m_weapenGreenInfo = transform.Find("roleInfoBoard/PanelPropertyInfo/TextWapenHurt/weapenhurtPanel/greenInfo").GetComponent<Text>();
		
		m_itemPowerGreenInfo = transform.Find("roleInfoBoard/PanelPropertyInfo/TextItemPower/itemPowerPanel/greenInfo").GetComponent<Text>();
			
		m_itemCdGreenInfo = transform.Find("roleInfoBoard/PanelPropertyInfo/TextItemCd/itemCdPanel/greenInfo").GetComponent<Text>();
		
		
		m_killGreenInfo = transform.Find("roleInfoBoard/PanelStatisInfo/TextKill/killInfoPanel/greenInfo").GetComponent<Text>();
		
		m_headShootGreenInfo = transform.Find("roleInfoBoard/PanelStatisInfo/TextHeadShoot/headShootInfoPanel/greenInfo").GetComponent<Text>();
		
		m_levelStarGreenInfo = transform.Find("roleInfoBoard/PanelStatisInfo/TextLevelStar/levelStarInfoPanel/greenInfo").GetComponent<Text>();
		
		m_passLevelGreenInfo = transform.Find("roleInfoBoard/PanelStatisInfo/TextPassLevel/passLeveltPanel/greenInfo").GetComponent<Text>();
		
		m_maxLevelGreenInfo = transform.Find("roleInfoBoard/PanelStatisInfo/TextMaxLevel/maxLevelPanel/greenInfo").GetComponent<Text>();
			
		m_levelFailGreenInfo = transform.Find("roleInfoBoard/PanelStatisInfo/TextLevelFail/levelFailPanel/greenInfo").GetComponent<Text>();
		
		m_maxKillGreenInfo = transform.Find("roleInfoBoard/PanelStatisInfo/TextMaxKill/maxKillPanel/greenInfo").GetComponent<Text>();
	}
	void OnEnable()
	{
		UpdateUI();
	}
	
	public void UpdateUI()
	{
		var pd = PlayerDataManager.GetInstance();
		
		StringBuilder sb = new StringBuilder();
		
		// Slots whose wpn_ID is not positive add nothing, and neither does the hero equipment when
		// hero_ID is 0.
		float tmpCombat = 0f;
		if((int)PlayerDataManager.GetInstance().m_weaponData[0].wpn_ID > 0)
		{
			tmpCombat += (float)PlayerDataManager.GetInstance().m_weaponData[0].Weapon_all_combat;
		}
		if((int)PlayerDataManager.GetInstance().m_weaponData[1].wpn_ID > 0)
		{
			tmpCombat += (float)PlayerDataManager.GetInstance().m_weaponData[1].Weapon_all_combat;
		}
		if((int)PlayerDataManager.GetInstance().m_weaponData[2].wpn_ID > 0)
		{
			tmpCombat += (float)PlayerDataManager.GetInstance().m_weaponData[2].Weapon_all_combat;
		}
		if((int)PlayerDataManager.GetInstance().m_playerData.hero_ID != 0)
		{
			tmpCombat += (float)PlayerDataManager.GetInstance().m_playerData.hero_Equip_combat_add;
		}
		
		// The table key is hero id times 1000 plus level, e.g. hero 3 at level 12 gives 3012.
		var hero_lvlId = (int)PlayerDataManager.GetInstance().m_playerData.hero_ID * 1000 + (int)PlayerDataManager.GetInstance().m_playerData.hero_cur_level;
		var _id = hero_lvlId.ToString();
		tmpCombat += hero_up.Instance().getIntById(_id,"hero_combat_add");
		
		m_fightInfoText.text = tmpCombat.ToString();
		
		m_hpGreenInfo.text = pd.m_playerData.hero_total_HP.ToString();
		
		m_defenseGreenInfo.text = pd.m_playerData.hero_total_def.ToString();
		
		m_speedGreenInfo.text = pd.m_playerData.hero_total_speed.ToString();
		
		// Stored as a fraction and shown as a percentage, e.g. 0.25 becomes 25%.
		sb.AppendFormat((pd.m_playerData.hero_total_crit*100).ToString());
		sb.Append("%");
		m_criGreenInfo.text = sb.ToString();
		// The builder is emptied between values so each text gets only its own number.
		sb.Remove(0,sb.Length);
		
		sb.Append((pd.m_playerData.hero_total_wpn*100).ToString());
		sb.Append("%");
		m_weapenGreenInfo.text = sb.ToString();
		sb.Remove(0,sb.Length);
		
		sb.Append((pd.m_playerData.hero_total_item_power*100).ToString());
		sb.Append("%");
		m_itemPowerGreenInfo.text = sb.ToString();
		
		// A negative cooldown is shown as its magnitude, e.g. -0.2 shows as 0.2.
		float itemCd  = pd.m_playerData.hero_total_item_cool;
		if (itemCd < 0) {
				itemCd *= -1;
		}
		
		sb.Remove(0,sb.Length);
		sb.Append(itemCd.ToString());
		m_itemCdGreenInfo.text = sb.ToString();
		
		m_killGreenInfo.text = pd.P_gameData.m_KillNum.ToString();
		
		m_headShootGreenInfo.text = pd.P_gameData.m_HeadShootNum.ToString();
		
		m_levelStarGreenInfo.text = SaveManager.Instance.GetAllStarCount().ToString();
		
		m_passLevelGreenInfo.text = SaveManager.loadSuccessNum().ToString();
		
		var maxCurLvl = 0;
		int[] storages = SaveManager.Instance.loadLevelStatus ();
		// Scans level status slots from 39 down to 0 and takes the highest non-zero one, counted
		// from 1. If index 4 is the last non-zero entry, maxCurLvl is 5; if all entries are zero,
		// it stays 0.
		for (var i = 39; i >= 0; i--) 
		{
			if (storages[i] != 0)
			{
				maxCurLvl = i+1;
				break;
			}
		}
		
		var lvlid = GlobalLevelData.GetAdventrureLevelId(maxCurLvl);
		var lvlName = level.Instance().getById(lvlid,"name");
		// Keeps only the text before the first space in the level name. A name with no space is
		// shown whole.
		var index = lvlName.IndexOf(' ');
		if (index >= 0)
		{
			lvlName = lvlName.Remove(index);
		}
		m_maxLevelGreenInfo.text = lvlName;
		
		m_levelFailGreenInfo.text = SaveManager.loadFailNum().ToString();
		
		m_maxKillGreenInfo.text = SaveManager.loadCommboNum().ToString();
		
		// Each refresh returns the board to the property panel.
		ShowCurInfo(0);
	}
	
	public void ShowCurInfo(int id)
	{
		curInfoId = id;
		// Ids other than 0 and 1 are stored but leave both panels as they are.
		switch(curInfoId)
		{
			case 0:
				m_properPanel.gameObject.SetActive(true);
				m_statisPanel.gameObject.SetActive(false);
				break;
			case 1:
				m_statisPanel.gameObject.SetActive(true);
				m_properPanel.gameObject.SetActive(false);
				break;
		}	
	}
	
	
}

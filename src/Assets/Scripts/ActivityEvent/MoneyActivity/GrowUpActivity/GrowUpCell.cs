/*
 * Drives one milestone row of the growth-fund list. The panel calls SetData and then UpdateUI with
 * the row index, and the cell shows its award and level and enables its claim button only when the
 * shared GrowUpActivity state allows it. The cell listens for MONEY_ACTIVITY_UPDATE_UI while it is
 * alive, and claiming updates the shared statics and notifies all cells.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrowUpCell : MonoBehaviour {

	/// <summary>
	/// Row index into GrowUpActivity.m_isGetReward. It stays -1 until UpdateUI sets it.
	/// </summary>
	private int m_cellTag = -1;
	private int m_level;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_diamond = 0;
	private bool m_isGet = false;
	private Text m_number;
	private Text m_info;
	private Button m_enter;
	private Button m_enterGray;
	private GameObject m_objGray1;
	private GameObject m_objGray2;
	void Awake () {
		m_number = transform.Find("number").GetComponent<Text>();
		m_info = transform.Find("info").GetComponent<Text>();
		m_enter = transform.Find("enter").GetComponent<Button>();
		m_enterGray = transform.Find("enter_gray").GetComponent<Button>();
		m_objGray1 = this.transform.Find("enter_gray/enterTextImg_gray").gameObject;
			m_objGray2 = this.transform.Find("enter_gray/enterTextImg_yes").gameObject;
		m_enterGray.interactable = false;
		vp_GlobalEvent.Register(EventName.MONEY_ACTIVITY_UPDATE_UI, UpdateBtn);
	}
	void OnDestroy () {
		// Unregistering stops the global event from calling into a destroyed cell.
		vp_GlobalEvent.Unregister(EventName.MONEY_ACTIVITY_UPDATE_UI, UpdateBtn);
	}
	void Start () {
	}
	
	void Update () {
	}

	/// <summary>
	/// Expects SetData to have run first, since the texts use m_level and m_diamond.
	/// </summary>
	public void UpdateUI(int tag)
	{
		m_cellTag = tag;
		m_number.text = m_diamond + MoneyActivityConst.str3;
		m_info.text = MoneyActivityConst.str1 + m_level + MoneyActivityConst.str2;
		UpdateBtn();
	}

	public void UpdateBtn()
	{
		if(GrowUpActivity.m_yet_join == 0)
		{
			m_enter.gameObject.SetActive(false);
			m_enterGray.gameObject.SetActive(true);
			m_objGray1.SetActive(true);
			m_objGray2.SetActive(false);
			return;
		}

		// Rows become claimable in order: the row at tag t needs m_reward_id >= t and the required
		// player level. A claimed row shows the second grey text image.
		if(m_cellTag <= GrowUpActivity.m_reward_id && PlayerDataManager.GetInstance().GetPlayerLevel() >= m_level)
		{
			if(GrowUpActivity.m_isGetReward[m_cellTag] == 0)
			{
				m_enter.gameObject.SetActive(true);
				m_enterGray.gameObject.SetActive(false);
			}
			else
			{
				m_enter.gameObject.SetActive(false);
				m_enterGray.gameObject.SetActive(true);
				m_objGray1.SetActive(false);
				m_objGray2.SetActive(true);
			}
		}
		else
		{
			m_enter.gameObject.SetActive(false);
			m_enterGray.gameObject.SetActive(true);
			m_objGray1.SetActive(true);
			m_objGray2.SetActive(false);
		}
	}

	public void SetData(int level, int diamond)
	{
		m_level = level;
		m_diamond = diamond;
	}

	public void GetReward()
	{
		GrowUpActivity.m_isGetReward[m_cellTag] = 1;
		// Advancing the counter opens the next row: claiming row 0 moves m_reward_id from 0 to 1,
		// so row 1 qualifies once its level is reached.
		GrowUpActivity.m_reward_id++;
		DataReportManager.instance.Financial(DataReportManager.EN_FINANCIALTYPE.GROWTH, GrowUpActivity.m_reward_id, (int)m_diamond);
		MoneyActivitySave.SaveAll();
		PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, "恭喜您获得" + m_diamond + "钻石", false, 0);
		UpdateBtn();
		PlayerDataManager.GetInstance().DiamondsChange(m_diamond);
		DataReportManager.instance.useDiamond(DataReportManager.EN_ITEMBUY.ITEM_INVESTMENTBANKING,m_diamond,int.Parse(PlayerDataManager.GetInstance().Diamonds.ToString()));
		// Notifies every cell and the panel's tip indicator of the new claim state.
		vp_GlobalEvent.Send(EventName.MONEY_ACTIVITY_UPDATE_UI);
		vp_GlobalEvent.Send(EventName.CHANGE_MONEY_ACTIVITY_TIPS);
	}
}

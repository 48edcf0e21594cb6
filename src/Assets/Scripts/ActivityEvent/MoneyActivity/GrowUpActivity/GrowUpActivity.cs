/*
 * Builds and runs the growth-fund panel: the player joins once by paying diamonds, and then each
 * configured level milestone can be claimed for a diamond award. Awake creates one GrowUpCell per
 * growUp row (ids 1 to num()) and stacks them in the scroll content, and UpdateBtn sets the join
 * button's state. Join state, claim progress and per-row claimed flags are public statics shared
 * with GrowUpCell, which reads them to enable its claim button and writes them in GetReward.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrowUpActivity : MonoBehaviour {
	public GameObject m_growUpCell;
	private GameObject m_enter;
	private GameObject m_enterGray;
	private Button m_enterGrayBtn;
	private GameObject m_objGray1;
	private GameObject m_objGray2;
	static public int m_yet_join = 0;
	static public int m_reward_id = 0;
	/// <summary>
	/// Indexed by cell tag (row id minus one), where 1 marks a claimed award. The size is fixed
	/// from num() when the class is initialised.
	/// </summary>
	static public int[] m_isGetReward = new int[growUp.Instance().num()];
	private RectTransform m_rt;
	private static bool m_isOpen = false;
	static private int m_size = 0;

	void Awake()
	{
		m_rt = this.transform.Find("growUpCanvas/moneyBoard/Scoll/Content").GetComponent<RectTransform>();
		m_objGray1 = this.transform.Find("growUpCanvas/moneyBoard/btnImage/enter_gray/enterTextImg").gameObject;
			m_objGray2 = this.transform.Find("growUpCanvas/moneyBoard/btnImage/enter_gray/enterTextImg_yes").gameObject;
		m_size = growUp.Instance().num();
		m_enter = this.transform.Find("growUpCanvas/moneyBoard/btnImage/enter").gameObject;
		m_enterGray = this.transform.Find("growUpCanvas/moneyBoard/btnImage/enter_gray").gameObject;
		m_enterGrayBtn = this.transform.Find("growUpCanvas/moneyBoard/btnImage/enter_gray").GetComponent<Button>();
		m_enterGrayBtn.interactable = false;
		Transform parent = this.transform.Find("growUpCanvas/moneyBoard/Scoll/Content");
		// Row height in pixels. Y positions are centred on zero: with 5 rows, row 0 sits at 79*4/2
		// = 158 and row 4 at 158 - 316 = -158. Integer division truncates the offset when the
		// count is even.
		int temp = 79;
		for(int i = 0; i < m_size; i++)
		{
			int level = growUp.Instance().getIntById((i+1).ToString(), "level");
			int diamond = growUp.Instance().getIntById((i+1).ToString(), "award");
			int yHight = temp * (m_size - 1) / 2 + (-temp) * i;
			Vector3 index = new Vector3(0, yHight, 0);
			GameObject NewCell = Instantiate(m_growUpCell, index, Quaternion.identity) as GameObject;
			GrowUpCell gc = NewCell.GetComponent<GrowUpCell>();
			gc.SetData(level, diamond);
			gc.UpdateUI(i);
			NewCell.transform.SetParent(parent, false);
		}
		// Content height is rows times 79, so the scroll view can reach every cell.
		m_rt.sizeDelta = new Vector2(m_rt.sizeDelta.x, temp * m_size);
	}
	void OnDestroy () {

	}
	void Start () {
		UpdateBtn();
	}
	
	public void UpdateBtn()
	{
		// Before joining, the active button shows only when IsCanBuy holds. Otherwise, and after
		// joining, the grey button is shown with one of two text images, the second one once
		// joined.
		if(m_yet_join == 0)
		{
			if(IsCanBuy())
			{
				m_enter.SetActive(true);
				m_enterGray.SetActive(false);
			}
			else
			{
				m_enter.SetActive(false);
				m_enterGray.SetActive(true);
				m_objGray1.SetActive(true);
				m_objGray2.SetActive(false);
			}
			
		}
		else
		{
			m_enter.SetActive(false);
			m_enterGray.SetActive(true);
			m_objGray1.SetActive(false);
			m_objGray2.SetActive(true);
		}
	}

	public static void OpenWealthActivity()
	{
		// This guard keeps a second panel from opening while one exists. CloseWealthActivity
		// clears it.
		if(m_isOpen == false)
		{
			MoneyActivityChange.m_moneyActivity.SetActive(false);
			m_isOpen = true;
			GameObject canvas = Instantiate(Resources.Load("MoneyActivity/growUpActivity"), Vector3.zero, Quaternion.identity) as GameObject;
			// The name must match the lookup in CloseWealthActivity, which finds the panel by this
			// name to destroy it.
			canvas.name = "growUpActivity";
		}
	}
	
	public void CloseWealthActivity()
	{
		m_isOpen = false;
		Destroy(GameObject.Find("growUpActivity"));
		MoneyActivityChange.m_moneyActivity.SetActive(true);
	}

	static public bool IsCanBuy()
	{
		// Eligibility to join depends on m_rmb reaching 6.
		if(MoneyActivityChange.m_rmb >= (int)6)
		{
			return true;
		}
		return false;
	}

	static public bool IsCanDiamonds()
	{
		if(PlayerDataManager.GetInstance().Diamonds >= (int)MoneyActivityConst.GROWUP_JOIN_DIAMOND)
		{
			return true;
		}
		return false;
	}

	public void JoinBtn()
	{	
		DataReportManager.instance.RecordButton("理财活动理财成长基金界面点击【参与活动】按钮");
		// If the player is short of the join cost, flag the deficiency, tag the popup source and
		// show the diamond purchase popup without joining.
		if(!IsCanDiamonds())
		{
			PresentModel.m_isDeficiency = true;
			DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WEALTHACTIVITY;
			PopUiManager.GetInstance().ShowBigDiamond();
			return;
		}
		PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, "参加活动成功" , false, 0);
		m_yet_join = 1;
		MoneyActivitySave.SaveAll();
		// Broadcast so every open GrowUpCell re-evaluates its claim button now that m_yet_join is
		// 1.
		vp_GlobalEvent.Send(EventName.MONEY_ACTIVITY_UPDATE_UI);
		
		PlayerDataManager.GetInstance().DiamondsChange( -(int)MoneyActivityConst.GROWUP_JOIN_DIAMOND );
		DataReportManager.instance.useDiamond(DataReportManager.EN_ITEMBUY.ITEM_INVESTMENTBANKING,-(int)MoneyActivityConst.GROWUP_JOIN_DIAMOND,int.Parse(PlayerDataManager.GetInstance().Diamonds.ToString()));
		DataReportManager.instance.Financial(DataReportManager.EN_FINANCIALTYPE.GROWTH, 0, 0);
		UpdateBtn();
		vp_GlobalEvent.Send(EventName.CHANGE_MONEY_ACTIVITY_TIPS);
	}
	
	static public bool IsShowTips()
	{
		if(m_yet_join == 0 && IsCanBuy())
		{
			return true;
		}
		
		if(m_yet_join == 1)
		{
			// A row counts when it is within the progress counter, its level is reached and its
			// claimed flag is unset. Any such row shows the tip.
			for(int i = 0; i < m_size; i++)
			{
				int level = growUp.Instance().getIntById((i+1).ToString(), "level");
				if(i <= m_reward_id && (PlayerDataManager.GetInstance().GetPlayerLevel() >= level) && m_isGetReward[i] == 0)
				{
					return true;
				}
			}
		}

		return false;
	}
}

/*
 * Drives a panel where the player spends diamonds on a sequence of configured investment rounds,
 * each paying back a random diamond amount. Static fields hold the current round index, the payout
 * of each round and the config values for the current round, so they outlive the panel, which
 * OpenWealthActivity creates and CloseWealthActivity destroys. UpdateData reloads the current
 * round's config, and UpdateUI rebuilds texts, buttons and the history list from that static
 * state. JoinWealth charges, pays out, advances the index, saves and refreshes, while global
 * events trigger a refresh or the diamond purchase popup.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class WealthChange : MonoBehaviour
{
	private Text m_shengyu;
	private Text m_needConsume1;
	private Text m_needConsume2;
	private Text m_needInvest;
	private Text m_getDiamond;

	private Button m_enter;
	private Button m_enter_gray;

	private Image m_needConsumeBG;
	private GameObject m_needInvestBG;
	private GameObject m_noLogBG;
	private GameObject m_getDiamondBG;

	private GameObject m_over1;
	private GameObject m_over2;

	public GameObject m_wealthCell;

	private GameObject m_objGray1;
	private GameObject m_objGray2;

	/// <summary>
	/// Number of rounds already joined; it also selects the next config row (index + 1) and sets
	/// how many history cells are shown.
	/// </summary>
	public static int m_wealthIndex = 0;

    /// <summary>
    /// Payout of each joined round, indexed by round; sized once, when the type is initialised,
    /// from the config row count.
    /// </summary>
    public static int[] m_getDiamonds = new int[WealthActivity.Instance().num()];

	/// <summary>
	/// Config values of the current round, filled by UpdateData; the check methods and the UI
	/// compare against them.
	/// </summary>
	public static ObscuredInt m_jomin_limit = 0;
	public static ObscuredInt m_diamond_cost = 0;
	public static ObscuredInt m_diamond_get_lowest = 0;
	public static ObscuredInt m_diamond_get_highest = 0;
	public static ObscuredInt m_show_diamond_get_highest = 0;

	private RectTransform m_rt;

	private void Awake()
	{
		m_rt = transform.Find("growUpCanvas/moneyBoard/Scoll/Content").GetComponent<RectTransform>();
		m_objGray1 = transform.Find("growUpCanvas/moneyBoard/btnImage/enter_gray/enterTextImg_gray").gameObject;
		m_objGray2 = transform.Find("growUpCanvas/moneyBoard/btnImage/enter_gray/enterTextImg_yes").gameObject;

		m_over1 = transform.Find("growUpCanvas/moneyBoard/over1").gameObject;
		m_over2 = transform.Find("growUpCanvas/moneyBoard/over2").gameObject;
		m_getDiamondBG = transform.Find("growUpCanvas/moneyBoard/getDiamondBG").gameObject;
		m_noLogBG = transform.Find("growUpCanvas/moneyBoard/noLogBG").gameObject;


        m_shengyu = transform.Find("growUpCanvas/moneyBoard/shengyuBG/shengyu").GetComponent<Text>();
        m_needConsume1 = transform.Find("growUpCanvas/moneyBoard/needConsumeBG/needConsume1").GetComponent<Text>();
        m_needConsume2 = transform.Find("growUpCanvas/moneyBoard/needConsumeBG/needConsume2").GetComponent<Text>();
        m_needConsumeBG = transform.Find("growUpCanvas/moneyBoard/needConsumeBG").GetComponent<Image>();
        m_needInvestBG = transform.Find("growUpCanvas/moneyBoard/needInvestBG").gameObject;
        m_needInvest = transform.Find("growUpCanvas/moneyBoard/needInvestBG/needInvest").GetComponent<Text>();
        m_getDiamond = transform.Find("growUpCanvas/moneyBoard/getDiamondBG/getDiamond").GetComponent<Text>();


		m_enter = transform.Find("growUpCanvas/moneyBoard/btnImage/enter").GetComponent<Button>();
		m_enter_gray = transform.Find("growUpCanvas/moneyBoard/btnImage/enter_gray").GetComponent<Button>();
		m_enter_gray.interactable = false;

		// Paired with the unregistrations in OnDestroy so the global event system keeps no
		// handlers of a destroyed panel.
		vp_GlobalEvent.Register(EventName.OPEN_BIG_DIAMOND, OpenDiamond);
		vp_GlobalEvent.Register(EventName.CHANGE_DIAMOND, UpdateUI);
		vp_GlobalEvent.Register(EventName.CHANGE_MONEY_ACTIVITY_TIPS, UpdateUI2);
	}

	void OnDestroy()
	{
		vp_GlobalEvent.Unregister(EventName.OPEN_BIG_DIAMOND, OpenDiamond);
		vp_GlobalEvent.Unregister(EventName.CHANGE_DIAMOND, UpdateUI);
		vp_GlobalEvent.Unregister(EventName.CHANGE_MONEY_ACTIVITY_TIPS, UpdateUI2);
	}

	private void Start()
	{
        // Runs after Awake has resolved every reference that UpdateUI touches.
        UpdateUI();
    }

	private void Update()
	{
	}

	public void OpenDiamond()
	{
		PresentModel.m_isDeficiency = true;
		DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WEALTHACTIVITY;
		PopUiManager.GetInstance().ShowBigDiamond();
	}

	public void UpdateDiamonds()
	{
		m_shengyu.text = MoneyActivityConst.str4 + PlayerDataManager.GetInstance().Diamonds;
		// The balance turns red when the player holds fewer diamonds than the current round costs.
		if(PlayerDataManager.GetInstance().Diamonds >= m_diamond_cost)
		{
			m_shengyu.color = Color.white;
		}
		else
		{
			m_shengyu.color = Color.red;
		}
	}

	public static void UpdateData()
	{
		// Config rows are keyed from "1", so round index 0 reads row "1".
		m_jomin_limit = WealthActivity.Instance().getIntById((m_wealthIndex + 1).ToString(), "jomin_limit");

		m_diamond_cost = WealthActivity.Instance().getIntById((m_wealthIndex + 1).ToString(), "diamond_cost");

		m_diamond_get_lowest = WealthActivity.Instance().getIntById((m_wealthIndex + 1).ToString(), "diamond_get_lowest");

		m_diamond_get_highest = WealthActivity.Instance().getIntById((m_wealthIndex + 1).ToString(), "diamond_get_highest");

		m_show_diamond_get_highest = WealthActivity.Instance().getIntById((m_wealthIndex + 1).ToString(), "show_diamond_get_highest");
    }

	public void UpdateUI2()
	{
		UpdateUI();
	}

	public void UpdateUI()
	{
		UpdateData();
		UpdateDiamonds();

		// After the last round, the requirement and reward boxes are hidden and the finished
		// markers are shown instead.
		if (IsJoinAll())
		{
			m_needConsume1.text = string.Empty;
			m_needConsume2.text = string.Empty;
			m_needConsumeBG.gameObject.SetActive(false);
			m_needInvest.text = string.Empty; ;
			m_getDiamond.text = string.Empty;
			m_needInvestBG.SetActive(false);
			m_getDiamondBG.SetActive(false);
			m_over1.SetActive(true);
			m_over2.SetActive(true);
		}
		else
		{
			m_over1.SetActive(false);
			m_over2.SetActive(false);
			m_getDiamondBG.SetActive(true);
			m_needInvestBG.SetActive(true);
			m_needConsumeBG.gameObject.SetActive(true);
			m_needConsume1.text = string.Empty + MoneyActivityChange.m_rmb;
			m_needConsume2.text = string.Empty + m_jomin_limit;
			m_needInvest.text = string.Empty + m_show_diamond_get_highest;
			m_getDiamond.text = string.Empty + m_diamond_cost;

			// Money spent so far shows red while it is below the round's join threshold.
			if (MoneyActivityChange.m_rmb >= m_jomin_limit)
			{
				m_needConsume1.color = Color.white;
			}
			else
			{
				m_needConsume1.color = Color.red;
			}
		}


		Transform trans = transform.Find("growUpCanvas/moneyBoard/Scoll/Content");
		GameObject content = trans.gameObject;
		// Destroy takes effect at the end of the frame, so childCount stays fixed during this loop
		// and the cells created below are not removed.
		for (int i = 0; i < content.transform.childCount; i++)
		{
			GameObject cell = content.transform.GetChild(i).gameObject;
			Destroy(cell);
		}

		int offSet = 47;
		for (int i = 0; i < m_wealthIndex; i++)
		{
			int cost = WealthActivity.Instance().getIntById((i + 1).ToString(), "diamond_cost");

			// Cells are spaced 47 units apart and centred on zero: with 3 rounds joined, y is 47,
			// 0 and -47. Integer division rounds odd spans, so 2 rounds give 23 and -24.
			Vector3 pos = new Vector3(0, offSet * (m_wealthIndex - 1) / 2 + (-offSet * i), 0);
			GameObject wealthCell = Instantiate(m_wealthCell, pos, Quaternion.identity) as GameObject;
			wealthCell.transform.SetParent(trans, false);

			Text useDiamond = wealthCell.transform.Find("diamond2").GetComponent<Text>();
			Text reBack = wealthCell.transform.Find("diamond4").GetComponent<Text>();

			useDiamond.text = string.Empty + cost;
			reBack.text = string.Empty + m_getDiamonds[i];
		}
        // Content height grows with the cell count so the scroll view covers every row.
        m_rt.sizeDelta = new Vector2(m_rt.sizeDelta.x, offSet * m_wealthIndex);

		if (m_wealthIndex == 0)
		{
			m_noLogBG.SetActive(true);
		}
		else
		{
			m_noLogBG.SetActive (false);
		}

		if (IsJoinAll())
		{
			m_enter.gameObject.SetActive(false);
			m_enter_gray.gameObject.SetActive(true);
			m_objGray1.SetActive(false);
			m_objGray2.SetActive(true);
		}
		else
		{
			m_enter.gameObject.SetActive(true);
			m_enter_gray.gameObject.SetActive(false);
		}
	}

	public static void OpenWealthActivity()
	{
        // The static flag stops a second panel from being instantiated while one is open.
        if(m_isOpen == false)
        {
            MoneyActivityChange.m_moneyActivity.SetActive (false);
            m_isOpen = true;
            GameObject wealthActivity = Instantiate (Resources.Load ("MoneyActivity/wealthActivity"), Vector3.zero, Quaternion.identity) as GameObject;
            // CloseWealthActivity finds the panel by this name through GameObject.Find.
            wealthActivity.name = "wealthActivity";
        }
	}

	private static bool m_isOpen = false;

	public void CloseWealthActivity()
	{
		m_isOpen = false;
		Destroy(GameObject.Find("wealthActivity"));
		MoneyActivityChange.m_moneyActivity.SetActive (true);
	}

	public int GetRandomDiamond()
	{
		// Random.Range with int arguments excludes the upper bound, so the +1 makes the highest
		// value reachable: lowest 10 and highest 20 give 10 to 20.
		return Random.Range(m_diamond_get_lowest, (int)m_diamond_get_highest + 1);
	}

	public bool IsJoinAll()
	{
		// True once the index has reached the number of configured rounds.
		if(m_wealthIndex >= WealthActivity.Instance().num())
		{
			return true;
		}
		return false;
	}

	public static bool IsCanJoin()
	{
		if(MoneyActivityChange.m_rmb >= m_jomin_limit)
		{
			return true;
		}
		return false;
	}

	public static bool IsCanDiamonds()
	{
		if(PlayerDataManager.GetInstance().Diamonds >= m_diamond_cost)
		{
			return true;
		}
		return false;
	}

	public static bool IsShowTips()
	{
		// Both checks use the values loaded by the last UpdateData call.
		if(IsCanJoin() && IsCanDiamonds())
		{
			return true;
		}
		return false;
	}

	public void JoinWealth()
	{
        DataReportManager.instance.RecordButton("理财活动理财基金界面点击【参与活动】按钮");

        // Without enough diamonds, the purchase popup is requested through the event that
        // OpenDiamond handles, and nothing is charged.
        if(!IsCanDiamonds())
        {
        	vp_GlobalEvent.Send(EventName.OPEN_BIG_DIAMOND);
        	return;
        }

		int reBackDiamond = GetRandomDiamond();

        // Stored at the current index before the increment, so the history list shows this payout
        // for this round.
        m_getDiamonds[m_wealthIndex] = reBackDiamond;

        // The cost is deducted and reported with the resulting balance before the payout is added
        // and reported, so each report carries the balance after its own change.
        PlayerDataManager.GetInstance().DiamondsChange(-m_diamond_cost);
        DataReportManager.instance.useDiamond(DataReportManager.EN_ITEMBUY.ITEM_INVESTMENTBANKING, -m_diamond_cost, int.Parse(PlayerDataManager.GetInstance().Diamonds.ToString()));
        PlayerDataManager.GetInstance().DiamondsChange(reBackDiamond);

        DataReportManager.instance.useDiamond(DataReportManager.EN_ITEMBUY.ITEM_INVESTMENTBANKING, reBackDiamond, int.Parse(PlayerDataManager.GetInstance().Diamonds.ToString()));
        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, "恭喜您获得" + reBackDiamond + "钻石", false, 0);

        // Advancing here makes the following UpdateUI load the next round's config and add this
        // round's history cell.
        m_wealthIndex++;

        DataReportManager.instance.Financial(DataReportManager.EN_FINANCIALTYPE.FINANCIAL, m_wealthIndex, reBackDiamond);                       //理财数据上报

        MoneyActivitySave.SaveAll();
        UpdateUI();

        // This panel is itself registered for this event through UpdateUI2, alongside any other
        // listeners.
        vp_GlobalEvent.Send(EventName.CHANGE_MONEY_ACTIVITY_TIPS);
    }
}

/*
 * Drives the event panel for a limited-time battle mode. Awake looks up buttons, texts and a prize
 * template by child path, and OnEnable wires the clicks and global events. RefreshUI redraws the
 * score, dates, remaining tries and prize list whenever player data changes, rebuilding prize rows
 * as clones of the template from CatDagMag's shop list. Start hands off to GoldenStatic with mode
 * E_Golden5, and a time conflict event disables it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static MidAutumnMag;
using static CatDagMag;
using static GameDefine;
public class CatDogUI : MonoBehaviour 
{
	Button m_ShutDown;
	Button m_explain;
	Button m_start;
	Button m_explainBack;
	
	Text m_time;				//２０１７活动期间

	Text m_score;				//我的积分数

	Text m_count;				//今天剩余挑战次数
	Text m_helpInfoT;			//帮助信息
	GameObject m_explainPanel;	//帮助信息面板

	GameObject m_grid;
	GameObject m_prizeItem;


	List<CatChristmasInfo> m_ShopList = new List<CatChristmasInfo> ();				//Logic端传给客户端的基本信息
	List<ChristmasPrizeItem> m_ShopItemList = new List<ChristmasPrizeItem> ();		//奖品列表

	/// <summary>
	/// Awake runs before OnEnable, so every field used there is resolved here; a renamed child path
	/// makes Find return null and the following GetComponent call throw.
	/// </summary>
	void Awake () 
	{
		m_ShutDown = transform.Find ("panel/background/ShutDown").GetComponent <Button> ();
		m_explain = transform.Find ("panel/explain").GetComponent <Button> ();
		m_start = transform.Find ("panel/start").GetComponent <Button> ();
		m_explainBack = transform.Find ("explainPanel/bg/back").GetComponent <Button> ();

		m_time = transform.Find ("panel/TimeInterval/TimeIntervalT").GetComponent (typeof(Text)) as Text;
		m_score = transform.Find ("panel/tidemark/integralT ").GetComponent (typeof(Text)) as Text;
		m_count = transform.Find ("panel/start/count").GetComponent (typeof(Text)) as Text;
		m_helpInfoT = transform.Find ("explainPanel/bg/scrollrect/helpInfo").GetComponent (typeof(Text)) as Text;
		m_explainPanel = transform.Find ("explainPanel").gameObject;

		m_grid = transform.Find ("panel/scroll/Grid").gameObject;
		m_prizeItem = transform.Find ("panel/scroll/Grid/PrizeItem").gameObject;
	}

	void OnEnable ()
	{	
		// Destroys the parent object immediately, so the whole window closes, not just this panel.
		m_ShutDown.onClick.AddListener(delegate{
			DestroyImmediate(this.transform.parent.gameObject);
		});

		m_explainBack.onClick.AddListener(delegate{
			m_explainPanel.SetActive(false);
		});

		m_explain.onClick.AddListener (explainBtn);
		m_start.onClick.AddListener (startBtn);

		m_helpInfoT.text = PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveBigBattle).m_rule;
		m_explainPanel.SetActive(false);

		// Registered here and unregistered in OnDisable, so refreshes only happen while the panel
		// is active.
		vp_GlobalEvent.Register (EventName.PLAYERDATACHANGE, RefreshUI);
		vp_GlobalEvent.Register(EventName.TIME_CONFLICT, TimeConflict);

		GoldenStatic.RequestNetTime(GoldenStatic.GetNetTime_enter);
		// Called directly so the panel shows data at once instead of waiting for a data change
		// event.
		RefreshUI ();
	}

	void OnDisable()
	{
		m_ShutDown.onClick.RemoveAllListeners ();
		m_explain.onClick.RemoveAllListeners ();
		m_start.onClick.RemoveAllListeners ();

		vp_GlobalEvent.Unregister (EventName.PLAYERDATACHANGE, RefreshUI);	
		vp_GlobalEvent.Unregister (EventName.TIME_CONFLICT, TimeConflict);
	}

	void explainBtn()
	{
		m_explainPanel.SetActive (true);
	}

	void startBtn()
	{
		DataReportManager.instance.RecordButton("2017圣诞大作战-开始游戏-按钮");
		GoldenStatic.EnterGoledn(EN_MODETYPE.E_Golden5);
	}

	void RefreshUI()
	{
		m_score.text = string.Format ("我的积分:{0}", SaveManager.Instance.GetCatDogScore ().ToString());

		PopGiftManager.ActiveControl.ActiveControlInfo info = PopGiftManager.Internals.ActiveControls.GetActiveInfo (PopGiftManager.ActiveType.EnmActiveTypeChristmas);
		if(info.IsInOpen())
		{
			// Stores the reward end time in CatDagMag's shared state, but only while the event is
			// open.
			CatDagMag.Internals.m_endTime = info.m_reward_end_time;

			m_time.text = info.m_reward_str_time.ToString ("MM月dd日") + " - "+ info.m_reward_end_time.ToString ("MM月dd日");
		}
		else
		{
			m_time.text = "活动已结束";
		}

		m_count.text = "今日剩余挑战次数：" + SaveManager.Instance.LoadGoldenTimes (EN_MODETYPE.E_Golden5).ToString ();

		// Start is enabled while no more than two extra tries were bought, or otherwise while
		// tries remain; only TimeConflict sets it false.
		if (SaveManager.Instance.LoadGoldenTimesBuyCount (EN_MODETYPE.E_Golden5) <= 2) 
		{
			m_start.interactable = true;
		} 
		else 
		{
			if (SaveManager.Instance.LoadGoldenTimes (EN_MODETYPE.E_Golden5) > 0) 
			{
				m_start.interactable = true;
			}
		}

		// Old rows are destroyed and the list emptied first, so ResetItem creates one fresh row
		// per shop entry.
		m_ShopList.Clear ();
		for (int i = 0; i < m_ShopItemList.Count; i++) 
			Destroy (m_ShopItemList [i].gameObject);
		m_ShopItemList.Clear ();

		m_ShopList = CatDagMag.Internals.GetShopList ();
		ResetItem ();
	}

	void ResetItem()
	{
		// With the row list emptied, step equals the shop count; for example, 5 entries and 0 rows
		// gives 5 clones.
		int step = m_ShopList.Count - m_ShopItemList.Count;

		if (step > 0) 
		{
			for (int i = 0; i < step ; i++) 
			{
				GameObject item = Instantiate (m_prizeItem)as GameObject;
				item.transform.SetParent (m_grid.transform);
			
				item.SetActive (true);
				item.transform.localPosition = Vector3.zero;
				item.transform.localScale = Vector3.one;

				ChristmasPrizeItem script = item.GetComponent(typeof(ChristmasPrizeItem)) as ChristmasPrizeItem;

				// Sets up the clone before mReset fills it below.
				script.zAwake ();
				m_ShopItemList.Add (script);
			}
		}

		for (int i = 0; i < m_ShopItemList.Count; i++) 
		{
			// Indexes the shop list by row position, so it relies on there being no more rows than
			// entries.
			m_ShopItemList [i].mReset (m_ShopList [i]);
		}
	}

	void TimeConflict()
	{
		// Blocks starting after a time conflict; a later RefreshUI can enable the button again.
		m_start.interactable = false;
	}
}

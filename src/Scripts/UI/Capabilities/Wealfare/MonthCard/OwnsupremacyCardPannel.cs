/*
 * Runs a panel that lists the daily rewards of the supremacy month card and offers a claim button.
 * Each time the panel is enabled it loads that day's reward list, clones enough prize items to
 * show it, and shows either the active or the grayed claim button. Which button appears depends on
 * Internals.IsSupremacySetLastSign for the current time. Clicking the active button first asks
 * PopGiftManager for the time. On success it checks again, stores the claim time, grants every
 * reward in one call and switches to the gray button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP;
using static MonthCardMag;

public class OwnsupremacyCardPannel : MonoBehaviour {

	//==============================================
	// Parameters
	//==============================================
	private Transform    _transform;
	private Button       m_oSSubscibeB;
	private Button       m_oSGetAwardB;
	private Button       m_oSGetAward_grayB;
	private Image        m_imageI;
	private Text         m_numTextT;
	private GameObject   m_oSGrid;
	private GameObject   m_oSPrizeItem;
	//-------------------------------------------
	private List<MonthCard>        m_monthCardEveryDayAwardList;   //每日奖励
	private List<OSPrizeItem>      m_OSprizeItemList;              //奖励物品预设表
	private List<GameDefine.ObjectInfo> m_objectinfoList;          //用来一次性加载 奖励的物品
	private string m_message;
	private HTTPRequest request;

	//==============================================
	// Procedure control
	//==============================================
	void Awake() {
		// Init
		this.init();
		
		// Register all message
		this.RegisterAllMessages();
		
		// Execute Init
		this.executeInit();
	}

	/// <summary>
	/// Runs on every enable, so the reward list and button state are rebuilt each time the panel is
	/// shown.
	/// </summary>
	void OnEnable() {
		mReset();
	}

	void OnDisable() {
	}
	
	/// <summary>
	/// Listeners are added in Awake and removed only here, so they stay attached while the panel is
	/// disabled.
	/// </summary>
	void OnDestroy() {
		// Unregister all message
		this.UnregisterAllMessages();
	}
	
	//==============================================
	// Init functions
	//==============================================
	private void init() {
		// Transforms
		this._transform = this.transform;
		
		// Components
		this.m_oSSubscibeB    = (Button)_transform.Find( "OSSubscibe" ).GetComponent( typeof( Button ) );
		this.m_oSGetAwardB    = (Button)_transform.Find( "OSGetAward" ).GetComponent( typeof( Button ) );
		this.m_oSGetAward_grayB = (Button)_transform.Find( "OSGetAward_gray" ).GetComponent( typeof( Button ) );
		// The image and text lookups both point into the template prize item that mEveryDayAward
		// clones.
		this.m_imageI         = (Image)_transform.Find( "OSGrid/OSPrizeItem/Image" ).GetComponent( typeof( Image ) );
		this.m_numTextT       = (Text)_transform.Find( "OSGrid/OSPrizeItem/NumText" ).GetComponent( typeof( Text ) );
		this.m_oSGrid         = _transform.Find( "OSGrid" ).gameObject;
		this.m_oSPrizeItem    = _transform.Find( "OSGrid/OSPrizeItem" ).gameObject;
		
	}
	
	//==============================================
	// Message functions
	//==============================================
	private void RegisterAllMessages() {
		this.m_oSSubscibeB.onClick.AddListener( this.ResponseOSSubscibe );
		this.m_oSGetAwardB.onClick.AddListener( this.ResponseOSGetAward );
		this.m_oSGetAward_grayB.onClick.AddListener( this.ResponseOSGetAward_gray );
	}
	
	private void UnregisterAllMessages() {
		this.m_oSSubscibeB.onClick.RemoveAllListeners();
		this.m_oSGetAwardB.onClick.RemoveAllListeners();
		this.m_oSGetAward_grayB.onClick.RemoveAllListeners();
	}
	
	//==============================================
	// Custom functions
	//==============================================
	private void executeInit() {
		m_monthCardEveryDayAwardList = new List<MonthCard>();
		m_OSprizeItemList = new List<OSPrizeItem>();
		m_objectinfoList = new List<GameDefine.ObjectInfo>();
		// Both claim buttons start hidden, and each OnEnable makes one of them visible.
		this.m_oSSubscibeB.gameObject.SetActive( false );
		this.m_oSGetAwardB.gameObject.SetActive( false );
		this.m_oSGetAward_grayB.gameObject.SetActive( false );
	}

	//reset
	private void mReset()
	{
		// The reward list is replaced on every enable rather than appended to, so the loop below
		// always matches the latest list.
		m_monthCardEveryDayAwardList = Internals.GeteverydayAward( EN_MonthCardType.EN_SUPREMACYCMCC );
		mEveryDayAward();
		DateTime currentT = GlobalData.CurrentTime;
		setGetAwardBtnState ( Internals.IsSupremacySetLastSign( currentT ) );
	}

	//EveryDayAward
	private void mEveryDayAward()
	{
		// The item pool only grows: with 3 rewards and 1 existing item, indexInt is 2, so two
		// clones are added. When there are fewer rewards than items, indexInt is negative and
		// nothing is created.
		int indexInt = m_monthCardEveryDayAwardList.Count - m_OSprizeItemList.Count;
		if( indexInt > 0 )
		{
			for( int i = 0; i < indexInt; i++ )
			{
				GameObject objectItemGA = UnityEngine.Object.Instantiate(m_oSPrizeItem)as GameObject;
				objectItemGA.transform.SetParent(m_oSGrid.transform);
				objectItemGA.SetActive(true);
				objectItemGA.transform.localPosition = Vector3.zero;
				objectItemGA.transform.localScale = Vector3.one;
				
				OSPrizeItem msgItem  = objectItemGA.GetComponent(typeof(OSPrizeItem)) as OSPrizeItem;
				// zAwake is called right after cloning, before the item is stored or reset.
				msgItem.zAwake();
				m_OSprizeItemList.Add(msgItem);
			}
		}
		// Rewards are matched to pooled items by index, so the pool must hold at least as many
		// items as the list.
		for( int j = 0; j < m_monthCardEveryDayAwardList.Count; j++ )
		{
			m_OSprizeItemList[j].mReset( m_monthCardEveryDayAwardList[j] );
		}
	}
	
	//==============================================
	// Response functions
	//==============================================
	private void ResponseOSSubscibe() {}
	private void ResponseOSGetAward() {
		//get time
		PopGiftManager.Internals.GetTime (OnGetTime);
	}
	
	private void OnGetTime(PopGiftManager.ActiveNetStatus NetStatus)
	{
		// The claim goes ahead only after a successful time request, so GlobalData.CurrentTime is
		// read after that refresh.
		if (NetStatus == PopGiftManager.ActiveNetStatus.Successful) 
		{
			DateTime currentT = GlobalData.CurrentTime;
			// The check is repeated here because the time has just been refreshed and may differ
			// from the value used in OnEnable.
			if (Internals.IsSupremacySetLastSign (currentT)) 
			{
				// The claim time is saved before the rewards are granted.
				Internals.SaveSupremeCmccR (currentT.ToString ());
				m_objectinfoList.Clear ();
				for (int i = 0; i < m_monthCardEveryDayAwardList.Count; i++) {
					m_objectinfoList.Add (m_monthCardEveryDayAwardList [i].monthObjectInfo);
				}
				// The rewards are copied into one list so they are all added in a single call.
				AddObjectManager.Instance.AddObjectByObjectInfoList (m_objectinfoList,81);
				m_message = "成功领取奖励!";
				PopUiManager.GetInstance().ShowFailMonthCardAward(m_message, string.Empty);
				setGetAwardBtnState(false);
			}
		} else {
			// On a network error the popup callback runs CloseAttendance.
			PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, () => {
				CloseAttendance();
			});
		}
	}
	
	public void CloseAttendance(){
		// Clearing the callback before dropping the reference means a pending request cannot call
		// back into this panel.
		if(request != null){  
			request.Callback = null;
			request = null;
		}
	}
	
	private void ResponseOSGetAward_gray() {}
	
	//set GetAwardButton state
	private void setGetAwardBtnState(bool isShow)
	{
		// The two buttons always take opposite states, so exactly one of them is visible.
		this.m_oSGetAwardB.gameObject.SetActive( isShow );
		this.m_oSGetAward_grayB.gameObject.SetActive( !isShow);
	}
}

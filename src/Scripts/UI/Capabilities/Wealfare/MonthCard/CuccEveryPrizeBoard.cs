/*
 * Shows the daily reward panel for the month card of the channel that MonthCardMag reports, and
 * lets the player claim the reward when MonthCardMag's sign check passes. Awake finds the widgets,
 * wires the buttons and reads the channel. Every OnEnable reloads the channel's reward list, title
 * and button state. It then fills the grid with CuccEveryDayPrizeItem rows cloned from a template.
 * Claiming first asks PopGiftManager for the time. On success it repeats the sign check against
 * GlobalData.CurrentTime, saves that time, shows the rewards and switches to the already-claimed
 * button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP;

public class CuccEveryPrizeBoard : MonoBehaviour {

	//==============================================
	// Parameters
	//==============================================
	private Transform    _transform;
	private Button       m_receiveBB;
	private Button       m_alearyBB;
	private Button       m_closeB;
	private Text         m_contentTitle;
	private Image        m_everyImageI;
	private Text         m_everyTextT;
	private GameObject   m_gird;
	/// <summary>
	/// Template row inside the grid. Clones are parented to the grid as well, but only the clones
	/// go into m_CEprizeItemList and receive data.
	/// </summary>
	private GameObject   m_everydayPrizeItem;
	//-------------------------------------------
	private List<MonthCardMag.MonthCard>         m_monthCardEveryDayAwardList;    //月卡物品信息
	private List<CuccEveryDayPrizeItem>      m_CEprizeItemList;               //记录物体预设
	private List<GameDefine.ObjectInfo>     m_objectInfoList;                //4.22 UI调整加入
	private string       m_message;
	private HTTPRequest  request;
	private MonthCardMag.Channel  m_currentChannel;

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

		void OnEnable() {
		// Runs on every enable, so the rewards, title and buttons reflect the sign state at the
		// moment the panel appears.
		mReset();
		}

		void OnDisable() {

		}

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
		this.m_receiveBB     = (Button)_transform.Find( "curUi/panelBg/shopSuccess/ReceiveB" ).GetComponent( typeof( Button ) );
		this.m_alearyBB      = (Button)_transform.Find( "curUi/panelBg/shopSuccess/AlearyB" ).GetComponent( typeof( Button ) );
		this.m_closeB        = (Button)_transform.Find( "curUi/panelBg/shopSuccess/CloseButton" ).GetComponent( typeof( Button ) );

		this.m_everyImageI   = (Image)_transform.Find( "curUi/panelBg/shopSuccess/Gird/EverydayPrizeItem/EveryImage" ).GetComponent( typeof( Image ) );
		this.m_everyTextT    = (Text)_transform.Find( "curUi/panelBg/shopSuccess/Gird/EverydayPrizeItem/EveryText" ).GetComponent( typeof( Text ) );
		this.m_contentTitle  = (Text)_transform.Find( "curUi/panelBg/shopSuccess/contenttitle/Contenttitle" ).GetComponent( typeof( Text ) );

		//组数量
		this.m_gird          = _transform.Find( "curUi/panelBg/shopSuccess/Gird" ).gameObject;
		this.m_everydayPrizeItem  = _transform.Find( "curUi/panelBg/shopSuccess/Gird/EverydayPrizeItem" ).gameObject;

		}

		//==============================================
		// Message functions
		//==============================================
		private void RegisterAllMessages() {
		this.m_receiveBB.onClick.AddListener( this.ResponseReceiveB );
		this.m_alearyBB.onClick.AddListener( this.ResponseAlearyB );
		this.m_closeB.onClick.AddListener( this.ResponseCloseButton );
		}

		private void UnregisterAllMessages() {
		this.m_receiveBB.onClick.RemoveAllListeners();
		this.m_alearyBB.onClick.RemoveAllListeners();
		this.m_closeB.onClick.RemoveAllListeners();
		}

		//==============================================
		// Custom functions
		//==============================================
		private void executeInit() {
		m_monthCardEveryDayAwardList = new List<MonthCardMag.MonthCard>();
		m_CEprizeItemList = new List<CuccEveryDayPrizeItem>();
		m_objectInfoList = new List<GameDefine.ObjectInfo>();
		// Both buttons start hidden. For a channel other than CTCC or CUCC, mReset never calls
		// setGetAwardBtnState, so they stay hidden and the grid is filled from the empty list.
		this.m_alearyBB.gameObject.SetActive( false );
		this.m_receiveBB.gameObject.SetActive( false );
		m_currentChannel = MonthCardMag.Internals.GetHaveChannel ();
		}

		//reset
		private void mReset()
		{
		switch (m_currentChannel) {
		case MonthCardMag.Channel.CTCC:
			m_monthCardEveryDayAwardList = MonthCardMag.Internals.GeteverydayAward (MonthCardMag.EN_MonthCardType.EN_CTCC);
			m_contentTitle.text = "福利月卡";
			// The button state is checked against DateTime.Now, while the claim in OnGetTime
			// checks GlobalData.CurrentTime.
			setGetAwardBtnState (MonthCardMag.Internals.IsCtccSetLastSign (DateTime.Now));
			break;
		case MonthCardMag.Channel.CUCC:
			m_monthCardEveryDayAwardList = MonthCardMag.Internals.GeteverydayAward (MonthCardMag.EN_MonthCardType.EN_CUCC);
			m_contentTitle.text = "VIP会员礼包";
			setGetAwardBtnState (MonthCardMag.Internals.IsCuccSetLastSign (DateTime.Now));
			break;
		}
		mEveryDayAward();
		}
		//EveryDayAward
		private void mEveryDayAward()
		{
		// Only the shortfall is cloned. With 3 rewards and 1 existing row, indexInt is 2 and two
		// rows are added. With fewer rewards than rows, nothing is created or removed, and the
		// extra rows keep their previous data.
		int indexInt = m_monthCardEveryDayAwardList.Count - m_CEprizeItemList.Count;
		if( indexInt > 0 )
		{
		for( int i = 0; i < indexInt; i++ )
		{
		GameObject objectItemGA = UnityEngine.Object.Instantiate(m_everydayPrizeItem)as GameObject;
		objectItemGA.transform.SetParent(m_gird.transform);
		objectItemGA.SetActive(true);
		// Position and scale are reset after SetParent because a single-argument SetParent keeps
		// the clone's world transform.
		objectItemGA.transform.localPosition = Vector3.zero;
		objectItemGA.transform.localScale = Vector3.one;

		CuccEveryDayPrizeItem msgItem  = objectItemGA.GetComponent(typeof(CuccEveryDayPrizeItem)) as CuccEveryDayPrizeItem;
		// The row's zAwake must run before its mReset so that its Image and Text are found.
		msgItem.zAwake();
		m_CEprizeItemList.Add(msgItem);
		}
		}

		for( int j = 0; j < m_monthCardEveryDayAwardList.Count; j++ )
		{
		// Index j is in range because the loop above grew the row list to at least the reward
		// count.
		m_CEprizeItemList[j].mReset( m_monthCardEveryDayAwardList[j] );
		}
		}

	//==============================================
	// Response functions
	//==============================================
	//领取
	private void ResponseReceiveB() {
		// The claim waits for a time fetch, and OnGetTime handles the result.
		PopGiftManager.Internals.GetTime (OnGetTime);
	}

	private void OnGetTime(PopGiftManager.ActiveNetStatus NetStatus)
	{
		if (NetStatus == PopGiftManager.ActiveNetStatus.Successful) 
		{
			DateTime currentT = GlobalData.CurrentTime;
			switch (m_currentChannel) {
			case MonthCardMag.Channel.CTCC:
				// The sign check is repeated with the fetched time. If it fails, nothing is saved
				// and the buttons stay as they were.
				if (MonthCardMag.Internals.IsCtccSetLastSign (currentT)) 
				{
					// The time is saved before the rewards are shown. Then
					// setGetAwardBtnState(false) hides Receive and shows AlearyB.
					MonthCardMag.Internals.SaveCtccR (currentT.ToString ());
					for (int i = 0; i < m_monthCardEveryDayAwardList.Count; i++) {
						m_objectInfoList.Add (m_monthCardEveryDayAwardList [i].monthObjectInfo);
					}
					RewardManager.ShowTenReward(m_objectInfoList, "恭喜你成功领取奖励!", 82, transform.Find("curUi"));
					setGetAwardBtnState (false);
				}
				break;
			case MonthCardMag.Channel.CUCC:
				if (MonthCardMag.Internals.IsCuccSetLastSign (currentT)) 
				{
					MonthCardMag.Internals.SaveCuccR (currentT.ToString ());
					for (int i = 0; i < m_monthCardEveryDayAwardList.Count; i++) {
						m_objectInfoList.Add (m_monthCardEveryDayAwardList [i].monthObjectInfo);
					}
					RewardManager.ShowTenReward(m_objectInfoList, "恭喜你成功领取奖励!", 82, transform.Find("curUi"));
					setGetAwardBtnState (false);
				}
				break;
			}
		} else {
			// A failed time fetch shows a network error popup, and its callback runs
			// CloseAttendance.
			PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, () => {
				CloseAttendance();
			});
		}
	}
	public void CloseAttendance(){
		if(request != null){  
			request.Callback = null;
			request = null;
		}
	}
	//看预告
	private void ResponseAlearyB() {}
	//set GetAwardButton state
	private void setGetAwardBtnState(bool isShow)
	{
		// The two buttons are always set to opposite visibility.
		this.m_receiveBB.gameObject.SetActive( isShow );
		this.m_alearyBB.gameObject.SetActive( !isShow);
	}

	//close
	private void ResponseCloseButton() {
		// Destroys the whole root object, not just this component's object as CuccBoard's close
		// does.
		UnityEngine.Object.Destroy(this.transform.root.gameObject);
	}
}

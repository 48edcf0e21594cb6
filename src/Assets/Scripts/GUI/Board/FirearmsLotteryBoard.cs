/*
 * Panel for the gun lottery activity. It reads the activity's info from PopGiftManager and feeds
 * its extra string data into the FirearmsLotteryMag singleton, which picks the background and
 * which of the two action buttons to show. Buttons and global events are wired once in Awake and
 * removed only in OnDestroy, so the panel keeps listening while disabled. A successful SDK payment
 * for the activity's kind sets the stored phone flag to 1 and refreshes the panel.
 */
using UnityEngine.UI;
using UnityEngine;

public class FirearmsLotteryBoard:MonoBehaviour
{
	#region [系统变量]

	private Transform _transform;
	private Button m_drawButtonB = null;
	private Button m_buyButtonB = null;
	private Button m_closeButtonB = null;
	private Image m_backgroundI = null;
	private Text m_actContentT = null;
	
	private Text m_timeTextT = null;//活动时间
	#endregion
	
	#region [API]
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		// init must run first because RegisterAllMessages adds listeners to the buttons it looks
		// up.
		init();
		RegisterAllMessages();
		executeInit();
	}
	
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable()
	{
		mReset();
	}
	
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	private void OnDisable()
	{
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		UnregisterAllMessages();
	}
	#endregion
	
	#region [自定义方法]
	private void init()
	{
		_transform = transform;
		//获取组件
		m_drawButtonB = _transform.Find("DrawButton").GetComponent(typeof(Button)) as Button;
		m_buyButtonB = _transform.Find("BuyButton").GetComponent(typeof(Button)) as Button;
		m_closeButtonB = _transform.Find("CloseButton").GetComponent(typeof(Button)) as Button;
		m_backgroundI = _transform.Find("Background").GetComponent(typeof(Image)) as Image;
		m_actContentT = _transform.Find("scroll/ActContent").GetComponent(typeof(Text)) as Text;
		
		m_timeTextT = _transform.Find("TimeText").GetComponent(typeof(Text)) as Text;
		
	}
	private void RegisterAllMessages()
	{
		//注册事件
		m_drawButtonB.onClick.AddListener(ResponseDrawButton);
		m_buyButtonB.onClick.AddListener(ResponseBuyButton);
		m_closeButtonB.onClick.AddListener(ResponseCloseButton);
		vp_GlobalEvent<BuyManager.EN_KindType,EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE,OnPayCallBack);
		// mReset is bound directly, so any player data change refreshes the texts and button
		// states, even while the panel is hidden.
		vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE,mReset);
	}
	
	private void UnregisterAllMessages()
	{
		m_drawButtonB.onClick.RemoveAllListeners();
		m_buyButtonB.onClick.RemoveAllListeners();
		m_closeButtonB.onClick.RemoveAllListeners();
		vp_GlobalEvent<BuyManager.EN_KindType,EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE,OnPayCallBack);
		vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE,mReset);
	}
	
	private void executeInit()
	{
	}
	//重置
	private void mReset()
	{
        PopGiftManager.ActiveControl.ActiveControlInfo _CADailyChargeT = PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeGunLuckDraw);
		
		m_timeTextT.text = string.Format("{0} - {1}"	, _CADailyChargeT.m_strart_time.ToString("yyyy/MM/dd"), _CADailyChargeT.m_end_time.ToString("yyyy/MM/dd"));
		m_actContentT.text = string.Format("{0}\n{1}", _CADailyChargeT.m_rule, _CADailyChargeT.m_reward_rule);
		// This must run before the background and button calls below, since they read the type and
		// weapon id it sets.
		FirearmsLotteryMag.Internals.init(_CADailyChargeT.extra_string_data);
		m_backgroundI.sprite = FirearmsLotteryMag.Internals.GetBackground();
		// The buy button shows only while a weapon id is set and GetSameGun reports 0 for it. The
		// draw button shows only once the stored phone flag equals 1.
		m_buyButtonB.gameObject.SetActive(FirearmsLotteryMag.Internals.IsObtain());
		
		m_drawButtonB.gameObject.SetActive(FirearmsLotteryMag.Internals.IsMobilephones());
	}
	
	//响应事件
	private void ResponseDrawButton()
	{
		DataReportManager.instance.RecordButton("显示枪械抽奖活动购买按钮");
		PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_PhoneBoard, true);
		vp_GlobalEvent<PopGiftManager.ActiveType,int>.Send(EventName.PHONE_UPLOAD_ACTIVEM, PopGiftManager.ActiveType.EnmActiveTypeGunLuckDraw,10);
	}
	private void ResponseBuyButton()
	{
		DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_FIREARMSLOTTERY;
		DataReportManager.instance.RecordButton("显示枪械抽奖活动参与抽奖按钮");
		// This buys whatever kind FirearmsLotteryMag.init last chose for the activity.
		BuyManager.GetInstance().ShopBuy(FirearmsLotteryMag.Internals.GetKindType(), "10", EN_PAYMENT.SDK);
	}
	
	private void ResponseCloseButton()
	{
		// Hides the root first so it disappears at once, then destroys it 0.3 seconds later
		// through TimerUtil.
		transform.root.gameObject.SetActive(false);
		TimerUtil.In(0.3f, () =>
		{
			Destroy(transform.root.gameObject);
		});
        
	}
	
	private void OnPayCallBack(BuyManager.EN_KindType kindID, EN_PAYSTATE state)
	{
		
		if (kindID == FirearmsLotteryMag.Internals.GetKindType() && state == EN_PAYSTATE.success)
		{
			// The flag is written only while it is still 0, so repeated payments leave it at 1.
			// mReset then shows the draw button.
			if(PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeGunLuckDraw).GetMobilephones() == 0)
			{
				PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeGunLuckDraw).SaveMobilephone(1);
			}
			
			
			mReset();
		}
	}
	#endregion
}

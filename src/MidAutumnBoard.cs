/*
 * Runs a two-tab seasonal activity board. On creation it finds its child UI by fixed hierarchy
 * paths, wires the button listeners, and hides both panels and checkmarks. Each time it is enabled
 * it asks for server time, then for accumulated player activity; only when both succeed does
 * mReset fill the dates and rules and open the moon cake tab. A failed time request shows a
 * network error popup instead. Closing destroys the object, and OnDestroy then removes the
 * listeners.
 */
using UnityEngine;
using static GameDefine;
using CodeStage.AntiCheat.ObscuredTypes;
using BestHTTP;
using static MidAutumnMag;

 
public class MidAutumnBoard:MonoBehaviour
{    
	//----------Components
	private Transform _transform;
	//----------Components>>
	
	//----------UI
	private UnityEngine.UI.Button m_closeButtonB;
	private UnityEngine.UI.Button m_moonCakeToggle;
	private UnityEngine.UI.Button m_autumumToggle;
	private GameObject m_moonCakePanelI;
	private GameObject m_autumumPanelI;
	private GameObject m_moonCakeToggleNoticeI;
	private GameObject m_autumnToggleNoticeI;
	
	private UnityEngine.UI.Text m_ActiveTimeText;
	private UnityEngine.UI.Text m_ActiveIntroduce;
	private HTTPRequest request;
 
	private GameObject m_mooncakeCheck;
	private GameObject m_midshopCheck;

	//----------UIEnd>>
	
	void Awake()
	{
		// Order matters: init must cache the references before listeners are added and panels
		// hidden. A wrong path makes Find return null, so the chained GetComponent or gameObject
		// access throws here.
		init();
		RegisterAllMessages();
		executeInit();
	}
	
	void OnDisable()
	{
		
	}
	
	void OnDestroy()
	{
		// RemoveAllListeners also drops any listener added to these buttons elsewhere, not only
		// the three added in RegisterAllMessages.
		UnregisterAllMessages();
	}
	
	//---------private functions
	void init()
	{
		_transform = transform;
		m_closeButtonB = _transform.Find("root/mask/CloseButton").GetComponent(typeof(UnityEngine.UI.Button)) as UnityEngine.UI.Button;
		m_moonCakePanelI = _transform.Find("root/mask/MoonCakePanel").gameObject;
		m_autumumPanelI = _transform.Find("root/mask/AutumumPanel").gameObject;
		m_moonCakeToggleNoticeI = _transform.Find("root/mask/group/moonCakeToggle/Notice").gameObject;
		m_autumnToggleNoticeI = _transform.Find("root/mask/group/autumnToggle/Notice").gameObject;
		
		m_moonCakeToggle = _transform.Find("root/mask/group/moonCakeToggle").GetComponent(typeof(UnityEngine.UI.Button))as UnityEngine.UI.Button;
		m_autumumToggle = _transform.Find("root/mask/group/autumnToggle").GetComponent(typeof(UnityEngine.UI.Button))as UnityEngine.UI.Button;
		

		m_ActiveTimeText = _transform.Find("root/mask/TimeText").GetComponent(typeof(UnityEngine.UI.Text))as UnityEngine.UI.Text;
		m_ActiveIntroduce = _transform.Find("root/mask/MoonCakePanel/activetitle/ActiveIntroduce").GetComponent(typeof(UnityEngine.UI.Text)) as UnityEngine.UI.Text;
		
		m_mooncakeCheck = _transform.Find("root/mask/group/moonCakeToggle/background/checkmark").gameObject;
		m_midshopCheck = _transform.Find("root/mask/group/autumnToggle/background/checkmark").gameObject;
	}
	
	void RegisterAllMessages()
	{
		m_closeButtonB.onClick.AddListener(ResponseCloseButton);
		m_moonCakeToggle.onClick.AddListener(OnResponseMoonCakeToggle);
		m_autumumToggle.onClick.AddListener(OnResponseAutumnToggle);
	}
	
	void UnregisterAllMessages()
	{
		m_closeButtonB.onClick.RemoveAllListeners();
		
		m_moonCakeToggle.onClick.RemoveAllListeners();
		m_autumumToggle.onClick.RemoveAllListeners();
	}
	
	void executeInit()
	{
		// Nothing is shown at first; a tab appears only once the network chain succeeds or the
		// player taps a tab.
		m_mooncakeCheck.SetActive(false);
		m_midshopCheck.SetActive(false);

		m_moonCakePanelI.SetActive(false);
		m_autumumPanelI.SetActive(false);
	}

	public void Update()
	{
	}
	
	void OnEnable()
	{
		// Awake runs before the first OnEnable, so the references exist. Because this runs on
		// every enable, reopening the board fetches the data again.
		getTime();

	}
	
	
	private void mReset()
	{ 
		PopGiftManager.ActiveControl.ActiveControlInfo po_info = PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeNewCollect) as PopGiftManager.ActiveControl.ActiveControlInfo;
		// When open, dates 09-15 and 09-21 yield "09月15日-09月21日". Otherwise only the rule text
		// changes, and the time text keeps its previous value.
		if(po_info.IsInOpen())
		{
			m_ActiveTimeText.text=po_info.m_reward_str_time.ToString("MM月dd日")+"-"+po_info.m_reward_end_time.ToString("MM月dd日");
        	m_ActiveIntroduce.text=po_info.m_rule;
		}
		else
		{
			m_ActiveIntroduce.text="活动已结束!";
		}
		 
		// Every refresh resets the view to the moon cake tab, whatever tab was selected.
		OnResponseMoonCakeToggle();
 
	}
	//---------private functions end>>
	//---------event handler:
	private void ResponseCloseButton()
	{
		Destroy(gameObject);
	}
	
	private void getTime()
	{
		PopGiftManager.Internals.GetTime(OnGetTime);    //外网协议参数服务器时间获取
	}
	
	private void OnGetTime(PopGiftManager.ActiveNetStatus NetStatus)
	{
		//获取时间成功后 请求累计玩家行为.
		if(NetStatus==PopGiftManager.ActiveNetStatus.Successful)
		{
			// A failure of this second request takes no branch, so both panels stay hidden.
			Internals.GetActAccumulative(OnGetActAccumulative);
		}
		else//网络错误
		{
			// The popup callback only clears the stored request; the board itself stays open.
			PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, () => { CloseAttendance(); });
		}
		
		
	}
	
	private void OnGetActAccumulative(PopGiftManager.ActiveNetStatus NetStatus)
	{
		if(NetStatus==PopGiftManager.ActiveNetStatus.Successful)
		{
			// This flag lives on Internals, so other code reading it sees the successful fetch.
			Internals.NetisOk = true;
			mReset();
		}
	}
	
	private void CloseAttendance()
	{
		if (request != null)
		{
			// Clearing the callback before dropping the reference keeps a late response from
			// reaching this board.
			request.Callback = null;
			request = null;
		}
	}
	
	private void OnResponseMoonCakeToggle()
	{
		m_mooncakeCheck.SetActive(true);
		m_midshopCheck.SetActive(false);
		m_moonCakePanelI.gameObject.SetActive(true);
		m_autumumPanelI.gameObject.SetActive(false);
	}
	
	private void OnResponseAutumnToggle()
	{
		// Mirrors the moon cake handler, so exactly one panel and its checkmark are visible at a
		// time.
		m_mooncakeCheck.SetActive(false);
		m_midshopCheck.SetActive(true);
		m_autumumPanelI.gameObject.SetActive(true);
		m_moonCakePanelI.gameObject.SetActive(false);
	}
 
	//---------event handler>>
	
}

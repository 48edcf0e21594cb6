/*
 * Controls one gift package row of the activity window. zAwake gives the row its slot index, which
 * fixes its package type and icon. mReset then shows how many drop items the player owns against
 * the package cost and whether today's exchange is still open. Pressing receive asks for the
 * server time; on success it records the exchange date, creates an award popup under the window
 * root, takes the cost from the player's items and refreshes the whole window through the
 * manager's m_winDowReset callback.
 */
using UnityEngine;
using UnityEngine.UI;
using BestHTTP;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

/// <summary>
/// 
/// 七夕节 活动内的 礼盒活动
/// 
/// </summary>
public class SeventheveningItem : MonoBehaviour
{
	//  界面的UI元素定义区域，都必须加上 private 修饰 - BEG
	private Transform _transform;
	/// <summary>
	/// Slot index 0 to 2 assigned by the window; it selects the package type and is the key for the
	/// stored exchange date.
	/// </summary>
	private int m_pId;
	private Button m_receiveB;
	private Button m_alreadyI;
	private Image m_giftImgI;
	private Image m_materialImgI;
	private Text m_explainT;
	private Text m_numTextT;
	private Transform m_StartAwardBoard;
	private SeventheveningMag.E_PackageType m_packageType;

	private SeventhAwardBoard m_seventhAwardBoardScript;
	private HTTPRequest request;
	GameDefine.SeventheveningInfo m_Seventheveningstruct ;
	/// <summary>
	/// Cost read from consume_collectNum; it is deducted from the drop item on a successful
	/// exchange.
	/// </summary>
	private int m_collectReqNum;
    private int m_collectHasNum;
	#region MonoBehaviour methods
	/// <summary>
	/// Guarded like the award board: init sets _transform, so only the first call runs setup. m_pId
	/// must be set before executeInit, which switches on it.
	/// </summary>
	public void zAwake(int i)
	{
		if (_transform != transform) 
		{
            m_pId = i;
			init();
			executeInit();
			RegisterAllMessages();
		}
	}
	
	private void OnDisable()
	{
	}
	
	private void OnDestroy()
	{
		UnregisterAllMessages();
	}
	
	#endregion	    

	private void init ()
	{
        _transform = transform;
		// init ui object
        m_receiveB = _transform.Find("Receive").GetComponent(typeof(Button)) as Button;
        m_alreadyI = _transform.Find("Already").GetComponent(typeof(Button)) as Button;
		m_giftImgI = _transform.Find ("GiftImg").GetComponent (typeof(Image))as Image;
        m_materialImgI = _transform.Find("MaterialImg").GetComponent(typeof(Image)) as Image;
        m_explainT = _transform.Find("MaterialImg/Explain").GetComponent(typeof(Text)) as Text;
        m_numTextT = _transform.Find("NumText").GetComponent(typeof(Text)) as Text;
	}
	
	private void RegisterAllMessages ()
	{
		m_receiveB.onClick.AddListener (ResponseReceive);
	}
	
	private void UnregisterAllMessages ()
	{
        m_receiveB.onClick.RemoveAllListeners();
	}
	
	private void executeInit ()
	{
		// An index outside 0 to 2 leaves m_packageType at its default and the icon unchanged.
		switch (m_pId) {
		case 0:
			this.m_packageType = SeventheveningMag.E_PackageType.EnmPackageSignleDog;
			m_giftImgI.sprite =IconManager.Instance.GetSpriteByImgName("Activity/SecondAnniversaryUi/xuanwu");
			m_giftImgI.SetNativeSize();
			break;
		case 1:
			this.m_packageType = SeventheveningMag.E_PackageType.EnmPackageSeventheven;
			m_giftImgI.sprite =IconManager.Instance.GetSpriteByImgName("Activity/SecondAnniversaryUi/tanlang");
			m_giftImgI.SetNativeSize();
			break;
		case 2:
			this.m_packageType = SeventheveningMag.E_PackageType.EnmPackageallLife;
			m_giftImgI.sprite =IconManager.Instance.GetSpriteByImgName("Activity/SecondAnniversaryUi/zhuque");
			m_giftImgI.SetNativeSize();
			break;
		}
        // Rows start in the already state until mReset decides otherwise.
        m_receiveB.gameObject.SetActive(false);
        m_alreadyI.gameObject.SetActive(true);
	}
    /// <summary>
	/// 重置
    /// </summary>
	public void mReset(GameDefine.SeventheveningInfo _Seventheveningstruct)
	{
		m_Seventheveningstruct = _Seventheveningstruct;	
        // Owned count of the activity drop item, shown against the cost as owned/required, for
        // example 3/5.
        m_collectHasNum = ItemManager.instance.getItemNumById (SeventheveningMag.Internals.GetSeventhDropID ());
		m_collectReqNum = (int)m_Seventheveningstruct.consume_collectNum;
		
        m_explainT.text = string.Format("{0}{1}{2}",m_collectHasNum ,"/",m_collectReqNum);
		DateTime lastChangeTime =  GlobalData.CurrentTime;

		
		// When IsSetlastChange returns true for now and this slot, the receive button is shown and
		// the count text reads 0/1. The button is full colour and clickable only when owned covers
		// the cost (for example 5 of 5), and greyed and disabled otherwise. When it returns false,
		// the already state is shown and the text reads 1/1.
		if (SeventheveningMag.Internals.IsSetlastChange(lastChangeTime,m_pId) == true)
		{
			if (m_collectHasNum >= m_collectReqNum)
			{
				m_receiveB.GetComponent<Image>().color = new Color(1, 1, 1);
				m_receiveB.enabled = true;
			}
			else
			{
				m_receiveB.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
				m_receiveB.enabled = false;
			}
            SetReceiveBtnState(true);
			m_numTextT.text = string.Format("{0}", "每日兑换限制次数0/1");
		}
		else
		{
            SetReceiveBtnState(false);
			m_numTextT.text = string.Format("{0}", "每日兑换限制次数1/1");
		}
        
	}
	#region Events Response
	private void ResponseReceive()
	{
		// Buttons switch to the already state right away, before the server answers. A failed
		// request leaves them that way until the next refresh.
		GetWard();
        m_alreadyI.gameObject.SetActive(true);
        m_receiveB.gameObject.SetActive(false);
	}
	//领取奖励
	private void GetWard()
	{
		PopGiftManager.Internals.GetTime(OnGetTime);
	}
	private void OnGetTime(PopGiftManager.ActiveNetStatus NetStatus)
	{
		if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
		{
			DateTime lastChangeTime =  GlobalData.CurrentTime;
			// The date is stored and the popup built before the cost is deducted. The window
			// refresh comes last, so rows reread the reduced count and the new date. AddItem with
			// the negative cost removes it, for example owning 7 with cost 5 leaves 2.
			SeventheveningMag.Internals.SetLastSeventhDate(lastChangeTime,this.m_pId);
			this.BornAwardBoard();
			ItemManager.instance.AddItem(SeventheveningMag.Internals.GetSeventhDropID(), -m_collectReqNum);
			if (SeventheveningMag.Internals.m_winDowReset != null)
				SeventheveningMag.Internals.m_winDowReset();
		}
		else
		{
			PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, () => {
				CloseAttendance(); 
			});
		}

	}
	public void CloseAttendance ()
	{
		if (request != null) {
			request.Callback = null;
			request = null;
		}
		// Hides the ancestor four levels above this row rather than destroying anything.
		transform.parent.parent.parent.parent.gameObject.SetActive (false);
	}

    private void SetReceiveBtnState(bool isShow)
    {
        m_receiveB.gameObject.SetActive(isShow);
        m_alreadyI.gameObject.SetActive(!isShow);
    }
	//得到奖励
	private void BornAwardBoard()
	{
		// Loads the award popup prefab from Resources and parents it under the window root
		// published by SeventheveningBoard, so that board's Awake must have run first.
		GameObject obj = GameObject.Instantiate (Resources.Load("common/StarAwardPg"))as GameObject;
		obj.SetActive (true);
        obj.transform.parent = SeventheveningMag.Internals.m_Root.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = Vector3.one;
		RectTransform rectCom = obj.GetComponent<RectTransform> ();
		// Copies this row's horizontal offsets and insets the popup by 1 unit at the top and
		// bottom.
		rectCom.offsetMax = new Vector2(GetComponent<RectTransform>().offsetMax.x,-1);
		rectCom.offsetMin = new Vector2(GetComponent<RectTransform>().offsetMin.x,1);
		m_seventhAwardBoardScript = obj.gameObject.GetComponent(typeof(SeventhAwardBoard))as SeventhAwardBoard;
		m_seventhAwardBoardScript.zAwake (m_Seventheveningstruct,this.m_packageType);
		// Reports the press with the 1-based slot number, so slot 0 reports 1.
		DataReportManager.instance.RecordButton (string.Format ("七夕活动点击兑换{0}" , m_pId  + 1 ) );
		this.m_numTextT.text = string.Format("{0}", "每日兑换限制次数1/1");

	}
	#endregion // Events Response
}

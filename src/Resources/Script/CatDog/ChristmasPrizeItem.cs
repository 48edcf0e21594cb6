/*
 * Drives one prize card in a points-exchange activity. mReset fills the card from a
 * CatChristmasInfo entry and picks which of four buttons is shown, and Update re-checks the timed
 * lock at a fixed interval. The exchange button sends a request through MidAutumnMag.Internals,
 * and OnShopExchange handles the reply. Button state comes from SaveManager: a per-shop-id
 * exchange flag and the locally stored score, which is reduced after a successful exchange. zAwake
 * must run before mReset, because it looks up the child widgets and wires the exchange button;
 * OnDestroy removes that listener.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static PopGiftManager;
using static GameDefine;
using static CatDagMag;
using static MidAutumnMag;
using BestHTTP;



public class ChristmasPrizeItem : MonoBehaviour {

	Transform _transform;


	Button m_changeBtnB;				//兑换按钮
	Button m_NotChangeBtnB;             //条件不足点击按钮
	Button m_HasChangeBtnB;             //已兑换
	Button m_UnlockBtnB;				//解锁

	Text m_nameTxtT;					//奖品名字
	Text m_requireMoonTxtT;				//所需积分数

	/// <summary>
	/// Shop id copied from m_ShopStruct; it is the key for the SaveManager exchange flag and the id
	/// sent in the exchange request.
	/// </summary>
	int m_Id;							//ID值

	string m_message;

	CatChristmasInfo m_ShopStruct;   	//兑换的列表

	ObjectInfo m_exchangeStruct;
	pvp.GoodsInfo m_owngoodStruct;		//拥有奖励结构体
	GetTruthRewardInfo m_getTruthRewardstruct;  //实物结构体

	List<ObjectInfo> m_ExchangeDataList;//给客户端传来的list

	List<pvp.GoodsInfo> m_owngoodsList = new List<pvp.GoodsInfo> ();

	HTTPRequest request ;

	Image m_BG;							//背景

	Image m_prizeObjectImgI;			//奖品图片
	GetTruthRewardInfo m_getTruthRewardStuct;//实物信息结构体

	/// <summary>
	/// Once set to true it is never cleared, so the card stays on the timed-lock path for the rest
	/// of its life.
	/// </summary>
	bool m_iphoneSwitch;				//iPhone开关，如果获取新的活动是iPhone 则开关是true
	/// <summary>
	/// Makes IphoneBtnReset compare the prize id against the special ids only on its first call.
	/// </summary>
	bool m_checkIphone = true;			//检查iPhone

	/// <summary>
	/// Seconds since the last periodic lock check; Update resets it to zero each time it reaches
	/// the limit.
	/// </summary>
	float m_time; 						//记录时间，按分轮询刷新

	/// <summary>
	/// Called from outside instead of Unity's Awake. Order matters: init finds the buttons,
	/// RegisterAllMessages needs m_changeBtnB, and executeInit creates the structs that later calls
	/// fill.
	/// </summary>
	public void zAwake()
	{
		init ();
		RegisterAllMessages ();
		executeInit ();
	}

	void OnDisable()
	{
		
	}

	void OnDestroy()
	{
		UnregisterAllMessages ();	
	}

	void init ()
	{
		_transform = transform;

		// Fixed child paths; if a child is missing, Find returns null and the GetComponent call
		// throws.
		m_changeBtnB = _transform.Find ("ChangeBtn").GetComponent (typeof(Button)) as Button;
		m_NotChangeBtnB = _transform.Find ("NotchangeBtn").GetComponent (typeof(Button)) as Button;
		m_HasChangeBtnB = _transform.Find ("HaschangeBtn").GetComponent (typeof(Button)) as Button;
		m_UnlockBtnB = _transform.Find ("UnlockchangeBtn").GetComponent (typeof(Button)) as Button;

		m_prizeObjectImgI = _transform.Find ("PrizeObjectImg").GetComponent (typeof(Image)) as Image;
		m_nameTxtT = _transform.Find ("titleImg/NameTxt").GetComponent (typeof(Text)) as Text;
		m_requireMoonTxtT = _transform.Find ("RequireImg/RequireMoonTxt").GetComponent (typeof(Text)) as Text;

		m_BG = _transform.Find ("titleImg").GetComponent (typeof(Image)) as Image;
	}

	void RegisterAllMessages ()
	{
		m_changeBtnB.onClick.AddListener (ResponseChangeBtn);
	}

	void UnregisterAllMessages ()
	{
		m_changeBtnB.onClick.RemoveAllListeners (); 
	}

	void executeInit ()
	{
		m_ExchangeDataList = new List<ObjectInfo> ();
		m_getTruthRewardstruct = new GetTruthRewardInfo ();
		m_exchangeStruct = new ObjectInfo ();
		m_owngoodStruct = new pvp.GoodsInfo ();
	}

	void Update()
	{
		m_time += Time.deltaTime;

		// With a limit of 60, for example, the lock is re-evaluated every 60 seconds, so an unlock
		// shows up without reopening the panel.
		if(m_time >= (int)CatDagMag.Internals.m_resetTime)
		{
			m_Id = m_ShopStruct.shopId;

			IphoneBtnReset ();

			m_time = 0;
		}
	}

	//外部调用刷新奖品item
	public void mReset(CatChristmasInfo _midNewYearsShopStruct)
	{
		//参数结构体信息
		m_ShopStruct = _midNewYearsShopStruct;
		m_Id = m_ShopStruct.shopId;

		// Runs first so that m_iphoneSwitch is known; timed-lock prizes get their buttons there,
		// and only other prizes go through NormalBtnReset.
		IphoneBtnReset ();

		if (m_iphoneSwitch == false) 
		{
			NormalBtnReset ();
		}
	
		//配置结构体信息读取
		switch(m_ShopStruct.Good_list [0].objectType)
		{
		case EN_ObjectType.ObjectWeapen:
			{
				m_BG.sprite = IconManager.Instance.GetSpriteByImgName ("Activity/ChristmasDayUI/diban_1");
				string _wpnNameStr = wpnConfig.Instance ().getById (m_ShopStruct.Good_list [0].objectId.ToString (), "wpn_name");
				m_nameTxtT.text = _wpnNameStr;
				m_nameTxtT.color = new Color (73f / 255f, 48f / 255f, 0);
				m_prizeObjectImgI.sprite = IconManager.Instance.GetSpriteOfWeaponByWeaponID (m_ShopStruct.Good_list [0].objectId);
				m_prizeObjectImgI.SetNativeSize ();
				// Weapon icons are shown at 70% of their native size.
				m_prizeObjectImgI.transform.localScale = Vector3.one * 0.7f;
				break;
			}

		case EN_ObjectType.ObjectDiamond:
			{
				m_BG.sprite = IconManager.Instance.GetSpriteByImgName ("Activity/ChristmasDayUI/diban");
				m_nameTxtT.text = string.Format ("{0}{1}", m_ShopStruct.Good_list [0].objectNum, "钻石");
				m_prizeObjectImgI.sprite = IconManager.Instance.GetSpriteByImgName ("z_diamond3");
				m_prizeObjectImgI.SetNativeSize ();
				break;
			}

		case EN_ObjectType.ObjectGold:
			{
				m_BG.sprite = IconManager.Instance.GetSpriteByImgName ("Activity/ChristmasDayUI/diban");
				m_nameTxtT.text = string.Format ("{0}{1}", m_ShopStruct.Good_list [0].objectNum, "金币");
				m_prizeObjectImgI.sprite = IconManager.Instance.GetSpriteByImgName ("z_gold3");
				m_prizeObjectImgI.SetNativeSize ();
				break;
			}

		case EN_ObjectType.ObjectTrueThing:
			{
				m_BG.sprite = IconManager.Instance.GetSpriteByImgName ("Activity/ChristmasDayUI/diban_1");

				if (!m_iphoneSwitch) 
				{
					// Shows name plus remaining/total, e.g. 3 left of 10 gives "(3/10)".
					m_nameTxtT.text = string.Format("{0}({1}/{2})", active_object.Instance().getById(m_ShopStruct.Good_list[0].objectId.ToString(), "object_name"), m_ShopStruct.remindexchangeNum, m_ShopStruct.totalexchangeNum);

				}
				else
				{
					// For a switched prize the remaining count is not read from the server: it
					// shows 0 once SaveManager holds the flag set at unlock, otherwise 1.
					if (SaveManager.Instance.GetChristmasIphone ()) 
					{
						m_nameTxtT.text = string.Format("{0}({1}/{2})", active_object.Instance().getById(m_ShopStruct.Good_list[0].objectId.ToString(), "object_name"), 0, m_ShopStruct.totalexchangeNum);
					}
					else
					{
						m_nameTxtT.text = string.Format("{0}({1}/{2})", active_object.Instance().getById(m_ShopStruct.Good_list[0].objectId.ToString(), "object_name"), 1, m_ShopStruct.totalexchangeNum);
					}
				}
				m_nameTxtT.color = new Color (73f / 255f, 48f / 255f, 0);
				// Kept so that ShowPhoneUI can be given this reward info after a successful
				// exchange.
				m_getTruthRewardstruct = MidAutumnMag.Internals.GetTruthReward (m_ShopStruct.Good_list [0].objectId, ActiveType.EnmActiveTypeChristmas, PHONE_CHANNEL.p_Christmas);
				m_prizeObjectImgI.sprite = IconManager.Instance.GetSpriteOfTruthAwardName(m_ShopStruct.Good_list [0].objectId);
				m_prizeObjectImgI.SetNativeSize ();
				break;
			}

		case EN_ObjectType.ObjectItem:
			{
				m_BG.sprite = IconManager.Instance.GetSpriteByImgName ("Activity/ChristmasDayUI/diban");
				m_nameTxtT.text = string.Format ("{0}x{1}", m_ShopStruct.Good_list [0].objectNum, items.Instance ().getById (m_ShopStruct.Good_list [0].objectId.ToString (), "items_name"));
				m_prizeObjectImgI.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_ShopStruct.Good_list [0].objectId);
				m_prizeObjectImgI.SetNativeSize ();
				break;
			}
		}
		m_requireMoonTxtT.text = string.Format ("{0}{1}", m_ShopStruct.Cost_obj.objectNum, "积分");
	}

	//检查是否iPhone
	void IphoneBtnReset()
	{
		if (m_checkIphone) 
		{
			if(m_ShopStruct.Good_list[0].objectId == CatDagMag.Internals.m_iphone6s_Id ||  m_ShopStruct.Good_list[0].objectId == CatDagMag.Internals.m_iphone7_Id 
				|| m_ShopStruct.Good_list[0].objectId == CatDagMag.Internals.m_iphone7Plus_Id || m_ShopStruct.Good_list[0].objectId == CatDagMag.Internals.m_jinliS9_Id)
			{	
				m_iphoneSwitch = true;
			}
			m_checkIphone = false;
		}

		//如果是iPhone，判断领取的时间是否符合要求
		if(m_iphoneSwitch)
		{
			// Unlocking needs the local day-of-month to equal m_endTime.Day and the local hour to
			// be at least m_unLockTime; with 20, for example, 19:59 keeps the unlock button and
			// 20:00 hides it.
			if(System.DateTime.Now.Day == CatDagMag.Internals.m_endTime.Day)
			{
				if(System.DateTime.Now.Hour >= (int)CatDagMag.Internals.m_unLockTime)
				{
					m_UnlockBtnB.gameObject.SetActive (false);
					// Persists the flag that mReset reads to show 0 remaining on later refreshes.
					SaveManager.Instance.SetChristmasIphone ();

					m_nameTxtT.text = string.Format("{0}({1}/{2})", active_object.Instance().getById(m_ShopStruct.Good_list[0].objectId.ToString(), "object_name"), 0, m_ShopStruct.totalexchangeNum);
					NormalBtnReset ();

				}
				else
				{
					m_UnlockBtnB.gameObject.SetActive (true);

					m_changeBtnB.gameObject.SetActive (false);
					m_HasChangeBtnB.gameObject.SetActive (false);
					m_NotChangeBtnB.gameObject.SetActive (false);
				}
			}
			else
			{
				m_UnlockBtnB.gameObject.SetActive (true);
				
				m_changeBtnB.gameObject.SetActive (false);
				m_HasChangeBtnB.gameObject.SetActive (false);
				m_NotChangeBtnB.gameObject.SetActive (false);
			}
		}
	}

	//普通按钮状态
	void NormalBtnReset()
	{
		// A true result leads to the exchange or not-enough button, depending on score; false
		// shows the already-exchanged button.
		if (SaveManager.Instance.GetChristmasExchange (m_Id)) 
		{
			// E.g. score 500 and cost 300 shows the exchange button; score 200 shows the
			// not-enough button.
			if (SaveManager.Instance.GetCatDogScore () >= (int)m_ShopStruct.Cost_obj.objectNum) 
			{
				m_UnlockBtnB.gameObject.SetActive (false);

				m_changeBtnB.gameObject.SetActive (true);
				m_HasChangeBtnB.gameObject.SetActive (false);
				m_NotChangeBtnB.gameObject.SetActive (false);
			} 
			else 
			{
				m_UnlockBtnB.gameObject.SetActive (false);

				m_changeBtnB.gameObject.SetActive (false);
				m_HasChangeBtnB.gameObject.SetActive (false);
				m_NotChangeBtnB.gameObject.SetActive (true);
			}
		} 
		else 
		{
			// This branch leaves the unlock button's state as it was.
			m_changeBtnB.gameObject.SetActive (false);
			m_NotChangeBtnB.gameObject.SetActive (false);
			m_HasChangeBtnB.gameObject.SetActive (true);
		}
	}
	
	//响应按钮的设置
	void ResponseChangeBtn()
	{
		// Compares server time with the device clock; the request is refused only when both the
		// minute and the day differ.
		System.DateTime _now = GlobalData.CurrentTime;
		if ((_now.Minute != System.DateTime.Now.Minute) && (_now.Day != System.DateTime.Now.Day))
		{
			PopUiManager.GetInstance ().ShowPresentPopUI (PopUiManager.EN_PopType.e_CustomDialog, "本地时间和服务器时间不同步\n\n请获取网络时间后重试", false);
			return;
		}

		// The list is reused between clicks, so it is cleared to send only the current cost entry.
		m_owngoodsList.Clear ();

		// 拥有消耗的道具
		m_owngoodStruct.id = m_ShopStruct.Cost_obj.objectId;
		// Sends the locally stored score as the amount held of the cost item.
		m_owngoodStruct.num = SaveManager.Instance.GetCatDogScore ();
		m_owngoodStruct.type = (int)m_ShopStruct.Cost_obj.objectType;
		m_owngoodsList.Add (m_owngoodStruct);

		// OnShopExchange receives the resulting status; 2 is passed through unchanged.
		MidAutumnMag.Internals.AutumunExchange (OnShopExchange, 2, m_Id, m_owngoodsList, ActiveType.EnmActiveTypeChristmas);
	}

	//按钮点击之后，列表状态改变
	void OnShopExchange(ActiveNetStatus NetStatus)
	{
		if (NetStatus == ActiveNetStatus.Successful)
		{
			m_ExchangeDataList = MidAutumnMag.Internals.GetExchangeList();
			// Deducts the cost locally by saving a negative amount.
			SaveManager.Instance.SaveCatDogScore (-(int)m_ShopStruct.Cost_obj.objectNum);

			// Branches on the type of the first object the exchange returned.
			switch (m_ExchangeDataList [0].objectType)
			{
				//gift因为有实物奖励，兑换成功之后弹出提示对话框
			case EN_ObjectType.ObjectTrueThing:
				{
					MidAutumnMag.Internals.GetAwardGirdId (m_ExchangeDataList [0].objectId, m_ExchangeDataList [0].objectType, PopGiftManager.ActiveType.EnmActiveTypeChristmas);

					PopUiManager.GetInstance ().ShowPhoneUI (m_getTruthRewardstruct);
					// Shows one fewer remaining on screen only; m_ShopStruct keeps its old count.
					m_nameTxtT.text = string.Format("{0}({1}/{2})", active_object.Instance().getById(m_ShopStruct.Good_list[0].objectId.ToString(), "object_name"), m_ShopStruct.remindexchangeNum - 1, m_ShopStruct.totalexchangeNum);
					break;
				}
			default:
				{
					m_message = "恭喜您成功领取道具!";
					PopUiManager.GetInstance ().ShowMidAutumnTip (m_message);
					// Adds the returned objects to the player; 84 is passed through as-is.
					AddObjectManager.Instance.AddObjectByObjectInfoList (m_ExchangeDataList,84);
					break;
				}
			}

			m_changeBtnB.gameObject.SetActive (false);
			m_NotChangeBtnB.gameObject.SetActive (false);
			m_HasChangeBtnB.gameObject.SetActive (true);

			// Records the exchange for m_Id under the same key NormalBtnReset reads on later
			// refreshes.
			SaveManager.Instance.SetChristmasExchange (m_Id ); //记录兑换
		}
		else if (NetStatus == ActiveNetStatus.EnmExchangeNoNum)
		{
			m_message = "非常抱歉,奖品在上一秒已经被抢光了哦！";
			PopUiManager.GetInstance ().ShowMidAutumnTip (m_message);
		}
		else if (NetStatus == ActiveNetStatus.EnmConditionFaild)
		{
			// A condition failure is reported as sold out when the prize is a real-world item with
			// no remaining stock.
			if (m_ShopStruct.remindexchangeNum <= 0 && m_ShopStruct.Good_list [0].objectType == EN_ObjectType.ObjectTrueThing) 
			{
				m_message = "非常抱歉,奖品在上一秒已经被抢光了哦！";
			} 
			else 
			{
				m_message = "您未满足兑换条件!";
			}
			PopUiManager.GetInstance ().ShowMidAutumnTip (m_message);
		}
		else
		{
			// Any other status shows a network-error popup whose callback runs CloseAttendance.
			PopUiManager.GetInstance ().ShowPopUI (PopUiManager.EN_PopType.e_NetError, delegate() {
				CloseAttendance();
			});
		}
	}

	/// <summary>
	/// Detaches the callback and drops the request, so a late response does not reach this card.
	/// </summary>
	public void CloseAttendance()
	{
		if (request != null)
		{
			request.Callback = null;
			request = null;
		}
	}
}

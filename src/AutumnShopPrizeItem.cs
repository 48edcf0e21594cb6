/*
 * Drives one prize card in a mid-autumn exchange shop list. zAwake must run before mReset: it
 * looks up the child UI elements, wires the exchange button and creates working state. mReset
 * fills the card from a MidAutumnInfo, choosing background, name and icon by the type of the first
 * reward and the cost icon by the ID of the first cost. A click collects the player's held amount
 * of every cost item and sends it through Internals.AutumunExchange, with OnShopExchange receiving
 * the status; success deducts the costs locally, delivers the reward and disables the button.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BestHTTP;
using CodeStage.AntiCheat.ObscuredTypes;
using static GameDefine;
using static MidAutumnMag;

 

 
public class AutumnShopPrizeItem : MonoBehaviour
{    
	//----------Components
	private Transform _transform;
	//----------Components>>
	
	//----------UI
	private UnityEngine.UI.Button m_changeBtnB;
	private UnityEngine.UI.Image m_prizeObjectImgI;
	private UnityEngine.UI.Text m_nameTxtT;
	private UnityEngine.UI.Text m_requireMoonTxtT;
	//----------UIEnd>>
	
	private Int32 m_Id = 0;
	
	private MidAutumnInfo m_ShopStruct;
	private pvp.GoodsInfo m_owngoodStruct;
	private List<pvp.GoodsInfo> m_owngoodsList;
	
	private List<ObjectInfo> m_ExchangeDataList;
	private String m_message;
	private HTTPRequest request;
	private GetTruthRewardInfo m_getTruthRewardstruct;
	 
	private UnityEngine.UI.Text m_RemainExchangeTxt;
	private UnityEngine.UI.Image m_BG;
	private UnityEngine.UI.Image m_RequireImg;
	
	/// <summary>
	/// Called by the owner in place of Awake; the order matters because RegisterAllMessages uses
	/// the button that init looks up.
	/// </summary>
	public void zAwake()
	{
		init();
		RegisterAllMessages();
		executeInit();
	}
	
	void OnDisable()
	{
		
	}
	
	void OnDestroy()
	{
		// RemoveAllListeners clears every click handler on the button, including any added outside
		// this class.
		UnregisterAllMessages();
	}
	
	//---------private functions
	void init()
	{
		// Children are found by fixed paths; if a child is renamed, Find returns null and the
		// following GetComponent call throws.
		_transform = transform;
		m_changeBtnB = _transform.Find("ChangeBtn").GetComponent(typeof(UnityEngine.UI.Button)) as UnityEngine.UI.Button;
		m_prizeObjectImgI = _transform.Find("PrizeObjectImg").GetComponent(typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image;
		m_nameTxtT = _transform.Find("titleImg/NameTxt").GetComponent(typeof(UnityEngine.UI.Text)) as UnityEngine.UI.Text;
		m_requireMoonTxtT = _transform.Find("RequireMoonTxt").GetComponent(typeof(UnityEngine.UI.Text)) as UnityEngine.UI.Text;
		m_RemainExchangeTxt = _transform.Find("titleImg/RemainText").GetComponent(typeof(UnityEngine.UI.Text)) as UnityEngine.UI.Text;
		m_BG= _transform.Find("titleImg").GetComponent(typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image;
		m_RequireImg= _transform.Find("RequireMoonTxt/RequireImg").GetComponent(typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image;
	}
	
	void RegisterAllMessages()
	{
		m_changeBtnB.onClick.AddListener(ResponseChangeBtn);
	}

	void UnregisterAllMessages()
	{
		m_changeBtnB.onClick.RemoveAllListeners();
	}
	 
	void executeInit()
	{ 
		m_ExchangeDataList = new List<ObjectInfo>();
		// Starts as an empty instance, so ShowPhoneUI in OnShopExchange gets an object even when
		// mReset never filled it from a real-goods reward.
		m_getTruthRewardstruct=new GetTruthRewardInfo();
	}
	//---------private functions end>>
	
	/// <summary>
	/// 每次滑动时都会重置的内容.
	/// </summary>
	/// <param name="_midAutunmnStruct">_midAutunmnStruct.</param>
	//---------event handler:
    public void mReset(MidAutumnInfo _midAutunmnStruct)
	{
        // The card is reused as the list scrolls, so each call overwrites the displayed fields;
        // the last reward branch leaves the remaining-count text unchanged and the last cost
        // branch leaves the cost icon unchanged.
        m_ShopStruct = _midAutunmnStruct;

	    m_Id = m_ShopStruct.shopID;

		if (Internals.isHaveExchange(m_Id))
		{
			m_changeBtnB.GetComponent<UnityEngine.UI.Image>().color=new Color(1,1,1);
			// Button.enabled is what blocks clicks; the tint on the button's Image only changes
			// how it looks.
			m_changeBtnB.enabled=true;
		} 
		else
		{
			m_changeBtnB.GetComponent<UnityEngine.UI.Image>().color=new Color(0.5f,0.5f,0.5f); 
			m_changeBtnB.enabled=false;
		}
 
		
		// Only the first Good_list entry decides the display, so the list needs at least one
		// entry.
		if(m_ShopStruct.Good_list[0].objectType==EN_ObjectType.ObjectWeapen)
		{ 
			// A weapon whose ID equals Internals.m_specialGunId gets the activity background
			// instead of the yellow board.
			if(m_ShopStruct.Good_list[0].objectId==Internals.m_specialGunId)
			{
				m_BG.sprite=IconManager.Instance.GetSpriteByImgName("Activity/MidAutumnUI/zhongqiu_"); 
			}
			else
			{
				m_BG.sprite=IconManager.Instance.GetSpriteByImgName("shop_board_yellow");
			}
			m_RemainExchangeTxt.text="库存充足";
			m_nameTxtT.text=wpnConfig.Instance().getById(m_ShopStruct.Good_list[0].objectId.ToString(), "wpn_name");
			m_prizeObjectImgI.sprite=IconManager.Instance.GetSpriteOfWeaponByWeaponID(m_ShopStruct.Good_list[0].objectId);
		}
		else if(m_ShopStruct.Good_list[0].objectType==EN_ObjectType.ObjectDiamond)
		{
			m_BG.sprite=IconManager.Instance.GetSpriteByImgName("Activity/MidAutumnUI/zhongqiu_");
			m_RemainExchangeTxt.text="库存充足";
			// For example, objectNum 500 shows as 500 followed by the currency word.
			m_nameTxtT.text=String.Format("{0}{1}", m_ShopStruct.Good_list[0].objectNum, "钻石");
			m_prizeObjectImgI.sprite=IconManager.Instance.GetSpriteByImgName("z_diamond1");
		}
		else if(m_ShopStruct.Good_list[0].objectType==EN_ObjectType.ObjectGold)
		{
			m_BG.sprite=IconManager.Instance.GetSpriteByImgName("Activity/MidAutumnUI/zhongqiu_");
			m_RemainExchangeTxt.text="库存充足";
			m_nameTxtT.text=String.Format("{0}{1}", m_ShopStruct.Good_list[0].objectNum, "金币");
			m_prizeObjectImgI.sprite=IconManager.Instance.GetSpriteByImgName("z_gold3");
		}
		else if(m_ShopStruct.Good_list[0].objectType==EN_ObjectType.ObjectTrueThing)
		{
			m_BG.sprite=IconManager.Instance.GetSpriteByImgName("shop_board_yellow");
			m_RemainExchangeTxt.text=String.Format("{0}{1}", "剩余兑换次数：", m_ShopStruct.remindExchangeNum.ToString());
			// The struct returned by GetTruthReward supplies the name and picture here and is kept
			// for ShowPhoneUI after a successful exchange.
			m_getTruthRewardstruct=Internals.GetTruthReward(m_ShopStruct.Good_list[0].objectId,  PopGiftManager.ActiveType.EnmActiveTypeNewCollect, GameDefine.PHONE_CHANNEL.p_MidAutumnExchange);
			m_nameTxtT.text=m_getTruthRewardstruct.goods_name;
			m_prizeObjectImgI.sprite=IconManager.Instance.GetSpriteByImgName(m_getTruthRewardstruct.pic_id);
		}
		else
		{  
			m_BG.sprite=IconManager.Instance.GetSpriteByImgName("shop_board_yellow");
			m_nameTxtT.text="除了金币，钻石，武器之外的鬼";
		}
		// SetNativeSize resizes the image to the sprite's pixel size, because the icons differ in
		// size.
		m_prizeObjectImgI.SetNativeSize();
		// Every branch writes the same text; only the icon differs, matched on Cost_list[0]'s ID,
		// even though the request sends all costs.
		if(m_ShopStruct.Cost_list[0].objectId==Internals.m_CommonMoonCakeId)
		{
			m_requireMoonTxtT.text=String.Format("{0}{1}", "消耗：", m_ShopStruct.Cost_list[0].objectNum);
			m_RequireImg.sprite=IconManager.Instance.GetSpriteByImgName("icon_gather_nangua");
		}
		else if(m_ShopStruct.Cost_list[0].objectId==Internals.m_MiddleMoonCakeId)
		{
			m_requireMoonTxtT.text=String.Format("{0}{1}", "消耗：", m_ShopStruct.Cost_list[0].objectNum);
			m_RequireImg.sprite=IconManager.Instance.GetSpriteByImgName("icon_gather_maozi");
		}
		else if(m_ShopStruct.Cost_list[0].objectId==Internals.m_AdvanceMoonCakeId)
		{
			m_requireMoonTxtT.text=String.Format("{0}{1}", "消耗：", m_ShopStruct.Cost_list[0].objectNum);
			m_RequireImg.sprite=IconManager.Instance.GetSpriteByImgName("icon_gather_guihun");
		}
		else      
		{
			m_requireMoonTxtT.text=String.Format("{0}{1}", "消耗：", m_ShopStruct.Cost_list[0].objectNum);
			 
		}
		  
	 } 
	
	private void ResponseChangeBtn()
	{
		//构造传输的对象请求.
		m_owngoodsList = new List<pvp.GoodsInfo>();
		//客户端判断玩家的喵币是否满足协议的请求.
		for (Int32 i = 0; i < m_ShopStruct.Cost_list.Count;++i )
		{
			m_owngoodStruct = new pvp.GoodsInfo();
			m_owngoodStruct.id = m_ShopStruct.Cost_list[i].objectId;
			// num is the count the player holds, not the required count: holding 25 of a cost that
			// needs 10 sends 25.
			m_owngoodStruct.num = ItemManager.instance.getItemNumById(m_ShopStruct.Cost_list[i].objectId);
            m_owngoodStruct.type = (Int32)m_ShopStruct.Cost_list[i].objectType;
			m_owngoodsList.Add(m_owngoodStruct);
		}
		Internals.AutumunExchange(OnShopExchange, 2, m_Id,m_owngoodsList, PopGiftManager.ActiveType.EnmActiveTypeNewCollect);
		 
	}
	
	private void OnShopExchange(PopGiftManager.ActiveNetStatus NetStatus)
	{
		if (NetStatus==PopGiftManager.ActiveNetStatus.Successful)
		{ 
			// The returned list is read at index 0 below, so a successful reply is expected to
			// hold at least one item.
			m_ExchangeDataList = Internals.GetExchangeList();
			//减去消耗材料
			for (Int32 i = 0; i < m_ShopStruct.Cost_list.Count;++i )
			{
		 
				// Each cost's objectNum is subtracted from the local inventory, so 25 held minus a
				// cost of 10 leaves 15.
				ItemManager.instance.AddItem(m_ShopStruct.Cost_list[i].objectId, -(Int32)m_ShopStruct.Cost_list[i].objectNum);
			}
		 
			if(m_ExchangeDataList[0].objectType==EN_ObjectType.ObjectTrueThing)
			{//领取全部实物
				Internals.GetAwardGirdId(m_ExchangeDataList[0].objectId,m_ExchangeDataList[0].objectType, PopGiftManager.ActiveType.EnmActiveTypeNewCollect);
				 
				PopUiManager.GetInstance().ShowPhoneUI(m_getTruthRewardstruct);
				// The count shown is the cached remindExchangeNum minus one; m_ShopStruct itself
				// is not decremented.
				m_RemainExchangeTxt.text=String.Format("{0}{1}", "剩余兑换次数：", (m_ShopStruct.remindExchangeNum-1).ToString());
			}
			else
			{
				m_message = "恭喜您成功领取道具!";
				PopUiManager.GetInstance().ShowMidAutumnTip(m_message, String.Empty);
				AddObjectManager.Instance.AddObjectByObjectInfoList(m_ExchangeDataList,84);			
			}
			
			// Any success disables the card, and SaveExchange then stores this shop ID through
			// Internals.
			m_changeBtnB.GetComponent<UnityEngine.UI.Image>().color=new Color(0.5f,0.5f,0.5f);
			m_changeBtnB.enabled=false;
			
			Internals.SaveExchange(m_Id);
		}
		else if(NetStatus==PopGiftManager.ActiveNetStatus.EnmConditionFaild)
		{
			// Stock counts as gone only when the remaining count is at most zero and the total is
			// positive: remaining 0 with total 5 gives the sold-out message, while remaining 0
			// with total 0 gives the generic one.
			if(m_ShopStruct.remindExchangeNum<=0 && m_ShopStruct.totalexchangeNum>0)
			{
				m_message="非常抱歉,奖品在上一秒已经被抢光了哦！";
			}
			else
			{
				m_message = "您未满足兑换条件!";
			}
			//失败##
			PopUiManager.GetInstance().ShowMidAutumnTip(m_message, String.Empty);
		}	
		else
		{
			// Any other status shows the network error popup, and closing that popup runs
			// CloseAttendance.
			PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, () => { CloseAttendance(); });
		}
		
		
		
		 
	}
	
	public void CloseAttendance()
	{
		if (request != null)
		{
			// Clearing the callback first stops a late response from reaching this component; the
			// reference is then dropped.
			request.Callback = null;
			request = null;
		}
	}
	
}

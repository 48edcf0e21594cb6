/*
 * Shows the subscription panel for the month card of the channel that MonthCardMag reports, and
 * picks the background image and the rule text by that channel. Whoever creates the panel must
 * call zAwake. zAwake caches the buttons and image, reads the channel once, wires the buttons and
 * the global SDK pay event, and then sets the image. Subscribe starts an SDK purchase through
 * BuyManager. OnSdkCallBack reacts to pay results. On success it records the current time and a
 * flag of 1 in MonthCardMag, opens a follow-up popup and destroys the panel, and destruction
 * unregisters the pay event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using static MonthCardMag;

public class CuccBoard : MonoBehaviour {

	//==============================================
	// Parameters
	//==============================================
	private Transform    _transform;
	private Button       m_sRuleBB;
	private Button       m_closeButtonB;
	private Button       m_subscribeBB;
	//-------------------------------------------
	private string       m_titleText;
	private Image        m_Img;
	private string       m_message;
	/// <summary>
	/// Read once in executeInit. Every switch in this class handles only CTCC and CUCC, so any
	/// other channel leaves the image unchanged and makes the rule and subscribe buttons do
	/// nothing.
	/// </summary>
	private Channel      m_currentChannel;


	//==============================================
	// Procedure control
	//==============================================
	public void zAwake() {
		// Init
		if(this._transform!=this.transform){
			this.init();
			// Execute Init
			this.executeInit();
			// Register all message
			this.RegisterAllMessages();
			// mReset needs the channel read in executeInit and the m_Img found in init, so it has
			// to run last.
			this.mReset();
		}
	}
	
	void OnDisable() {
		
	}
	
	/// <summary>
	/// Removing the global pay listener here stops a destroyed panel from receiving later pay
	/// results.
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
		this.m_sRuleBB  = (Button)_transform.Find( "root/SRuleB" ).GetComponent( typeof( Button ) );
		this.m_closeButtonB   = (Button)_transform.Find( "root/CloseButton" ).GetComponent( typeof( Button ) );
		this.m_subscribeBB  = (Button)_transform.Find( "root/SubscribeB" ).GetComponent( typeof( Button ) );
		//v2.1 添加图片
		this.m_Img = (Image)_transform.Find( "root/Bgimage" ).GetComponent( typeof( Image ) );
	}
	
	//==============================================
	// Message functions
	//==============================================
	private void RegisterAllMessages() {
		this.m_sRuleBB.onClick.AddListener( this.ResponseSRuleB );
		this.m_closeButtonB.onClick.AddListener( this.ResponseCloseButton );
		this.m_subscribeBB.onClick.AddListener( this.ResponseSubscribeB );
		// OnSdkCallBack receives pay results for every kind type, but it only acts on e_VipCucc
		// and e_WelfareCtcc.
		vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register (EventName.SDKPAYHANDLE, OnSdkCallBack);
	}
	
	private void UnregisterAllMessages() {
		this.m_sRuleBB.onClick.RemoveAllListeners();
		this.m_closeButtonB.onClick.RemoveAllListeners();
		this.m_subscribeBB.onClick.RemoveAllListeners();
		vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister (EventName.SDKPAYHANDLE, OnSdkCallBack);
	}

	//==============================================
	// Custom functions
	//==============================================

	private void executeInit() {
		m_currentChannel = MonthCardMag.Internals.GetHaveChannel ();
	}

	//set
	public void mReset() {
		//v2.1 添加图片
		switch (m_currentChannel) {
		case Channel.CTCC:
			// In both channels, isHaveGun selects the Diamond variant of the image, and its
			// absence selects the Gun variant.
			if (MonthCardMag.Internals.isHaveGun) {
				m_Img.sprite = IconManager.Instance.GetSpriteByImgName ("Activity/MonthCard/WealfareCtccDiamond");
			} else {
				m_Img.sprite = IconManager.Instance.GetSpriteByImgName ("Activity/MonthCard/WealfareCtccGun");
			}
			break;
		case Channel.CUCC:
			if (MonthCardMag.Internals.isHaveGun) {
				m_Img.sprite = IconManager.Instance.GetSpriteByImgName ("Activity/MonthCard/VipCuccDiamond");
			} else {
				m_Img.sprite = IconManager.Instance.GetSpriteByImgName ("Activity/MonthCard/VipCuccGun");
			}
			break;
		}
	}

	//==============================================
	// Response functions
	//==============================================
	private void ResponseSRuleB() 
	{
		// Both channels use the same popup with their own rule text and title. m_message is shared
		// with the failure path of OnSdkCallBack, which overwrites it.
		switch (m_currentChannel) {
		case Channel.CTCC:
			m_message = "1.该业务为包月业务，订购成功立即生，次月走动续订，自订购起当月有效。\n" + "2.如需退订，请发送短信qdb005到1060000。\n3.若遇到问题请拨打官方客服电话：" +
				"400-000-0000联系我们。";
			m_titleText = "福利月卡";
			PopUiManager.GetInstance ().ShowFailMonthCardAward (m_message, m_titleText);
			break;
		case Channel.CUCC:
				m_message = "1.本业务为沃商店沃玩+会员业务，如不退订，次月自动续订，自然月扣费。" +
				"\n2.如需退订，可编辑短信TD至10650000000，或拨打客服电话400 - 000 - 1111进行退订。" +
				"\n3.沃玩+会员协议请详见付费页面。";
			m_titleText = "VIP会员礼包";
			PopUiManager.GetInstance ().ShowFailMonthCardAward (m_message, m_titleText);
			break;
		}
	}

	private void ResponseCloseButton() {

		// Destroying the object triggers OnDestroy, which removes the button listeners and the pay
		// event listener.
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	private void ResponseSubscribeB() {
		switch (m_currentChannel) {
		case Channel.CTCC:
			// Each branch clears the two PushManager tip flags, tags the report source with its
			// channel, and buys its own kind type with the same "10" argument through the SDK
			// payment path.
			PushManager.IsPushWeaponTipWeapon = false;
			PushManager.IsPushWeaponTipSuccessBuy = false;
			DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_CTCCMONTHCARD;
			BuyManager.GetInstance ().ShopBuy (BuyManager.EN_KindType.e_WelfareCtcc, "10", EN_PAYMENT.SDK);
			break;
		case Channel.CUCC:
			PushManager.IsPushWeaponTipWeapon = false;
			PushManager.IsPushWeaponTipSuccessBuy = false;
			DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_CUCCMONTHCARD;
			BuyManager.GetInstance ().ShopBuy (BuyManager.EN_KindType.e_VipCucc, "10", EN_PAYMENT.SDK);
			break;
		}
	}

	private void OnSdkCallBack(BuyManager.EN_KindType _kindtype, EN_PAYSTATE _payState)
	{
		// Any state other than SUCCESS is treated as failure. A success for a kind type other than
		// the two month cards is ignored, and the panel stays open.
		if (_payState == EN_PAYSTATE.SUCCESS)
		{
			// DateTime.ToString() without a format uses the current culture, so the saved record
			// text follows that culture's format.
			DateTime currentT = GlobalData.CurrentTime;
			if (_kindtype == BuyManager.EN_KindType.e_VipCucc)
			{
				MonthCardMag.Internals.SaveCuccR (currentT.ToString ());
				// The record time is saved before the flag is set to 1. The popup then opens and
				// the panel destroys itself, which also unregisters this handler.
				MonthCardMag.Internals.SetCucc ((ObscuredInt)1);
				PopUiManager.GetInstance ().ShowPresentPopUI (PopUiManager.EN_PopType.e_CuccFistBoard, string.Empty, false, 0);
				UnityEngine.Object.Destroy (this.gameObject);
			}
			else if (_kindtype == BuyManager.EN_KindType.e_WelfareCtcc)
			{
				MonthCardMag.Internals.SaveCtccR (currentT.ToString ());
				MonthCardMag.Internals.SetCtcc ((ObscuredInt)1);
				PopUiManager.GetInstance ().ShowPresentPopUI (PopUiManager.EN_PopType.e_CuccFistBoard, string.Empty, false, 0);
				UnityEngine.Object.Destroy (this.gameObject);
			}
		}
		else
		{
			m_message = "订阅月卡失败，请稍后重试";
			PopUiManager.GetInstance ().ShowFailMonthCardAward (m_message, string.Empty);
			// Reactivates the subscribe button after a failed payment so the player can try again.
			this.m_subscribeBB.gameObject.SetActive (true);
		}
	}
}

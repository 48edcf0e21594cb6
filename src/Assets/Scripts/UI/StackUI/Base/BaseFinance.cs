/*
 * Drives the base finance panel: it shows the finance level, the upgrade cost and three income
 * sectors, and sends collect, upgrade and query requests to the server. GetData must run before
 * the object is enabled, because OnEnable renders whatever level, cost and info it holds at that
 * moment. Collect replies and pay verification end in RefreshFinance, whose reply passes through
 * GetData and then RefreshData; the upgrade reply calls that same pair directly. When honor is
 * short, the upgrade button walks m_popList from m_popIndex, querying each gift's purchase count
 * until one is under its limit. An SDK payment success for that gift is then verified with the
 * server.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using pvp;
using UnityEngine;
using UnityEngine.UI;

public class BaseFinance : MonoBehaviour {
	private Text m_levelText;
	private Text m_upgradeCostText;
	private Button m_collectButton;
	private Button m_maxCollectButton;
	private Button m_upgradeButton;
	private Button m_closeButton;
	
	/// <summary>
	/// Filled in Awake in the order coin, diamond, honor. RefreshData fills them by position from
	/// m_info, so m_info may hold at most three entries.
	/// </summary>
	private BaseFinanceItem[] m_items;
	private List<FinancialInfo> m_info = new List<FinancialInfo>();
	
	private BaseUI m_root;
	private int m_level;
	private int m_cost;
	
	/// <summary>
	/// Set by GetGoodNum to the gift being queried. SDK callbacks for any other kind are ignored,
	/// and this value feeds the pay verification request.
	/// </summary>
	public BuyManager.EN_KindType m_goodType;
	public uint m_curInfoBuyNum;
	public List<BuyManager.EN_KindType> m_popList;
	/// <summary>
	/// Kept between clicks and not reset here, so a later honor shortfall resumes from the last
	/// gift reached.
	/// </summary>
	public int m_popIndex;
	
	void Awake () {
		m_levelText = transform.Find ("Image/Level").GetComponent<Text> ();
		m_upgradeCostText = transform.Find ("UpgradeButton/UpgradeCost").GetComponent<Text> ();
		m_collectButton = transform.Find ("CollectButton").GetComponent<Button> ();
		m_maxCollectButton = transform.Find ("MaxCollectButton").GetComponent<Button> ();
		m_upgradeButton = transform.Find ("UpgradeButton").GetComponent<Button> ();
		m_closeButton = transform.Find ("CloseButton").GetComponent<Button> ();
		
		// The panel must sit two levels under the BaseUI that closes it.
		m_root = transform.parent.parent.GetComponent<BaseUI> ();

		m_items = new BaseFinanceItem[3];
		m_items [0] = transform.Find ("CoinSector").GetComponent<BaseFinanceItem> ();
		m_items [1] = transform.Find ("DiamondSector").GetComponent<BaseFinanceItem> ();
		m_items [2] = transform.Find ("HonorSector").GetComponent<BaseFinanceItem> ();
	
		m_popList = new List<BuyManager.EN_KindType> ();
		m_popList.Add (BuyManager.EN_KindType.e_HonorBig);
		m_popList.Add (BuyManager.EN_KindType.e_FightGift);
		m_popList.Add (BuyManager.EN_KindType.e_GrowUpGift);
	}
	
	void OnEnable () {
		RefreshData ();

		// Both collect buttons share one handler. OnDisable strips all listeners, so re-enabling
		// does not stack duplicate handlers.
		m_collectButton.onClick.AddListener (Collect);
		m_maxCollectButton.onClick.AddListener (Collect);
		m_upgradeButton.onClick.AddListener (OnUploadUpgradeData);
		m_closeButton.onClick.AddListener (() => {m_root.CloseFinancePanel ();});
		vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register (EventName.SDKPAYHANDLE, OnSdkCallBack);
		vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE,RefreshCostColor);
	}
	
	void OnDisable () {
		m_collectButton.onClick.RemoveAllListeners ();
		m_maxCollectButton.onClick.RemoveAllListeners();
		m_upgradeButton.onClick.RemoveAllListeners ();
		m_closeButton.onClick.RemoveAllListeners ();
		vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister (EventName.SDKPAYHANDLE, OnSdkCallBack);
		vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE,RefreshCostColor);
	}
	
	/// <summary>
	/// Only stores the values; nothing is redrawn until RefreshData runs.
	/// </summary>
	public void GetData(int _level, int _cost, List<FinancialInfo> _list) {
		m_level = _level;
		m_cost = _cost;
		m_info = _list;
		
	}
	
	void RefreshCostColor(){
		// Red cost text marks that current honor can't pay for the upgrade. This check runs again
		// on every PLAYERDATACHANGE event.
		if(CurrencyManager.Instance.Honor < m_cost){
			m_upgradeCostText.color = new Color(255,0,0);
		}
		else{
			m_upgradeCostText.color = new Color(255,255,255);	
		}
	}
	
	void RefreshData() {
		m_levelText.text = string.Format("等级.{0}", m_level.ToString()) ;
		m_upgradeCostText.text = m_cost.ToString ();
		RefreshCostColor();

		// From level 10 up, this branch hides the upgrade and collect buttons and shows the
		// max-collect one. Lower levels leave the buttons as they are.
		if (m_level >= 10) {
			m_upgradeButton.gameObject.SetActive (false);
			m_collectButton.gameObject.SetActive (false);
			m_maxCollectButton.gameObject.SetActive (true);
		}
		
		for(int i = 0; i < m_info.Count; i++) {
			m_items[i].RefreshData(m_info[i]); 
		}
	}
	
	void Collect() {
		uint _cmd = 100058u;
		GetFinancialReq request = new GetFinancialReq ();
		HttpUtility.Instance.HttpRequest (3, bReturn: false, bEncrypt: true, cmd: _cmd, obj: request, callBack: OnCollect);
	}
	
	void OnCollect(uint _cmd, byte[] _content) {
		GetFinancialRes response = Network.PackCodec.Deserialize<GetFinancialRes>(_content);
		if(null == response) {
			PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "联网失败，请再次尝试", false);
			return;
		}
		// Types 1, 2 and 3 credit coins, diamonds and honor with cur_value, and any other type is
		// skipped. A fresh query then redraws the panel.
		if(response.status == 0) {
			for(int i = 0; i < response.financial_info.Count; i++) {
				switch (response.financial_info[i].type) {
					case 1:
						PlayerDataManager.GetInstance ().MoneyChange (response.financial_info [i].cur_value);
					break;
					case 2:
						PlayerDataManager.GetInstance ().DiamondsChange (response.financial_info [i].cur_value);
					break;
					case 3:
						CurrencyManager.Instance.AddHonor (response.financial_info [i].cur_value, 50);
					break;
				}
			}
			RefreshFinance();
		} else {
			PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "联网失败，请再次尝试", false);
		}
	}
	
	void Upgrade() {
		uint _cmd = 100060u;
		FinancialLevelUpReq request = new FinancialLevelUpReq ();
		HttpUtility.Instance.HttpRequest (3, bReturn: false, bEncrypt: true, cmd: _cmd, obj: request, callBack: OnUpgrade);
	}
	
	void OnUpgrade(uint _cmd, byte[] _content) {
		FinancialLevelUpRes response = Network.PackCodec.Deserialize<FinancialLevelUpRes>(_content);
		if(null == response) {
			PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "联网失败，请再次尝试", false);
			return;
		}
		// Status 8 is handled the same as 0, and other statuses show nothing. The cost is deducted
		// before GetData because GetData replaces m_cost with the next level's cost. For example,
		// with cost 500 and next cost 800, 500 honor is taken and then 800 is displayed.
		if(response.status == 0 || response.status == 8) {
			CurrencyManager.Instance.AddHonor(-m_cost, 50);
			GetData(response.financial_level, response.levelup_cost, response.financial_info);
			RefreshData();
			// Tells the base menu the new finance level.
			vp_TargetEvent<int>.Send(MainFunc.m_baseMenu.transform, EventName.REFRESH_FINANCE_LEVEL, response.financial_level);
		}
	}
	
	void RefreshFinance() {
		uint _cmd = 100056u;
		QueryFinancialReq request = new QueryFinancialReq ();
		HttpUtility.Instance.HttpRequest (3, bReturn: false, bEncrypt: false, cmd: _cmd, obj: request, callBack: OnRefreshFinance);
	}
	
	void OnRefreshFinance(uint _cmd, byte[] _content) {
		QueryFinancialRes response = Network.PackCodec.Deserialize<QueryFinancialRes>(_content);
		// A null or failed reply leaves the panel unchanged and shows no message.
		if(null != response && response.status == 0) {
			GetData(response.financial_level, response.levelup_cost, response.financial_info);
			RefreshData();
		}
	}

	void OnSdkCallBack (BuyManager.EN_KindType arg1,EN_PAYSTATE arg2)
	{
		// Only a successful payment for the gift last queried triggers verification.
		if(arg2 == EN_PAYSTATE.SUCCESS)
		{
			if (arg1 == m_goodType) {
				SMSPaySuccess();
			}
			
		}
	}
	
	void SMSPaySuccess(){
		uint cmd = 100012u;
		RMBPaySuccessReq verify = new RMBPaySuccessReq();
		verify.packge_info = new PackgeInfo();
		verify.packge_info.packge_ID = (uint)m_goodType;
		verify.packge_info.packge_num = 1;
		verify.packge_info.cur_buy_num = m_curInfoBuyNum;
		// money_type comes from the goods table column "unit" for this gift's id.
		verify.packge_info.money_type = (uint)goods.Instance().getIntById(((int)m_goodType).ToString(),"unit");
		
		verify.statistics_info = new RMBStatisticsInfo();
		verify.statistics_info.etatistics_uid = FunctionSwitch.UID;
		verify.statistics_info.pay_platform_type = GlobalData.PayPlatform;
		verify.statistics_info.total_money = (uint)SaveManager.Instance.LoadCostMoney();
		verify.statistics_info.cur_money = (uint)(float)SaveManager.Instance.LoadHonorCostMoney();
		// The order is stored locally before the request and deleted only on a status 0 reply, so
		// any other reply leaves it stored.
		SaveManager.Instance.SaveUnUploadOrder(verify.packge_info.packge_ID,verify.packge_info.cur_buy_num);
		
		HttpUtility.Instance.HttpRequest(3,bReturn:false,bEncrypt:true,cmd:cmd,obj:verify,callBack:OnSMSPaySuccess);
	}
	
	void OnSMSPaySuccess(uint cmd, byte[] content){
		RMBPaySuccessRes verify = Network.PackCodec.Deserialize<RMBPaySuccessRes> (content);
		if (verify != null) {
			if(verify.status == 0){
				int stonenum = goods.Instance().getIntById(((int)m_goodType).ToString(),"net");
				// The item is granted only when the goods table "net" value is above zero.
				if(stonenum>0){
					BuyManager.GetInstance().AddObject(m_goodType,DataReportManager.EN_ITEMSOURCE.ITEM_SHOP);
				}
				SaveManager.Instance.DeleteLocalOrder ();
				RefreshFinance();
			}
		}else{
			PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "订单异常\n\n道具无法发放", false);
		}
	}
	
	void OnUploadUpgradeData(){
		// With enough honor, the upgrade is sent right away. Otherwise a pay upload is reported
		// first, and its callback starts the gift search at m_popIndex.
		if(CurrencyManager.Instance.Honor < m_cost){
			NetUtil.Instance.UploadRMBPay(()=>{
				GetGoodNum(m_popList [m_popIndex]);
			},DataReportManager.EN_ITEMSOURCE.ITEM_CARDBOARD);
		}
		else{
			Upgrade();
		}
	}
	
	void GetGoodNum(BuyManager.EN_KindType _goodType){
		m_goodType = _goodType;
		uint cmd = 100026u;
		QueryPackgeBuyNumReq request = new QueryPackgeBuyNumReq();
		request.packge_id = (int)_goodType;
		HttpUtility.Instance.HttpRequest(3,bReturn:false,bEncrypt:true,cmd:cmd,obj:request,callBack:OnGetGoodNum);
	}
	
	void OnGetGoodNum(uint cmd, byte[] content){
		QueryPackgeBuyNumRes response = Network.PackCodec.Deserialize<QueryPackgeBuyNumRes>(content);

		if (response != null && response.status == 0) {
			BuyManager.KindsInfo kindInfo = BuyManager.GetInstance().GetKindsById((BuyManager.EN_KindType)response.packge_info_list[0].packge_ID);
			// Only the first entry of packge_info_list is read. For example, with m_popIndex 0 and
			// e_HonorBig at its limit, the index moves to 1 and e_FightGift is queried. If all
			// three gifts are at their limit, the index reaches 3, is clamped back to 2, and the
			// honor gift popup opens.
			if((int)response.packge_info_list [0].cur_buy_num < kindInfo.buyLimit){
				m_curInfoBuyNum = response.packge_info_list[0].cur_buy_num;
				ShowPoint(m_popList [m_popIndex]);
				DataReportManager.instance.DataEyeForView(m_popList [m_popIndex],-1);
			}
			else{
				m_popIndex ++;
				if(m_popIndex >= m_popList.Count){
					m_popIndex = m_popList.Count-1;
					PopUiManager.GetInstance().ShowHonorGift(DataReportManager.EN_ITEMSOURCE.ITEM_BASEINTERFACE);
				}
				else{
					GetGoodNum(m_popList [m_popIndex]);
				}
			}
		}else{
			// A null reply is reported as -2; otherwise the server status is passed on.
			PopUiManager.GetInstance().ShowNetError(response == null?-2:response.status);
		}
	}

	/// <summary>
	/// Returns the created popup object, or null when none was made. The game pauses only when
	/// isPause is set and an object exists.
	/// </summary>
	public GameObject ShowPoint(BuyManager.EN_KindType type, bool isPause = false){
		var obj = PresentModel.ShowAndCreate(type);
		if(isPause && obj!=null){
			PauseGameManager.Instance().PauseGame();
		}
		return obj;
	}
}

/*
 * Runs the battle-failure panel. Awake finds the child buttons and objects, connects the equip,
 * weapon and shop buttons, and registers for SDK payment results. OnEnable then locks those
 * buttons on early story levels and lays out the shop and exit objects for base mode. Equip and
 * weapon set a GlobalData exit flag and return to the menu through the loading scene. Shop first
 * offers the first gift the player does not own, and only falls through to the menu once all are
 * owned. A successful SDK payment is recorded locally, reported over HTTP, and on status 0 the
 * item is granted and the local record deleted.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailBoardManager : MonoBehaviour {
	private Button m_gotoEquipButton;
	private Button m_gotoWeaponButton;
	private Button m_gotoShopButton;
	private Transform m_trans;
    GameObject m_shop;
    GameObject m_exit;
	private GameObject m_effect;
	void Awake () 
	{
		m_trans = transform;
        m_gotoEquipButton = m_trans.Find("gotoEquipButton").GetComponent<Button>();
		m_gotoWeaponButton = m_trans.Find("gotoWeaponButton").GetComponent<Button>();
		m_gotoShopButton = m_trans.Find("gotoShopButton").GetComponent<Button>();
		m_effect = m_trans.Find("Effect").gameObject;
        m_shop = m_trans.Find("shop").gameObject;
        m_exit = m_trans.Find("exit").gameObject;
		m_gotoEquipButton.onClick.AddListener(GotoEquip);
		m_gotoWeaponButton.onClick.AddListener(GotoWeapon);
		m_gotoShopButton.onClick.AddListener(GotoShop);
		// Registered here and unregistered in OnDestroy. Without the unregister, a destroyed panel
		// would still receive payment events.
		vp_GlobalEvent<BuyManager.EN_KindType,EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE,OnSdkCallBack);
	}
	
	void OnEnable()
	{
		// Story levels numbered 4 or lower disable all three navigation buttons and hide the
		// effect. Every other level enables them.
		if(GlobalLevelData.Instance.IsStory() && (int)GlobalLevelData.Instance.levelNum<=4)
		{
			m_gotoEquipButton.interactable = false;
			m_gotoWeaponButton.interactable = false;
			m_gotoShopButton.interactable = false;
			m_effect.SetActive(false);
		}
		else
		{
			m_gotoEquipButton.interactable = true;
			m_gotoWeaponButton.interactable = true;
			m_gotoShopButton.interactable = true;
			m_effect.SetActive(true);
		}
        // In base mode the shop object is hidden and the exit moves to x = 0. Otherwise exit moves
        // to x = -170 and the shop stays shown.
        if(GlobalLevelData.Instance.IsBase())
        {
            m_shop.SetActive(false);
            m_exit.transform.localPosition = new Vector3(0f, -155f, 0f);
        }
        else
        {
            m_shop.SetActive(true);
            m_exit.transform.localPosition = new Vector3(-170f, -155f, 0f);
        }
	}

	private void OnSdkCallBack(BuyManager.EN_KindType arg1,EN_PAYSTATE arg2)
	{
		// Ignores failed payments and payments whose kind does not match PushManager's current pay
		// info.
		if(arg2 == EN_PAYSTATE.SUCCESS && arg1 == PushManager.Instance.curPayInfo.kindId)
		{
			SMSPaySuccess();
		}
	}

	private void SMSPaySuccess()
	{
        uint cmd = 100012u;
        pvp.RMBPaySuccessReq rmbPaySuccessReq = new pvp.RMBPaySuccessReq();
        rmbPaySuccessReq.packge_info = new pvp.PackgeInfo();
        // Casts through int because kindId is an enum, and the request field is uint.
        rmbPaySuccessReq.packge_info.packge_ID = (uint)(int)PushManager.Instance.curPayInfo.kindId;
        rmbPaySuccessReq.packge_info.packge_num = 1;
		rmbPaySuccessReq.packge_info.cur_buy_num = PushManager.Instance.CurInfoBuyNum;
		rmbPaySuccessReq.packge_info.money_type = (uint)(int)PushManager.Instance.curPayInfo.goodUnit;
		rmbPaySuccessReq.statistics_info = new pvp.RMBStatisticsInfo();
		rmbPaySuccessReq.statistics_info.etatistics_uid = FunctionSwitch.UID;
		rmbPaySuccessReq.statistics_info.pay_platform_type = GlobalData.PayPlatform;
		rmbPaySuccessReq.statistics_info.total_money = (uint)SaveManager.Instance.LoadCostMoney();
		rmbPaySuccessReq.statistics_info.cur_money = (uint)SaveManager.Instance.LoadHonorCostMoney();
		// The order is saved locally before the request is sent. It stays until a status-0 reply
		// reaches OnSMSPaySuccess, so a failed or lost request leaves the record in place.
		SaveManager.Instance.SaveUnUploadOrder(rmbPaySuccessReq.packge_info.packge_ID,rmbPaySuccessReq.packge_info.cur_buy_num);
        HttpUtility.Instance.HttpRequest(3,bEncry:false,bCompress:true,cmd:cmd,msg:rmbPaySuccessReq,callback:OnSMSPaySuccess);
	}

	private void OnSMSPaySuccess(uint cmd ,byte[] content)
	{
		pvp.RMBPaySuccessRes res = Network.PackCodec.Deserialize<pvp.RMBPaySuccessRes>(content);
			// An undecodable reply shows an error dialog and keeps the local order.
			if(res == null)
			{
				PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog,"订单异常\n\n道具无法发放");
				return;
			}
		
			// Any non-zero status does nothing, so the saved order remains.
			if(res.status == 0)
			{
				PushManager.Instance.CurInfoBuyNum = res.packge_info.cur_buy_num;
				// The item is added only when the goods table's "net" value for this kind id is
				// above 0. The buy count and local order are updated either way.
				if(goods.Instance().getIntById(((int)PushManager.Instance.curPayInfo.kindId).ToString(),"net") > 0)
					BuyManager.GetInstance().AddObject(PushManager.Instance.curPayInfo.kindId,DataReportManager.EN_ITEMSOURCE.ITEM_SHOP);
				SaveManager.Instance.DeleteLocalOrder();
			}
	}

	void GotoShop()
	{
		PopAnalysis();
	}
	
	void GotoWeapon()
	{
		// The flag tells the menu scene where to go. Disabling the button stops a second click
		// from starting another load.
		GlobalData.m_exitToWeapon = true;
		m_gotoWeaponButton.interactable = false;
		ReturnMainScene();
	}
	
	void GotoEquip()
	{
		GlobalData.m_exitToEquip = true;
		m_gotoEquipButton.interactable = false;
		ReturnMainScene();
	}

	/// <summary>
	/// Checks gifts in a fixed order and shows the first one the player lacks. The e_Terminator
	/// check shows the e_TenStarGift offer through PushManager. Only when every check passes,
	/// including owning gun 1104 or 1204, does it go to the shop.
	/// </summary>
	void PopAnalysis()
	{
		if(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_LQGift))
		{
			DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_COMBATFAILUREPAGE;
			PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_LQGift,true);
		}
		else if(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_FQGift))
		{
			DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_COMBATFAILUREPAGE;
			PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_FQGift,true);
		}
		else if(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_Terminator))
		{	
			DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_COMBATFAILUREPAGE;
            PushManager.Instance.ShowPoint(BuyManager.EN_KindType.e_TenStarGift,DataReportManager.EN_ITEMSOURCE.ITEM_ADVENTURE_FAIL,false);
		}
		else if(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_Thunder))
		{
			DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_COMBATFAILUREPAGE;
			PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_SixStarSnipe,true);
		}
		else if(GunDataManager.Instance.GetSameGun(1104) <= 0 && GunDataManager.Instance.GetSameGun(1204) <= 0)
		{
			DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_COMBATFAILUREPAGE;
			PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BestGod,true);
		}   
		else
		{
			GlobalData.m_exitToShop = true;
			m_gotoShopButton.interactable = false;
			ReturnMainScene();
		}
	}

	/// <summary>
	/// Stores "MenuScene" as the scene to reach after the "loading" scene, then resumes the paused
	/// game.
	/// </summary>
	void ReturnMainScene()
	{
		GameStatistics.ResetData();
		GlobalLevelData.Instance.m_nextScene = "MenuScene";
		Application.LoadLevel("loading");
		PauseGameManager.Instance().ResumeGame();
		AudioMusicManager.PlayEffectByID("UI_button");
	}

	void Start()
	{
		vp_GlobalEvent<bool>.Send(EventName.MUSICSTOP,true);
		AudioMusicManager.PlayEffectByID("BG_fail", GetComponent<AudioSource>());
        // Calls PvpAccount with 0 only in base mode.
        if (GlobalLevelData.Instance.IsBase())
            PvpNetManager.Instance.PvpAccount(0);
    }
	
	void OnDestroy()
	{
		m_gotoEquipButton.onClick.RemoveAllListeners();
		m_gotoWeaponButton.onClick.RemoveAllListeners();
		m_gotoShopButton.onClick.RemoveAllListeners();
		vp_GlobalEvent<BuyManager.EN_KindType,EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE,OnSdkCallBack);
	}
}

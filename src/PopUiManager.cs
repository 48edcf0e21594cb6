/*
 * Shows the game's pop-up boards through one singleton that keeps a pool of board objects keyed by
 * prefab name. Callers choose a board with an EN_PopType value; the ShowPopUI and ShowPresentPopUI
 * overloads map it to a prefab path, a purchase kind or a global event. Most paths then reach
 * CreatePopUI, which reuses a live pooled object or builds a new one. CreatePopUI pauses the game
 * only while the shared m_isPause flag is set, and the flag is true only during ShowPopUI(type,
 * isPause). RemovePopUI resumes the game and destroys a board, so the next request for it builds a
 * fresh one.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class PopUiManager
{
	/// <summary>
	/// Values start at 1 and rise by one in declaration order, so e_NewBie is 2 and e_ReBorn is 3.
	/// Inserting or reordering a member shifts every value after it.
	/// </summary>
	public enum EN_PopType
	{
		e_LevelUp = 1,
		e_NewBie,
		e_ReBorn,
		e_TJGod,
		e_JJGod,
		e_BestGod,
		e_Vip,
		e_Item,
		e_Antitank,
		e_AntitankProfesser,
		e_Rocket,
		e_RocketProfesser,
		e_ABigGold,
		e_SmallDiamond,
		e_ABigDiamond,
		e_OldMan,
		e_SuccessBuyBoard,
		e_FailBuyBoard,
		e_AntitankProAndItem,
		e_RocketProAntItem,
		e_BuybulletBoard,
		e_BuyAvatarBombBoard,
		e_NetError,
		e_CustomDialog,
		e_CustomGet,
		e_CustomConfirm,
		e_NormalConfirm,
		e_WindowOnlyMsg,
		e_CustomTurthReward,
		e_CustomWeaponExplosion,
		e_XunZhang,
		e_ZhiZunXunZhang,
		e_TooBigDiamond,
		e_VeryBigDiamond,
		e_CheapGift,
		e_CureBag,
		e_FirstBuyDiamond,
		e_SmallXunZhang,
		e_BuyCommomBoard,
		e_EliteGift,
		e_CommitScore,
		e_NikeName,
		e_NewWeaponTip,
		e_XingHang95,
		e_FireGift,
		e_EquipUpMax,
		e_BuyEquipUpSuccess,
		e_LeaseWeapon,
		e_LQGift,
		e_FQGift,
		e_GSGift,
		e_BaseMater,
		e_DivisionUpdate,
		e_WeaponComposition,
		e_CardBoard,
		e_ResubmitPvpResult,
		e_PVPRebon,
		e_NoticeBoard,
		e_ExchangeNotice,
		e_CollectionActivity,
		e_PhoneBoard,
		e_RobbedNoticeBoard,
		e_QQBoard,
		E_Quest,
		e_SixStarSnipe,
		e_DroneBoard,
		e_CatDogBoard,
		e_AdventureDrawBoard,
		e_PveOver,
		e_XuanwuBoard,
		e_AzureDragon,
		e_Rosefinch,
		e_NextLuckyBoard,
		e_TimedWpnExpireBoard,
		e_TimedWpnTest,
		e_RecruitBoard,
		e_Announcement,
		e_SignInBoard,
		e_ActivityCenter,
		e_TestInfo,
		e_BuyDrawBoard,
		e_AccumulativeBoard,
		e_FirearmsLotteryBoard,
		e_SummerHappyBoard,
		e_SeventhEveningBoard,
		e_CmccMonthCardBoard,
		e_CtccMonthCardBoard,
		e_CuccMonthCardBoard,
		e_UrgentNoticeBoard,
		e_MeiYing,
		e_CuccEveryDayBoard,
		e_CuccFistBoard,
		e_MidAutumnBoard,
		e_AutumnPassDraw,
		e_NewYearsDay,
		e_SecondAnniversary,
		e_PUBGNextSceneBoard,
		e_RedEnvelop,
		e_GuMiVideo,
		e_barrett,
		e_Sellboard,
		e_UITip,
		e_AdventureRewardItem,
		e_CreditShop
	}

	/// <summary>
	/// Copied from the player's level when the singleton is built.
	/// </summary>
	public int m_exeLv;

	/// <summary>
	/// Chooses which of the two presents ShowOldManPresentByClick shows when neither is owned. Its
	/// starting value of true makes the e_TJPre present come first.
	/// </summary>
	public bool m_isAssadult;

	/// <summary>
	/// Baseline fail count that IsFailTwice compares against the saved count. It is loaded at
	/// construction and moved forward only when that check succeeds.
	/// </summary>
	public int m_extFailNum;

	/// <summary>
	/// Read by CreatePopUI to decide whether to pause the game. ShowPopUI(type, isPause) sets it
	/// and clears it on return, so calls made from anywhere else find it false and do not pause.
	/// </summary>
	public bool m_isPause;

	public bool m_isReborn;

	/// <summary>
	/// Toggle for ShowAntitankProAndItem. It starts false, so the item present comes first.
	/// </summary>
	public bool m_isAntitank;

	/// <summary>
	/// Toggle for ShowRocketProAndItem, which works the same way as the antitank toggle.
	/// </summary>
	public bool m_isRocket;

	private static PopUiManager m_popUiManager;

	public int indexi;

	/// <summary>
	/// Keyed by the text after the first '/' in a prefab path, so "common/PresentModel" is stored
	/// as "PresentModel". Every present kind therefore shares one entry. A destroyed Unity object
	/// compares equal to null, and CreatePopUI rebuilds the board when it finds one.
	/// </summary>
	public Dictionary<string, GameObject> m_UIGoPool = new Dictionary<string, GameObject>();

	/// <summary>
	/// Reads the player data manager and the saved fail count, so both must be ready before the
	/// first GetInstance call.
	/// </summary>
	private PopUiManager()
	{
		m_exeLv = PlayerDataManager.GetInstance().P_playerData.m_level;
		m_isAssadult = true;
		m_extFailNum = SaveManager.loadFailNum();
		m_isReborn = false;
		m_isAntitank = false;
		m_isRocket = false;
	}

	/// <summary>
	/// Builds the instance lazily on first use and returns the same object after that.
	/// </summary>
	public static PopUiManager GetInstance()
	{
		if (m_popUiManager == null)
		{
			m_popUiManager = new PopUiManager();
		}
		return m_popUiManager;
	}

	/// <summary>
	/// Handles only e_NetError and e_NewWeaponTip and returns null for every other type. This
	/// overload leaves m_isPause unchanged, so the board does not pause the game unless the flag is
	/// already set.
	/// </summary>
	public GameObject ShowPopUI(EN_PopType type, Action callBack)
	{
		GameObject result = null;
		switch (type)
		{
		case EN_PopType.e_NetError:
			result = CreatePopUI("common/NetErrorBoard");
			// Adds a listener to the confirm button that runs callBack when it is not null. The
			// board comes from the pool, so a reused board keeps the listeners added by earlier
			// calls.
			result.transform.Find("CurUi/PanelBg/netError/shopSure").GetComponent<Button>().onClick.AddListener(delegate
			{
				if (callBack != null)
				{
					callBack();
				}
			});
			break;
		case EN_PopType.e_NewWeaponTip:
			result = CreatePopUI("common/NewWeaponBoard");
			break;
		}
		return result;
	}

	/// <summary>
	/// Returns the board only for the cases that assign gameObject, such as e_ResubmitPvpResult,
	/// e_RedEnvelop and e_UITip. Every other case returns null even when it shows something. Types
	/// that match no case here are passed on to ShowPresentPopUI.
	/// </summary>
	public GameObject ShowPopUI(EN_PopType type, bool isPause = true)
	{
		m_isPause = isPause;
		GameObject gameObject = null;
		switch (type)
		{
		case EN_PopType.e_FirstBuyDiamond:
			// Cases that call Instantiate directly skip the pool and the pause flag, so each call
			// makes a new copy of the board.
			UnityEngine.Object.Instantiate(Resources.Load("common/FirstBuyDiamond"));
			break;
		case EN_PopType.e_CommitScore:
			UnityEngine.Object.Instantiate(Resources.Load("common/CommitScore"));
			break;
		case EN_PopType.e_NikeName:
			UnityEngine.Object.Instantiate(Resources.Load("common/NikeNameBoard"));
			break;
		case EN_PopType.e_DivisionUpdate:
			UnityEngine.Object.Instantiate(Resources.Load("common/DivisionUpdateBoard"));
			break;
		case EN_PopType.e_WeaponComposition:
			// This board is cached in MainFunc.m_debrisCanvas rather than the pool. It is built
			// once and later only reactivated.
			if (MainFunc.m_debrisCanvas == null)
			{
				MainFunc.m_debrisCanvas = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("common/WeaponCompositionBoard"));
			}
			else
			{
				MainFunc.m_debrisCanvas.SetActive(true);
			}
			break;
		case EN_PopType.e_CardBoard:
			UnityEngine.Object.Instantiate(Resources.Load("common/CardBoard"));
			break;
		case EN_PopType.e_ResubmitPvpResult:
			gameObject = CreatePopUI("common/Reupload");
			break;
		case EN_PopType.e_PVPRebon:
			CreatePopUI("common/UIPVPReborn");
			break;
		case EN_PopType.e_NoticeBoard:
			UnityEngine.Object.Instantiate(Resources.Load("common/NoticeBoard"));
			break;
		case EN_PopType.e_ExchangeNotice:
			UnityEngine.Object.Instantiate(Resources.Load("common/ExchangeNoticeBoard"));
			break;
		case EN_PopType.e_CollectionActivity:
			UnityEngine.Object.Instantiate(Resources.Load("common/CollectionActivity"));
			break;
		case EN_PopType.e_PhoneBoard:
			UnityEngine.Object.Instantiate(Resources.Load("common/PhoneBoard"));
			break;
		case EN_PopType.e_RobbedNoticeBoard:
			UnityEngine.Object.Instantiate(Resources.Load("common/RobbedNoticeBoard"));
			break;
		case EN_PopType.e_QQBoard:
			UnityEngine.Object.Instantiate(Resources.Load("common/QQBoard"));
			break;
		case EN_PopType.e_DroneBoard:
			UnityEngine.Object.Instantiate(Resources.Load("common/DroneBoard"));
			break;
		case EN_PopType.E_Quest:
		{
			// Loaded from mainUI rather than common. The QuestBoard component is added at runtime,
			// after instantiation.
			GameObject gameObject2 = UnityEngine.Object.Instantiate(Resources.Load("mainUI/QuestBoard")) as GameObject;
			gameObject2.AddComponent<QuestBoard>();
			break;
		}
		case EN_PopType.e_CatDogBoard:
			UnityEngine.Object.Instantiate(Resources.Load("common/CatDogBoard"));
			break;
		case EN_PopType.e_AdventureDrawBoard:
			UnityEngine.Object.Instantiate(Resources.Load("common/AdventureDrawBoard"));
			break;
		case EN_PopType.e_PveOver:
			UnityEngine.Object.Instantiate(Resources.Load("common/PveVictoryBoard"));
			break;
		case EN_PopType.e_XuanwuBoard:
			UnityEngine.Object.Instantiate(Resources.Load("common/XuanwuBoard"));
			break;
		case EN_PopType.e_TimedWpnExpireBoard:
			UnityEngine.Object.Instantiate(Resources.Load("common/TimedWpnExpireBoard"));
			break;
		case EN_PopType.e_TimedWpnTest:
			UnityEngine.Object.Instantiate(Resources.Load("common/TimedWpnTest"));
			break;
		case EN_PopType.e_TestInfo:
			UnityEngine.Object.Instantiate(Resources.Load("common/TestInfoBoard"));
			break;
		case EN_PopType.e_SummerHappyBoard:
			CreatePopUI("common/SummerHappy");
			break;
		case EN_PopType.e_SeventhEveningBoard:
			CreatePopUI("common/SeventheveningBoard");
			break;
		case EN_PopType.e_MidAutumnBoard:
			CreatePopUI("common/Mid-autumnBoard");
			break;
		case EN_PopType.e_AutumnPassDraw:
			CreatePopUI("common/AutumnLuckDrawBoard");
			break;
		case EN_PopType.e_NewYearsDay:
			CreatePopUI("common/NewYearsBoard");
			break;
		case EN_PopType.e_SecondAnniversary:
			CreatePopUI("common/SecondAnniversaryBoard");
			break;
		case EN_PopType.e_PUBGNextSceneBoard:
			CreatePopUI("common/PUBGNextSceneBoard");
			break;
		case EN_PopType.e_RedEnvelop:
			gameObject = CreatePopUI("common/RedEnvelopeBoard");
			break;
		case EN_PopType.e_UITip:
			gameObject = CreatePopUI("common/UITip");
			break;
		case EN_PopType.e_AdventureRewardItem:
			gameObject = CreatePopUI("common/ItemInfoTip");
			break;
		case EN_PopType.e_CreditShop:
			gameObject = CreatePopUI("common/UICreditShop");
			break;
		case EN_PopType.e_GuMiVideo:
			gameObject = CreatePopUI("common/UIGuMiVideo");
			break;
		case EN_PopType.e_SuccessBuyBoard:
			ShowSuccessBuyBoard();
			break;
		case EN_PopType.e_FailBuyBoard:
			ShowFailBuyBoard();
			break;
		case EN_PopType.e_BuybulletBoard:
			ShowBulletClipBuyBoard();
			break;
		case EN_PopType.e_BuyAvatarBombBoard:
			ShowAvatarBombBuyBoard();
			break;
		case EN_PopType.e_NetError:
			ShowNetErrorBoard();
			break;
		// Opens the same prefab as e_BuyAvatarBombBoard.
		case EN_PopType.e_BuyCommomBoard:
			ShowAvatarBombBuyBoard();
			break;
		case EN_PopType.e_LevelUp:
			ShowPlayerLevelUp();
			break;
		case EN_PopType.e_ReBorn:
			ShowReBornPresent();
			break;
		default:
			ShowPresentPopUI(type);
			break;
		}
		// Cleared here so that later direct CreatePopUI calls do not inherit the pause request.
		m_isPause = false;
		return gameObject;
	}

	/// <summary>
	/// Gets a pooled board, searches its children for the PUBGChangeGunBoard component and hands it
	/// the object info through zAwake.
	/// </summary>
	public void ShowPUBGChangeGunUI(GameDefine.ObjectInfo _objinfo)
	{
		GameObject gameObject = CreatePopUI("common/PUBGChangeGunBoard");
		gameObject.SetActive(true);
		PUBGChangeGunBoard componentInChildren = gameObject.GetComponentInChildren<PUBGChangeGunBoard>();
		componentInChildren.zAwake(_objinfo);
	}

	/// <summary>
	/// Maps present and offer types to a prefab, or to a purchase kind on the shared PresentModel
	/// board. Types with no case here produce nothing.
	/// </summary>
	private void ShowPresentPopUI(EN_PopType p_en_type)
	{
		switch (p_en_type)
		{
		case EN_PopType.e_TJGod:
			ShowTJPresent();
			break;
		case EN_PopType.e_JJGod:
			ShowJJPresent();
			break;
		case EN_PopType.e_OldMan:
			ShowOldManPresentByClick();
			break;
		case EN_PopType.e_BestGod:
			ShowBestPowerPresentByClick();
			break;
		case EN_PopType.e_Vip:
			ShowVIPPresentByClick();
			break;
		case EN_PopType.e_Item:
			ShowItemPresent();
			break;
		case EN_PopType.e_Antitank:
			ShowAntitankPresent();
			break;
		case EN_PopType.e_AntitankProfesser:
			ShowAntitankProfesserPresent();
			break;
		case EN_PopType.e_Rocket:
			ShowRocketPresent();
			break;
		case EN_PopType.e_RocketProfesser:
			ShowRocketProfesserPresent();
			break;
		case EN_PopType.e_ABigGold:
			ShowABigGold();
			break;
		case EN_PopType.e_SmallDiamond:
			// With a non-zero kind, CreatePopUI returns any live PresentModel already in the pool
			// and builds one for this kind only when none exists.
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_SmallDiamond);
			break;
		case EN_PopType.e_ABigDiamond:
			ShowABigDiamond();
			break;
		case EN_PopType.e_AntitankProAndItem:
			ShowAntitankProAndItem();
			break;
		case EN_PopType.e_RocketProAntItem:
			ShowRocketProAndItem();
			break;
		case EN_PopType.e_XunZhang:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_XunZhang);
			break;
		case EN_PopType.e_ZhiZunXunZhang:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_ZhiZunXunZhang);
			break;
		case EN_PopType.e_TooBigDiamond:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_BigBigDiamond);
			break;
		case EN_PopType.e_VeryBigDiamond:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_VeryBigDiamond);
			break;
		case EN_PopType.e_SmallXunZhang:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_SmallXunZhang);
			break;
		case EN_PopType.e_CheapGift:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_CheapGift);
			break;
		case EN_PopType.e_CureBag:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_CureBag);
			break;
		case EN_PopType.e_EliteGift:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_ELITE);
			break;
		case EN_PopType.e_FireGift:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_FireGift);
			break;
		case EN_PopType.e_EquipUpMax:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_EQUIPALLMAX);
			break;
		case EN_PopType.e_BuyEquipUpSuccess:
			CreatePopUI("common/EquipMaxBoard");
			break;
		case EN_PopType.e_LeaseWeapon:
			CreatePopUI("common/LeaseWeaponBoard");
			break;
		case EN_PopType.e_LQGift:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_LQGift);
			break;
		case EN_PopType.e_FQGift:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_FQGift);
			break;
		case EN_PopType.e_GSGift:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_GSGift);
			break;
		case EN_PopType.e_BaseMater:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_BaseMater);
			break;
		case EN_PopType.e_SixStarSnipe:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_SixStarSnipe);
			break;
		// Uses the same purchase kind as e_SixStarSnipe.
		case EN_PopType.e_barrett:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_SixStarSnipe);
			break;
		case EN_PopType.e_AzureDragon:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_AzureDragonGift);
			break;
		case EN_PopType.e_Rosefinch:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_RosefinchGift);
			break;
		case EN_PopType.e_NextLuckyBoard:
			CreatePopUI("common/NextLuckyBoard");
			break;
		case EN_PopType.e_RecruitBoard:
			CreatePopUI("common/RecruitBoard");
			break;
		case EN_PopType.e_Announcement:
			// These three cases create no board. They send a global event for another listener to
			// open the screen.
			vp_GlobalEvent.Send(EventName.OPEN_ANNOUNCEMENT);
			break;
		case EN_PopType.e_SignInBoard:
			vp_GlobalEvent.Send(EventName.OPEN_SIGN_IN);
			break;
		case EN_PopType.e_ActivityCenter:
			vp_GlobalEvent.Send(EventName.OPEN_ACT_CENTER);
			break;
		case EN_PopType.e_BuyDrawBoard:
			CreatePopUI("common/BuyDrawBoard");
			break;
		case EN_PopType.e_AccumulativeBoard:
			CreatePopUI("common/AccumulativeBoard");
			break;
		case EN_PopType.e_FirearmsLotteryBoard:
			CreatePopUI("common/FirearmsLotteryBoard");
			break;
		case EN_PopType.e_MeiYing:
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_MeiYing);
			break;
		}
	}

	/// <summary>
	/// Handles the carrier month-card boards and the boards that take a message; any other type
	/// goes to the private overload. The dialog argument is ignored by the month-card cases, and id
	/// is used only by e_CustomConfirm.
	/// </summary>
	public void ShowPresentPopUI(EN_PopType type, string dialog, bool isShowDiamond = false, int id = 0)
	{
		GameObject gameObject = null;
		switch (type)
		{
		case EN_PopType.e_CmccMonthCardBoard:
			CreatePopUI("common/CmccMonthCardBoard");
			break;
		case EN_PopType.e_CtccMonthCardBoard:
			CreatePopUI("common/CtccMonthCardBoard");
			break;
		case EN_PopType.e_CuccMonthCardBoard:
			gameObject = CreatePopUI("common/CuccBoard");
			gameObject.GetComponent<CuccBoard>().zAwake();
			break;
		case EN_PopType.e_CuccEveryDayBoard:
			CreatePopUI("common/CuccEveryPrizeBoard");
			break;
		case EN_PopType.e_CuccFistBoard:
			CreatePopUI("common/CuccFirstBoard");
			break;
		case EN_PopType.e_CustomDialog:
			gameObject = CreatePopUI("common/DialogBoard");
			// Writes the message into the pooled board. A reused board therefore has its previous
			// text replaced.
			gameObject.transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text = dialog;
			break;
		case EN_PopType.e_CustomGet:
			gameObject = CreatePopUI("common/GetBoard");
			gameObject.transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text = dialog;
			// Also resets the root scale to one after the diamond display flag is set.
			gameObject.transform.Find("CurUi").GetComponent<SuccessBuyBorad>().SetIsShowDiamond(isShowDiamond);
			gameObject.transform.localScale = Vector3.one;
			break;
		case EN_PopType.e_CustomConfirm:
			gameObject = CreatePopUI("common/CustomConfirmBoard");
			gameObject.GetComponent<CustomConfirmBoard>().GetData(dialog, id);
			break;
		case EN_PopType.e_NormalConfirm:
			gameObject = CreatePopUI("common/NormalConfirmBoard");
			gameObject.GetComponent<NormalConfirmBoard>().GetData(dialog);
			break;
		default:
			ShowPresentPopUI(type);
			break;
		}
	}

	/// <summary>
	/// Shares one pattern with the methods that follow: take a pooled board by path, then pass the
	/// arguments to the component's setup method. None of them pauses the game.
	/// </summary>
	public void ShowUrgentNoticeUI(UrgentNoticeMaanger.UrgentNoticeInfoStruct _urgentNoticestruct)
	{
		GameObject gameObject = null;
		gameObject = CreatePopUI("common/UrgentNoticeBoard");
		gameObject.GetComponent<UrgentNoticeBoard>().zAwake(_urgentNoticestruct);
	}

	public void ShowPUBGMaskTip()
	{
	}

	public void ShowNewYearPDUI(string _buytext, ObscuredInt _costDiamond, string _EventName, DataReportManager.EN_ITEMBUY _DataReportITEM)
	{
		GameObject gameObject = null;
		gameObject = CreatePopUI("common/NewYearsPDBoard");
		gameObject.GetComponent<NewYearsPDBoard>().zAwake(_buytext, _costDiamond, _EventName, _DataReportITEM);
	}

	public void ShowPhoneUI(GameDefine.GetTruthRewardInfo _truthTruthAwartstruct)
	{
		GameObject gameObject = null;
		gameObject = CreatePopUI("common/TruthBoard");
		gameObject.GetComponent<TruthRewardBoard>().mReset(_truthTruthAwartstruct);
	}

	public void ShowMonthCardAward(string _title, MonthCardMag.MonthCard m_monthCardFirststruct, List<MonthCardMag.MonthCard> m_monthCardEveryDayAwardList)
	{
		GameObject gameObject = null;
		gameObject = CreatePopUI("common/SuccessDredgeMonthBoard");
		gameObject.GetComponent<SuccessDredgeMonth>().mReset(_title, m_monthCardFirststruct, m_monthCardEveryDayAwardList);
	}

	public void ShowFailMonthCardAward(string _message, string _titleText = "")
	{
		GameObject gameObject = null;
		gameObject = CreatePopUI("common/FailDredgeMonthBoard");
		gameObject.GetComponent<FailDredgeMonth>().mReset(_message, _titleText);
	}

	public void ShowMidAutumnTip(string _message, string _titleText = "")
	{
		GameObject gameObject = null;
		gameObject = CreatePopUI("common/MidAutumnTipBoard");
		// Uses the FailDredgeMonth component, but on a different prefab from
		// ShowFailMonthCardAward.
		gameObject.GetComponent<FailDredgeMonth>().mReset(_message, _titleText);
	}

	public void ShowWeaponExplosion()
	{
		CreatePopUI("common/WeaponexplosionP");
	}

	/// <summary>
	/// Resumes the game before destroying the board. The pool entry then reads as null, so
	/// CreatePopUI makes a new board the next time this one is asked for.
	/// </summary>
	public void RemovePopUI(GameObject popObj)
	{
		PauseGameManager.Instance().ResumeGame();
		UnityEngine.Object.DestroyImmediate(popObj);
	}

	/// <summary>
	/// Builds or reuses a board and returns it. popName must contain a '/', because the text after
	/// it is the pool key. A non-zero kind builds the board through PresentModel.ShowAndCreate
	/// instead of loading popName.
	/// </summary>
	public GameObject CreatePopUI(string popName, BuyManager.EN_KindType type = BuyManager.EN_KindType.e_Null)
	{
		// With no '/', array has one element and reading array[1] throws.
		string[] array = popName.Split('/');
		GameObject gameObject;
		if (type != 0)
		{
			// A missing key adds a new entry, and a key whose object was destroyed is overwritten.
			// Otherwise the live pooled object is returned as it is, whatever kind is asked for.
			if (!m_UIGoPool.ContainsKey(array[1]))
			{
				gameObject = PresentModel.ShowAndCreate(type);
				m_UIGoPool.Add(array[1], gameObject);
			}
			else if (m_UIGoPool[array[1]] != null)
			{
				gameObject = m_UIGoPool[array[1]];
			}
			else
			{
				gameObject = PresentModel.ShowAndCreate(type);
				m_UIGoPool[array[1]] = gameObject;
			}
			// The present path pauses only when a board was actually obtained.
			if (m_isPause && gameObject != null)
			{
				PauseGameManager.Instance().PauseGame();
			}
		}
		else
		{
			// A live pooled board is reused. Otherwise the prefab is loaded and stored, either
			// replacing a dead entry or adding a new key.
			if (m_UIGoPool.ContainsKey(array[1]) && m_UIGoPool[array[1]] != null)
			{
				gameObject = m_UIGoPool[array[1]];
			}
			else
			{
				gameObject = UnityEngine.Object.Instantiate(Resources.Load(popName)) as GameObject;
				if (m_UIGoPool.ContainsKey(array[1]))
				{
					m_UIGoPool[array[1]] = gameObject;
				}
				else
				{
					m_UIGoPool.Add(array[1], gameObject);
				}
			}
			// This path pauses whenever the flag is set, even if loading produced null.
			if (m_isPause)
			{
				PauseGameManager.Instance().PauseGame();
			}
		}
		// A reused board may have been hidden, so it is turned back on. SetActive only sets the
		// board's own flag, so it stays hidden if a parent is inactive.
		if (gameObject != null && !gameObject.activeInHierarchy)
		{
			gameObject.SetActive(true);
		}
		return gameObject;
	}

	public void ShowGoldGift()
	{
		// Reports a view for the gold kind, passing -1, and then shows the board with pausing on.
		DataReportManager.instance.DataEyeForView(BuyManager.EN_KindType.e_VeryBigGold, -1);
		GetInstance().ShowPopUI(EN_PopType.e_ABigGold);
	}

	/// <summary>
	/// Reports a diamond view and shows the very-big-diamond offer with pausing on.
	/// </summary>
	public void ShowDiamondGift(float count)
	{
		DataReportManager.instance.DataEyeForView(BuyManager.EN_KindType.e_VeryBigDiamond, -1);
		ShowPopUI(EN_PopType.e_VeryBigDiamond);
	}

	public void ShowHonorGift(DataReportManager.EN_ITEMSOURCE _source)
	{
		DataReportManager.instance.DataEyeForView(BuyManager.EN_KindType.e_HonorBig, -1);
		// Does not create a board here; it reports the view and passes the honor kind and source
		// to PushManager.
		PushManager.Instance.ShowPoint(BuyManager.EN_KindType.e_HonorBig, _source, false);
	}

	public void ShowBigDiamond()
	{
		DataReportManager.instance.DataEyeForView(BuyManager.EN_KindType.e_VeryBigDiamond, -1);
		ShowPopUI(EN_PopType.e_VeryBigDiamond);
	}

	/// <summary>
	/// The purchase is recorded first, then the gift is shown. goods is passed by reference, so
	/// goodPrice is read after ReturnSuccessBuy has run.
	/// </summary>
	public void ShowDiamondGift(ref BuyManager.KindsInfo goods, DataReportManager.EN_ITEMSOURCE from, Action action)
	{
		BuyManager.GetInstance().ReturnSuccessBuy(ref goods, from, action);
		ShowDiamondGift(goods.goodPrice);
	}

	private bool IsLevelUp()
	{
		return true;
	}

	/// <summary>
	/// Sends the level-up event before the board is created. IsLevelUp always returns true, so both
	/// steps always run.
	/// </summary>
	private void ShowPlayerLevelUp()
	{
		if (IsLevelUp())
		{
			vp_GlobalEvent.Send(EventName.LEVELUPMESSAGE);
			CreatePopUI("common/PlayerLvUpUi");
		}
	}

	private bool IsShowNewBie()
	{
		// True while the newbie present kind is not owned.
		return !BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_NewBiePre);
	}

	private void ShowNewBiePresent()
	{
		if (IsShowNewBie())
		{
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_NewBiePre);
		}
	}

	private bool IsShowReBorn()
	{
		return true;
	}

	private void ShowReBornPresent()
	{
		if (IsShowReBorn())
		{
			CreatePopUI("common/ReBornPresent");
		}
	}

	private bool IsShowAntitank()
	{
		return true;
	}

	private void ShowAntitankPresent()
	{
		if (IsShowAntitank())
		{
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_AntitankPre);
		}
	}

	private void ShowAntitankProfesserPresent()
	{
		CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_AntitankeProfesser);
	}

	/// <summary>
	/// Alternates between two offers on each call. From the initial false, the first call shows the
	/// item present and the second shows the professional antitank present.
	/// </summary>
	private void ShowAntitankProAndItem()
	{
		if (m_isAntitank)
		{
			ShowAntitankProfesserPresent();
		}
		else
		{
			ShowItemPresent();
		}
		m_isAntitank = !m_isAntitank;
	}

	private bool IsShowRocket()
	{
		return true;
	}

	private void ShowRocketPresent()
	{
		if (IsShowRocket())
		{
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_rocketPre);
		}
	}

	private void ShowRocketProfesserPresent()
	{
		CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_RocketProfesser);
	}

	/// <summary>
	/// Alternates the same way as the antitank pair, item present first.
	/// </summary>
	private void ShowRocketProAndItem()
	{
		if (m_isRocket)
		{
			ShowRocketProfesserPresent();
		}
		else
		{
			ShowItemPresent();
		}
		m_isRocket = !m_isRocket;
	}

	private bool IsShowAssault()
	{
		return !BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_TJPre);
	}

	private bool IsShowAWP()
	{
		return !BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_JJPre);
	}

	private bool IsShowBestPower()
	{
		return !BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_BestPre);
	}

	/// <summary>
	/// Reports two or more new fails since the baseline. With a baseline of 3, a saved count of 5
	/// gives 5 - 3 = 2, so it returns true and the baseline moves to 5. A saved count of 4 returns
	/// false and leaves the baseline at 3.
	/// </summary>
	private bool IsFailTwice()
	{
		int num = SaveManager.loadFailNum();
		if (num - m_extFailNum >= 2)
		{
			m_extFailNum = SaveManager.loadFailNum();
			return true;
		}
		return false;
	}

	private void ShowTJPresent()
	{
		if (IsShowAssault())
		{
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_TJPre);
		}
	}

	private void ShowJJPresent()
	{
		if (IsShowAWP())
		{
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_JJPre);
		}
	}

	/// <summary>
	/// When neither kind is owned, alternates between them starting with e_TJPre. When only one is
	/// owned, shows the other. When both are owned, shows nothing.
	/// </summary>
	private void ShowOldManPresentByClick()
	{
		if (IsShowAssault() && IsShowAWP())
		{
			if (m_isAssadult)
			{
				CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_TJPre);
			}
			else
			{
				CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_JJPre);
			}
			m_isAssadult = !m_isAssadult;
		}
		else
		{
			// Both checks run in turn, but at most one can pass here, because the case where both
			// pass is handled above.
			if (IsShowAssault())
			{
				CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_TJPre);
			}
			if (IsShowAWP())
			{
				CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_JJPre);
			}
		}
	}

	private void ShowBestPowerPresentByClick()
	{
		if (IsShowBestPower())
		{
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_BestPre);
		}
	}

	/// <summary>
	/// Runs only when interface 11 is unlocked and there have been two new fails. The fail check is
	/// skipped while the interface is locked. Once it passes, the baseline moves forward even if
	/// both gifts are already owned and nothing is shown.
	/// </summary>
	public void ShowOldManAndBestPowerPresentByAuto()
	{
		if (!LevelLockManager.Instance().GetInterfaceIsLock(LevelLockManager.btnId_index11) && IsFailTwice())
		{
			// The elite gift takes priority; the best-power present is offered only after the
			// elite gift is owned.
			if (!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_ELITE))
			{
				ShowPopUI(EN_PopType.e_EliteGift);
			}
			else if (!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_BestPre))
			{
				ShowPopUI(EN_PopType.e_BestGod);
			}
		}
	}

	/// <summary>
	/// True while the daily counter for e_showVip is zero.
	/// </summary>
	private bool IsNewDay()
	{
		return SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_showVip) == 0;
	}

	public bool IsShowVIP()
	{
		return !BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_VIPPre);
	}

	private void ShowVIPPresentByClick()
	{
		if (IsShowVIP())
		{
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_VIPPre);
		}
	}

	/// <summary>
	/// Shows at most one offer each time the daily counter is zero: the VIP present if it is not
	/// owned, and the big diamond offer otherwise. The counter is then incremented. These calls go
	/// straight to CreatePopUI, so they do not pause.
	/// </summary>
	public void ShowVIPPresentOrDiamondByAuto()
	{
		if (!LevelLockManager.Instance().GetInterfaceIsLock(LevelLockManager.btnId_index11) && IsNewDay())
		{
			if (IsShowVIP())
			{
				CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_VIPPre);
			}
			else
			{
				CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_BigDiamond);
			}
			SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_showVip, 1);
		}
	}

	private bool IsShowItem()
	{
		return true;
	}

	private void ShowItemPresent()
	{
		if (IsShowItem())
		{
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_ItemPre);
		}
	}

	private bool IsShowABigGold()
	{
		return true;
	}

	private void ShowABigGold()
	{
		if (IsShowABigGold())
		{
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_VeryBigGold);
		}
	}

	private bool IsShowABigDiamond()
	{
		return true;
	}

	private void ShowABigDiamond()
	{
		if (IsShowABigDiamond())
		{
			CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_BigDiamond);
		}
	}

	private void ShowAvatarBombBuyBoard()
	{
		CreatePopUI("common/AvatarBombBuyBoard");
	}

	private void ShowBulletClipBuyBoard()
	{
		CreatePopUI("common/BulletclipBuyBoard");
	}

	private void ShowSuccessBuyBoard()
	{
		CreatePopUI("common/SuccessBuyBoard");
	}

	private void ShowFailBuyBoard()
	{
		CreatePopUI("common/FailBuyBoard");
	}

	private void ShowNetErrorBoard()
	{
		CreatePopUI("common/NetErrorBoard");
	}

	/// <summary>
	/// Shows the message only when the SDK reports the network as open. The status code is put into
	/// a custom dialog that does not pause the game.
	/// </summary>
	public void ShowNetError(int status)
	{
		if (SdkManager.GetInstance().isOpenNet)
		{
			GetInstance().ShowPresentPopUI(EN_PopType.e_CustomDialog, $"网络异常 错误码{status}\n\n请联系客服", false);
		}
	}
}

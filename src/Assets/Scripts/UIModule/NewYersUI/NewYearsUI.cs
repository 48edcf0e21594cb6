/*
 * Drives a dice board game for a timed activity, with an outer ring of 23 tiles and an inner ring
 * of 12, filled from the server tile list; the piece's positions persist through SaveManager. A
 * press of the draw button spends a free roll or opens a diamond purchase whose confirmation event
 * leads back to DrawPrize, which rolls 1 to 6 and picks a target tile. Draw-prize tiles first ask
 * the server through NewYearsMag and may shift the roll to match its answer. Every path ends in
 * the DrawEffect coroutine, which walks the highlight, applies tile events or rewards and saves
 * the new position. m_isOutBool selects the active ring and is kept in step with SaveManager's
 * IsOut flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewYearsUI : MonoBehaviour
{
    #region param

    /// <summary>
    /// Item id whose count is written to the score text after a reward; mReset and the moon cake
    /// tab show the count for SaveManager.GetCollectID instead.
    /// </summary>
    private const int SorceId = 8037;

	/// <summary>
	/// 外格总数
	/// </summary>
	private const int m_OutNum = 22;

	/// <summary>
	/// 内格总数
	/// </summary>
	private const int m_InNum = 11;

	/// <summary>
	/// 引用自身实例
	/// </summary>
	static private NewYearsUI internals = null;

    //Your private attributes here
    private Transform _transform;
	private GameObject m_Item;
	private GameObject m_InItem;
	private NewYearsOutGrid m_OutGird;
	private NewYearsInGrid m_InGrid;
	private Button m_DrawPrizeB;
	/// <summary>
	/// Outer position stored without wrapping, so it can exceed 22 and is reduced with % 23 only
	/// when a tile is read.
	/// </summary>
	private int m_CurrentOutPos;
	private int m_CurrentPos;
	private int m_CurrentInPos;
	/// <summary>
	/// Target position of the current roll; on the outer ring it is unwrapped, so tiles are read
	/// with m_TruthPos % m_TotalCount.
	/// </summary>
	private int m_TruthPos;
	/// <summary>
	/// Tile count of the active ring, 23 outer or 12 inner, used as the modulus.
	/// </summary>
	private int m_TotalCount;
	/// <summary>
	/// False while the piece is on the outer ring, true while it is on the inner ring.
	/// </summary>
	private bool m_isOutBool;
	private int m_DiceNum;
	private Image m_DraweffectImg;
	private RectTransform m_DrawffectImgRect;
	private List<GameDefine.ObjectInfo> m_InterAwardList = new List<GameDefine.ObjectInfo>();
	private GameDefine.ObjectInfo m_objectInfo;
	private NewYearsMag.NewYearsPrizeInfo m_NewYearsDrawStruct;
	private BestHTTP.HTTPRequest request;
	private List<NewYearsItem> m_ItemList = new List<NewYearsItem>();
	private List<NewYearsItem> m_InItemList = new List<NewYearsItem>();
	/// <summary>
	/// Refers to m_ItemList or m_InItemList, whichever ring DrawPrize chose; the list is not
	/// copied.
	/// </summary>
	private List<NewYearsItem> m_TemItemList = new List<NewYearsItem>();
	private Transform m_mask;
	private GameDefine.GetTruthRewardInfo m_getTruthRewardStuct;
	/// <summary>
	/// Free rolls allowed against SaveManager.GetDrawButtonTotal; the remaining-free texts compute
	/// 3 minus that count, clamped at 0.
	/// </summary>
	private ObscuredInt m_DailyFree = 3;
	private ObscuredInt m_DailyDiamond = 7;
	/// <summary>
	/// Set when an inner roll would pass tile 11, so DrawEffect walks to 11 and then returns the
	/// piece to the outer ring.
	/// </summary>
	bool m_isGetOut = false;
	/// <summary>
	/// True while a free roll is in flight, so a failed server draw can give the free count back.
	/// </summary>
	bool m_FreeRoll = false;
	NewYearsItem m_SingleItem;
	int m_TemCurrentPos;
	private Text m_RemindT;
	private GameObject m_DicImg;
	private Text m_DicTxt;
	private Text m_SorceTxt;
	private Text m_Date;
	private Button m_RewardB;
	private GameObject m_RewardPrizeObj;
	private List<NewYearsMag.NewYearsItemInfo> m_ShowItemInfoList = new List<NewYearsMag.NewYearsItemInfo>();
	private Text m_ruleTxt;

	private GameObject m_moonCakePannel;

	private GameObject m_autumnPannel;

	private GameObject m_moonCakeCheck;

	private GameObject m_autumnCheck;

	private Button m_moonCakeToggle;

	private Button m_autunmToggle;

	private float time;
    #endregion

	#region GETANDSET

	public static NewYearsUI Internals
	{
		get
		{
			if (internals == null)
			{
				internals = new NewYearsUI();
			}
			return internals;
		}
		set { internals = value; }
	}
	#endregion

	void Awake()
    {
		// Lets NewYearsMag call mReset to refresh this panel.
		NewYearsMag.Internals.mResetNewYearsUI = mReset;
        // init must run before RegisterAllMessages, which adds listeners to the buttons init
        // finds.
        init();
        RegisterAllMessages();
        executeInit();

    }

    void OnEnable()
    {
        mReset();
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
        UnregisterAllMessages();
    }
    /// <summary>
    /// Init this instance. Excute When the component is awake. Please get reference first. Initial after.
    /// </summary>
    void init()
    {
        _transform = transform;
        m_DrawPrizeB = _transform.Find("mask/MoonCakePanel/DrawPrize").GetComponent(typeof(Button)) as Button;
        m_DraweffectImg = _transform.Find("mask/MoonCakePanel/DrawEffect").GetComponent(typeof(Image)) as Image;
		m_DrawffectImgRect = m_DraweffectImg.GetComponent<RectTransform> ();
		m_mask = _transform.Find("mask");
		m_ruleTxt= _transform.Find("mask/MoonCakePanel/RuleInfoPanel/ruleDesc/scrollrect/Text").GetComponent(typeof(Text)) as Text;
		m_RemindT = _transform.Find("mask/MoonCakePanel/RemindT").GetComponent(typeof(Text)) as Text;
		m_DicImg = _transform.Find("mask/MoonCakePanel/DiceImg").gameObject;
		m_DicTxt= _transform.Find("mask/MoonCakePanel/DiceT").GetComponent(typeof(Text)) as Text;
		m_SorceTxt= _transform.Find("mask/MoonCakePanel/sorceBg/SorceT").GetComponent(typeof(Text)) as Text;
		m_RewardB= _transform.Find("mask/MoonCakePanel/RewardB").GetComponent(typeof(Button)) as Button;
		m_RewardPrizeObj = _transform.Find ("mask/RewardPrize").gameObject;
		m_Date =  _transform.Find ("mask/MoonCakePanel/TimeText").GetComponent (typeof(Text)) as Text;
		m_moonCakePannel = _transform.Find ("mask/MoonCakePanel").gameObject;
		m_autumnPannel = _transform.Find ("mask/AutumumPanel").gameObject;
		m_moonCakeCheck = _transform.Find ("mask/group/moonCakeToggle/background/checkmark").gameObject;
		m_autumnCheck = _transform.Find ("mask/group/autumnToggle/background/checkmark").gameObject;
		m_moonCakeToggle = _transform.Find ("mask/group/moonCakeToggle").GetComponent(typeof(Button)) as Button;
		m_autunmToggle = _transform.Find ("mask/group/autumnToggle").GetComponent(typeof(Button)) as Button;
		// The <= bound collects 23 outer tiles, Item_0 to Item_22; mReset never fills tile 0 from
		// the server list.
		for (int i = 0; i <= m_OutNum; i++) {
			m_SingleItem = _transform.Find ("mask/MoonCakePanel/OutGrid/Item_" + i).GetComponent (typeof(NewYearsItem)) as NewYearsItem;
			m_ItemList.Add (m_SingleItem);
		}
		// Likewise collects 12 inner tiles, Item_0 to Item_11.
		for (int i = 0; i <= m_InNum; i++) {
			m_SingleItem = _transform.Find ("mask/MoonCakePanel/InGrid/Item_" + i).GetComponent (typeof(NewYearsItem)) as NewYearsItem;
			m_InItemList.Add (m_SingleItem);
		}
		m_RewardPrizeObj.SetActive (false);
	}
    void RegisterAllMessages()
	{
		m_DrawPrizeB.onClick.AddListener(ResponseDrawB);
		m_RewardB.onClick.AddListener(ResponseRewardB);
		m_moonCakeToggle.onClick.AddListener (OnResponseMoonCakeToggle);
		m_autunmToggle.onClick.AddListener (OnResponseAutumnToggle);
		vp_GlobalEvent.Register (EventName.NEWYEARSDIAMONDDRAW, new vp_GlobalCallback (DrawPrize));
    }

    void UnregisterAllMessages()
    {
		vp_GlobalEvent.Unregister (EventName.NEWYEARSDIAMONDDRAW, new vp_GlobalCallback (DrawPrize));
    }
    /// <summary>
    /// Executes the init. Want to execute more specitial init func, just put it here!
    /// </summary>
    void executeInit()
    {
		m_DicTxt.gameObject.SetActive (false);
		m_autumnCheck.gameObject.SetActive (false);
		m_autumnPannel.gameObject.SetActive (false);
	}

	public void mReset()
	{
		PopGiftManager.ActiveControl.ActiveControlInfo ainfo = PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeNewYearDay);
		// Rule text and date range change only while the activity is open; otherwise the previous
		// texts stay.
		if (ainfo.IsInOpen()) {
			m_ruleTxt.text=ainfo.m_rule;
			NewYearsMag.Internals.m_endTime = ainfo.m_reward_end_time;
			m_Date.text = string.Format ("{0}", ainfo.m_reward_str_time.ToString ("MM月dd日") + " - " + ainfo.m_reward_end_time.ToString ("MM月dd日"));
		}
		m_SorceTxt.text = ItemManager.instance.getItemNumById (SaveManager.Instance.GetCollectID ()).ToString ();
		// Free rolls left = 3 minus the rolls counted, clamped at 0; a count of 5 shows 0.
		m_RemindT.text = string.Format ("剩余免费次数:{0}", (3 - SaveManager.Instance.GetDrawButtonTotal ()) < 0 ? 0 : (3 - SaveManager.Instance.GetDrawButtonTotal ()));
		m_ShowItemInfoList = NewYearsMag.Internals.ShowServerNewYearsTurn ();
		// With no server tile data the method stops here, leaving tiles, ring mode and highlight
		// as they were.
		if (m_ShowItemInfoList.Count == 0) {
			return;
		}
		// Server entries 0 to 21 fill outer tiles 1 to 22 and entries 22 to 32 fill inner tiles 1
		// to 11, so the list needs at least 33 entries.
		for (int i = 1, j = 0; i <= m_OutNum; i++, j++) {
			m_ItemList [i].zAwake (m_ShowItemInfoList [j]);
		}
		for (int i = 1, j = 22; i <= m_InNum; i++, j++) {
			m_InItemList [i].zAwake (m_ShowItemInfoList [j]);
		}
		m_isOutBool = SaveManager.Instance.GetIsOut ();
		if (m_isOutBool == false) {
			
			m_CurrentOutPos = SaveManager.Instance.GetOutDicePos ();
			m_CurrentPos = m_CurrentOutPos;
			// A saved outer position is reduced by % 23; a saved 25 highlights tile 2.
			m_DraweffectImg.transform.position = m_ItemList [m_CurrentPos % 23].transform.position;
			m_DrawffectImgRect.sizeDelta = m_ItemList [m_CurrentPos % 23].GetComponent<RectTransform> ().sizeDelta;
			m_DraweffectImg.gameObject.SetActive (true);
		} else {
			m_CurrentInPos = SaveManager.Instance.GetInDicPos ();
			m_CurrentPos = m_CurrentInPos;
			m_DraweffectImg.transform.position = m_InItemList [m_CurrentInPos].transform.position;
			m_DrawffectImgRect.sizeDelta = m_InItemList [m_CurrentInPos].GetComponent<RectTransform> ().sizeDelta;
			m_DraweffectImg.gameObject.SetActive (true);
		}
		DateTime Stime = GlobalData.CurrentTime;
		NewYearsMag.Internals.IsRestDraw (Stime);
		}

	/// <summary>
	/// 响应奖励List按钮..
	/// </summary>
	void ResponseRewardB()
	{
		DataReportManager.instance.RecordButton ("2017元旦活动-圈数奖励-按钮");
		m_RewardPrizeObj.SetActive (true);
	}
	/// <summary>
	/// 响应投掷按钮..
	/// </summary>
	void ResponseDrawB()
	{
		DataReportManager.instance.RecordButton ("2017年元旦-掷骰子-按钮");
		// The free roll is counted before rolling; OnDrawPrize subtracts it again if the server
		// draw fails.
		if (SaveManager.Instance.GetDrawButtonTotal () < m_DailyFree) {
			SaveManager.Instance.SaveDrawButtonTotal (1);
			m_FreeRoll = true;
			DrawPrize ();
		} else if (PlayerDataManager.GetInstance ().Diamonds >= 1000) {
			// Confirming this prompt raises NEWYEARSDIAMONDDRAW, which reaches DrawPrize through
			// the registration in RegisterAllMessages.
			PopUiManager.GetInstance ().ShowNewYearPDUI ("您的投掷次数不足，是否消耗1000钻石购买一次？",1000,EventName.NEWYEARSDIAMONDDRAW,DataReportManager.EN_ITEMBUY.ITEM_NEWYEARS);
		} else if (PlayerDataManager.GetInstance ().Diamonds < 1000) {
			DataReportManager.instance.POP_PLACE=DataReportManager.EN_ITEMSOURCE.ITEM_CHRISTMASDAY;
			PresentModel.m_isDeficiency = false;
			PopUiManager.GetInstance ().ShowDiamondGift (2000);
		}else{
			PopUiManager.GetInstance().ShowFailMonthCardAward("您已达每日购买上限，请明日再来",string.Empty);
		}
	}

	/// <summary>
	/// 掷骰子
	/// </summary>
	public void DrawPrize()
	{
		// Stays disabled until DrawEffect finishes or the server draw fails, so a second roll
		// cannot start mid-move.
		m_DrawPrizeB.enabled=false;
		SaveManager.Instance.SaveNYDrawTime (System.DateTime.Now.ToString());
		// Range's int upper bound is exclusive, so the die gives 1 to 6.
		m_DiceNum = UnityEngine.Random.Range (1, 7);
		if (m_isOutBool == false) {
			
			m_CurrentPos = SaveManager.Instance.GetOutDicePos ();
			m_TemItemList = m_ItemList;
			m_TotalCount = 23;
			// Not wrapped: a piece at 20 rolling 5 targets 25, which is tile 2.
			m_TruthPos = m_CurrentPos + m_DiceNum;
		} else {
			m_CurrentPos = SaveManager.Instance.GetInDicPos ();
			m_TemItemList = m_InItemList;
			m_TotalCount = m_InNum + 1;
			//得到最终要走到的位置
			if (m_CurrentPos + m_DiceNum > m_InNum) {
				m_isGetOut = true;
				m_TruthPos = m_InNum;
				StartCoroutine (DrawEffect ());
				return;
			} else {
				m_TruthPos = m_CurrentPos + m_DiceNum;
			}
		}

		// Only draw-prize tiles wait for the server; every other prize type starts the walk at
		// once.
		if (m_TemItemList [m_TruthPos % m_TotalCount].GetPrizeType () == NewYearsMag.E_PrizeType.EnmDrawPrizeType) {
			NewYearsMag.Internals.NewYearsDraw (OnDrawPrize);
		} else if (m_TemItemList [m_TruthPos % m_TotalCount].GetPrizeType () == NewYearsMag.E_PrizeType.EnmRandomEvent) {
			StartCoroutine (DrawEffect ());
		} else if (m_TemItemList [m_TruthPos % m_TotalCount].GetPrizeType () == NewYearsMag.E_PrizeType.EnmSorePrizeType) {
			StartCoroutine (DrawEffect ());
		} else {
			StartCoroutine (DrawEffect ());
		}
	}
	void OnDrawPrize(PopGiftManager.ActiveNetStatus Netstatus)
	{
		if (Netstatus == PopGiftManager.ActiveNetStatus.Successful) {
			m_NewYearsDrawStruct = NewYearsMag.Internals.GetDrawAward ();
			//服务器下发的和本地recode是不同的，如果相同则直接走，如果不通则加1或减1
			if (m_NewYearsDrawStruct.objectInfo.objectId != (int)m_TemItemList [m_TruthPos % m_TotalCount].GetObjectId ()) {
				if (m_DiceNum != 6) {
					m_DiceNum += 1;
				} else {
					m_DiceNum -= 1;
				}
				if (m_isOutBool == false) {	
					m_TruthPos = m_CurrentPos + m_DiceNum;
				} else if (m_CurrentPos + m_DiceNum > m_InNum) {
					m_isGetOut = true;
					m_TruthPos = m_InNum;
				} else {
					m_TruthPos = m_CurrentPos + m_DiceNum;
				}
			}
			StartCoroutine (DrawEffect ());
		} else {
			// On failure nothing moves or is saved, the button comes back and a free roll is
			// refunded.
			m_DrawPrizeB.enabled = true;
			if (m_FreeRoll) {
				m_FreeRoll = false;
				SaveManager.Instance.SaveDrawButtonTotal (-1);
			}
			PopUiManager.GetInstance ().ShowPopUI (PopUiManager.EN_PopType.e_NetError, () => {
				CloseAttendance();
			});
		}
		 
	}

	public void CloseAttendance()
	{
		// Detaches the held request's callback so a later reply reaches nothing, then drops the
		// reference.
		if (request != null)
		{
			request.Callback = null;
			request = null;
		}
	}

	/// <summary>
	/// 走棋子的特效
	/// </summary>
	IEnumerator DrawEffect()
	{
		// Cleared as the walk starts, so only a failure before this point refunds a free roll.
		m_FreeRoll = false;
		m_RemindT.text = string.Format ("剩余免费次数：{0}", (3 - SaveManager.Instance.GetDrawButtonTotal ()) < 0 ? 0 : (3 - SaveManager.Instance.GetDrawButtonTotal ()));
		m_DicImg.SetActive (false);
		m_DicTxt.gameObject.SetActive (true);
		m_DicTxt.text = m_DiceNum.ToString();
		// The walk starts at the saved position and lights one tile every 0.35 seconds.
		m_TemCurrentPos = m_CurrentPos;
		if (m_isGetOut == true) {
			// Leaving the inner ring walks up to tile 11 whatever the die showed.
			for (int i = m_TemCurrentPos; i <= m_InNum; i++) {
				m_DraweffectImg.gameObject.SetActive (true);
				m_DraweffectImg.transform.position = m_TemItemList [i].transform.position;
				m_DrawffectImgRect.sizeDelta = m_TemItemList [i].GetComponent<RectTransform> ().sizeDelta;
				yield return new WaitForSeconds (0.35f);
			}
		} else {
			// The range is inclusive, so the start tile is lit first; indexes wrap with %
			// m_TotalCount, so outer at 21 rolling 4 lights 21, 22, 0, 1, 2.
			for (int i = m_TemCurrentPos; i <= m_CurrentPos + m_DiceNum; i++) {
				m_DraweffectImg.gameObject.SetActive (true);
				if (i == m_InNum) {
					m_DraweffectImg.transform.position = m_TemItemList [i].transform.position;
				} else {
					m_DraweffectImg.transform.position = m_TemItemList [i % m_TotalCount].transform.position;
				}
				m_DrawffectImgRect.sizeDelta = m_TemItemList [i % m_TotalCount].GetComponent<RectTransform> ().sizeDelta;
				yield return new WaitForSeconds (0.35f);
			}
			m_CurrentPos = m_TruthPos;
		}



		// After leaving the inner ring, the highlight jumps back to the saved outer position and
		// outer mode is saved; no reward or position save follows.
		if (m_isGetOut == true) {
			m_isGetOut = false;
			int i = SaveManager.Instance.GetOutDicePos ();
			m_DraweffectImg.transform.position = m_ItemList [SaveManager.Instance.GetOutDicePos () % 23].transform.position;
			m_DrawffectImgRect.sizeDelta = m_ItemList [SaveManager.Instance.GetOutDicePos () % 23].GetComponent<RectTransform> ().sizeDelta;
			m_isOutBool = false;
			SaveManager.Instance.SaveIsOut (0);
			m_DrawPrizeB.enabled=true;
			yield break;
		}
		// Event type 1 saves the landing position and rolls again at once. Saving first matters
		// because DrawPrize reads its start from SaveManager. This extra roll bypasses the free
		// and diamond checks in ResponseDrawB.
		if (m_TemItemList [m_TruthPos % m_TotalCount].GetEventType () == 1) {
			Debug.Log ("111111");
			m_CurrentOutPos = m_TruthPos;
			SaveManager.Instance.SaveOutDicePos (m_TruthPos);
			DrawPrize ();
			yield break;
		}
		// Event type 2 puts the piece on inner tile 0 and saves the landing spot as the outer
		// position, where the piece returns after leaving the inner ring.
		if (m_TemItemList [m_TruthPos % m_TotalCount].GetEventType () == 2) {
			Debug.Log ("22222");
			m_isOutBool = true;

			SaveManager.Instance.SaveIsOut (1);
			m_DraweffectImg.transform.position = m_InItemList [0].transform.position;
			m_DrawffectImgRect.sizeDelta = m_InItemList [0].GetComponent<RectTransform> ().sizeDelta;
			SaveManager.Instance.SaveInDicPos (0);
			SaveManager.Instance.SaveOutDicePos (m_TruthPos);
			m_CurrentInPos = 0;
			m_DrawPrizeB.enabled=true;
			yield break;
		}

		// Any other tile pays out its own object; m_objectInfo is overwritten on each payout.
		m_objectInfo.objectId = (int)m_TemItemList[m_TruthPos % m_TotalCount].GetObjectId();
		m_objectInfo.objectNum = m_TemItemList [m_TruthPos % m_TotalCount].GetObjectNum();
		m_objectInfo.objectType = m_TemItemList [m_TruthPos % m_TotalCount].GetObjectType();
		// Real-item rewards go through MidAutumnMag and the phone UI; other rewards are shown only
		// when the object id is not 0.
		if (m_objectInfo.objectType == GameDefine.EN_ObjectType.ObjectTrueThing) {
			m_getTruthRewardStuct = MidAutumnMag.Internals.GetTruthReward (m_objectInfo.objectId, PopGiftManager.ActiveType.EnmActiveTypeNewYearDay, GameDefine.PHONE_CHANNEL.p_NewYearsDay);
			MidAutumnMag.Internals.GetAwardGirdId (m_objectInfo.objectId, m_objectInfo.objectType,PopGiftManager.ActiveType.EnmActiveTypeNewYearDay);
			PopUiManager.GetInstance ().ShowPhoneUI (m_getTruthRewardStuct);
		} else {
			if (m_objectInfo.objectId != 0) {
				m_InterAwardList.Clear ();
				m_InterAwardList.Add (m_objectInfo);
				RewardManager.ShowTenReward (m_InterAwardList, "恭喜您成功获得奖励！", 86, m_mask);
			}
		}
		// The landing position is kept and saved for the active ring, so the next roll and mReset
		// start from here.
		if (m_isOutBool == false) {
			m_CurrentOutPos = m_TruthPos;
		} else {
			m_CurrentInPos = m_TruthPos;
		}
		if (m_isOutBool == false) {
			SaveManager.Instance.SaveOutDicePos (m_TruthPos);
		} else {
			SaveManager.Instance.SaveInDicPos (m_TruthPos);
		}
		m_DicImg.SetActive (true);
		m_DicTxt.gameObject.SetActive(false);
		m_DrawPrizeB.enabled=true;
		m_SorceTxt.text = ItemManager.instance.getItemNumById (SorceId).ToString ();
	}

	void OnResponseMoonCakeToggle()
	{
		// Shows the moon cake panel and rewrites its score from SaveManager.GetCollectID; the
		// autumn toggle leaves the score text untouched.
		m_moonCakeCheck.SetActive (true);
		m_moonCakePannel.SetActive (true);
		m_autumnCheck.SetActive (false);
		m_autumnPannel.SetActive (false);
		m_SorceTxt.text = ItemManager.instance.getItemNumById (SaveManager.Instance.GetCollectID ()).ToString ();
	}
	void OnResponseAutumnToggle()
	{
		m_moonCakeCheck.SetActive (false);
		m_moonCakePannel.SetActive (false);
		m_autumnCheck.SetActive (true);
		m_autumnPannel.SetActive (true);
	}
}

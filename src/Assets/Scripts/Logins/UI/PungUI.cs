/*
 * Runs the survival-mode lobby screen. Awake caches child widgets by hierarchy path, and Start
 * fills in the name, the rule text and the division grade. Each enable wires the buttons and
 * events and requests the survival ranking. A successful reply rebuilds the leaderboard rows and
 * the player's rank, score and division sprites; a failed one shows the retry controls. Either way
 * the screen then asks for server time to decide whether the daily reward button is visible.
 * Entering a fight sends a request and, on return code 0, sets the level data and loads the
 * "loading" scene after a short delay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

public class PungUI: MonoBehaviour
{
	#region local variable
	private Transform m_trans;
	private Button m_firstBattleB;  //首次对战按钮
	private Button m_DailyReceiveB; //每日领取按钮
	private Button m_RuleB;  //规则按钮
    private Button m_RuleInfoPannelCloseB;  //关闭规则按钮
	private Button m_connectButton;
	private Button m_refreshbutton;

    // DivisionPanel
	private Image m_DivisionLogo;  //段位logo
	private Image m_DivisionType;  //段位类型logo
	private Image m_DivisionLv;  //段位Lv
	private Text m_nameText;
	private Text m_myRank;  //排名
	private Text m_myScoreText;  //积分
	private GameObject m_RuleInfoPannel;  //规则页面
	private Text m_RuleTxt;
	private PubgAdvancedBoard m_AdvancedBoard;  //排行榜
    /// <summary>
    /// Score held as an anti-cheat ObscuredInt; it is filled from the ranking reply only when the
    /// daily reward board is opened.
    /// </summary>
    ObscuredInt m_score = 0;

    /// <summary>
    /// Starts as an empty instance from Awake and is replaced only by a successful survival ranking
    /// query.
    /// </summary>
    PopGiftManager.ActiveQueryRank m_curActiveQueryRank;

    /// <summary>
    /// Instantiated leaderboard rows, kept so RefreshRank can destroy them before building new
    /// ones.
    /// </summary>
    List<RankItem> m_rankList = new List<RankItem>();
    /// <summary>
    /// Parsed ranking entries, in the same order as the rows built from them.
    /// </summary>
    List<RankData> m_rankDataList = new List<RankData>();
	/// <summary>
	/// Template row: it is hidden in Awake and cloned once per ranking entry.
	/// </summary>
	GameObject m_rankItem;
    GameObject m_verticalGrid;
    GameObject m_rankNeterror;

    #endregion

    /// <summary>
    /// Every path must match the prefab hierarchy; if Find returns null, the chained GetComponent
    /// throws NullReferenceException.
    /// </summary>
    void Awake()
	{
		m_trans = transform;
        m_firstBattleB = m_trans.Find("root/notice/firstBattleButton").GetComponent<Button>();
		m_DailyReceiveB = m_trans.Find("root/powerStageButton").GetComponent<Button>();
		m_connectButton = m_trans.Find("root/notice/connectButton").GetComponent<Button>();
		m_refreshbutton = m_trans.Find ("root/name/refreshbutton").GetComponent<Button>();
		m_DivisionLogo = m_trans.Find ("root/DivisionPanel/DivisionLogo").GetComponent<Image>();
		m_DivisionType = m_trans.Find ("root/DivisionPanel/DivisionType").GetComponent<Image>();
		m_DivisionLv = m_trans.Find ("root/DivisionPanel/DivisionLv").GetComponent<Image>();
		m_nameText = m_trans.Find ("root/name/nameText").GetComponent<Text>();
		m_myRank = m_trans.Find ("root/DivisionPanel/Rank").GetComponent<Text>();
		m_myScoreText = m_trans.Find ("root/DivisionPanel/ScoreText").GetComponent<Text>();
		m_AdvancedBoard = m_trans.Find("root/PUBGAdvanced").GetComponent(typeof(PubgAdvancedBoard)) as PubgAdvancedBoard;
        m_RuleB = m_trans.Find("root/RuleBut").GetComponent<Button>();
		m_RuleInfoPannelCloseB = m_trans.Find("root/RuleInfoPanel/Background/closeButton").GetComponent<Button>();
		m_RuleInfoPannel = m_trans.Find("root/RuleInfoPanel").gameObject;
		m_RuleTxt = m_trans.Find("root/RuleInfoPanel/ruleDesc/scrollrect/Text").GetComponent<Text>();
        m_rankItem = m_trans.Find("root/notice/scrollrect/grid/rankItem").gameObject;
        m_verticalGrid = m_trans.Find("root/notice/scrollrect/grid").gameObject;
        m_rankNeterror = m_trans.Find("root/notice/rankNeterror").gameObject;

        m_curActiveQueryRank = new PopGiftManager.ActiveQueryRank();
        // Hides the template so only the activated clones appear in the grid.
        m_rankItem.gameObject.SetActive(false);
	}

	void Start()
	{
        // Rule text comes from config row "3", and each '&' becomes a line break.
        m_RuleTxt.text = pvp_rule.Instance ().getById ("3","Description").Replace("&","\n");
		m_nameText.text = SaveManager.Instance.GetPlayerNetName();
		// The grade comes from the locally saved score because the server ranking has not arrived
		// yet; RefreshRank later overwrites that saved score.
		int division = PUBGManager.GetPUBGDivision(SaveManager.Instance.GetPUBGScore());
		SceneGrade(division);
		// Seeds mask slots 0, 1 and 2 with their own indices before SelectPUBGMask reads them.
		for(int i = 0; i < 3; i++)
		{
			PUBGManager.m_MaskArray[i] = i;    //初始进游戏面具Icon赋值
		}
		PUBGManager.Instance.SelectPUBGMask();

		PUBGDataMag.Instance.GetMatchData();
	}

	/// <summary>
	/// Maps division 1 to 4 onto a grade, so 3 gives PlatinumGrade; any other value leaves
	/// M_PUBGGrade unchanged.
	/// </summary>
	private void SceneGrade(int _division)
	{
		switch(_division)//获取当前段位，加载段位场景
		{
		case 1:
			PUBGDataMag.Instance.M_PUBGGrade = PUBGDataMag.PUBGGrade.SliverGrade;
			break;
		case 2:
			PUBGDataMag.Instance.M_PUBGGrade = PUBGDataMag.PUBGGrade.GoldGrade;
			break;
		case 3:
			PUBGDataMag.Instance.M_PUBGGrade = PUBGDataMag.PUBGGrade.PlatinumGrade;
			break;
		case 4:
			PUBGDataMag.Instance.M_PUBGGrade = PUBGDataMag.PUBGGrade.DiamondGrade;
			break;
		}

	}

	/// <summary>
	/// Runs on every enable, so reopening the screen re-queries the ranking; the connect and
	/// refresh buttons both repeat the same query.
	/// </summary>
	void OnEnable()
	{
        m_firstBattleB.onClick.AddListener(GotoBattle);
		m_DailyReceiveB.onClick.AddListener(DailylevelReward);
        m_RuleB.onClick.AddListener(ShowRule);
		m_RuleInfoPannelCloseB.onClick.AddListener(CloseRule);
		m_connectButton.onClick.AddListener (SurvivalModle);
		m_refreshbutton.onClick.AddListener (SurvivalModle);

        vp_TargetEvent.Register(m_trans, EventName.MAINMENUBACK, OnBackMain);
        vp_GlobalEvent.Register(EventName.PUBG_HIDEDAILY, HideDailyRewardB);

        SurvivalModle();
	}

	/// <summary>
	/// Clears what OnEnable added; without this, each re-enable would stack duplicate click
	/// handlers and event registrations.
	/// </summary>
	void OnDisable()
	{
		m_firstBattleB.onClick.RemoveAllListeners();
		m_DailyReceiveB.onClick.RemoveAllListeners();
		m_RuleB.onClick.RemoveAllListeners();
		m_RuleInfoPannelCloseB.onClick.RemoveAllListeners();
		m_connectButton.onClick.RemoveAllListeners ();
		m_refreshbutton.onClick.RemoveAllListeners ();

        vp_TargetEvent.Unregister(m_trans, EventName.MAINMENUBACK, OnBackMain);
        vp_GlobalEvent.Unregister(EventName.PUBG_HIDEDAILY, HideDailyRewardB);


	}

	void SurvivalModle()
	{
		PopGiftManager.Internals.GetQueryRank(PopGiftManager.EnmRankType.EnmSurvivalModle,false, OnSurvivalModle);
	}

	/// <summary>
	/// A failed query keeps the previously shown rows and only shows the retry controls; the time
	/// check runs in both cases.
	/// </summary>
	void OnSurvivalModle(PopGiftManager.ActiveNetStatus NetStatus)
	{
        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {

			m_curActiveQueryRank = PopGiftManager.Internals.GetActiveQueryRanks(PopGiftManager.EnmRankType.EnmSurvivalModle);
            RefreshRank();
            m_connectButton.gameObject.SetActive(false);
			m_rankNeterror.gameObject.SetActive(false);
        }
        else
        {
            m_connectButton.gameObject.SetActive(true);
			m_rankNeterror.gameObject.SetActive(true);
			
        }
		getTime ();
	}

	void getTime()
	{
		PopGiftManager.Internals.GetTime(OnGetTime);
	}
	/// <summary>
	/// The button shows when at least one day has passed since the last time recorded for E_Pung; a
	/// failed time request leaves the button's state as it was.
	/// </summary>
	void OnGetTime(PopGiftManager.ActiveNetStatus NetStatus)
	{
		if(NetStatus == PopGiftManager.ActiveNetStatus.Successful)
		{
			System.DateTime time = SaveManager.Instance.GetForTheLastTime(EN_MODETYPE.E_Pung);
			System.DateTime now = GlobalData.CurrentTime;
			int days = PopGiftManager.DateDiffDay (now, time);
			if (days >= 1) 
			{
				m_DailyReceiveB.gameObject.SetActive(true);
			} 
			else 
			{
				m_DailyReceiveB.gameObject.SetActive (false);
			}
		}
	}

    void OnBackMain()
    {
        MainFunc.back();
    }


    void GotoBattle()
	{
        EnterFight();
    }

    void EnterFight()
    {
        uint cmd = 100086u;
        pvp.CSEnterFightReq req = new pvp.CSEnterFightReq();
        req.rank_type = 500;
        HttpUtility.Instance.HttpRequest(2, false, false, cmd, req, OnEnterFight);
    }

    /// <summary>
    /// A null response is reported as error code -2; otherwise the server's RetCode is shown.
    /// </summary>
    void OnEnterFight(uint cmd, byte[] content)
    {
        pvp.CSEnterFightRes rsp = Network.PackCodec.Deserialize<pvp.CSEnterFightRes>(content);
        if (rsp != null && rsp.RetCode == 0)
        {
            // After a 0.1 s delay it sets the mode and level data, records the fight count and
            // report, then switches to the loading scene with the PUBG background.
            TimerUtil.In(0.1f, () =>
            {

                GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pung);
                GlobalLevelData.Instance.SetScrollLevelCount(0);
                PUBGManager.Instance.InitializeData();
                PopGiftManager.Internals.SetTotalFightNum(PopGiftManager.EnmRankType.EnmSurvivalModle);

				DataReportManager.instance.levelRecordPUBG(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 11);

                AudioMusicManager.PlayEffectByID("UI_button");
				GlobalData.LoadingImageId = LoadingImage.Background.PUBG;
                Application.LoadLevel("loading");
            });
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(rsp == null ? -2 : rsp.RetCode);
        }


    }


	void DailylevelReward()
    {

		// An empty score string counts as 0; any other text goes through int.Parse, which throws
		// if the text is not numeric.
		m_score = (m_curActiveQueryRank.My_rank.m_score != string.Empty) ? int.Parse(m_curActiveQueryRank.My_rank.m_score) : 0;
		m_AdvancedBoard.gameObject.SetActive(true);
		m_AdvancedBoard.InitScore(m_score, PubgAdvancedBoard.BoardType.DailyReward);
    }

    /// <summary>
    /// Handler for the PUBG_HIDEDAILY global event, which hides the reward button without waiting
    /// for a new time check.
    /// </summary>
    void HideDailyRewardB()
    {
        m_DailyReceiveB.gameObject.SetActive(false);
    }

    void ShowRule()
	{
		m_RuleInfoPannel.gameObject.SetActive(true);
	}

	void CloseRule()
	{
        m_RuleInfoPannel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Destroys the old rows first so repeated refreshes do not duplicate entries in the grid.
    /// </summary>
    void RefreshRank()
    {
        for (int i = 0; i < m_rankList.Count; i++)
        {
            Destroy(m_rankList[i].gameObject);
        }
        m_rankList.Clear();
        m_rankDataList.Clear();
        m_myRank.text = m_curActiveQueryRank.My_rank.m_ranking;
        m_myScoreText.text = m_curActiveQueryRank.My_rank.m_score;
		// Stores the server score locally, which Start uses for the next grade calculation.
		SaveManager.Instance.SetPUBGScore(int.Parse(m_curActiveQueryRank.My_rank.m_score));
        int chiji = PVP_PublicMethod.Getchiji(int.Parse(m_curActiveQueryRank.My_rank.m_score));
        // The sprite lookups take the Getchiji result times five, so a result of 2 is looked up as
        // 10.
        chiji *= 5;
        m_DivisionLogo.sprite = PVP_PublicMethod.GetDivisionLogo(chiji);
        m_DivisionType.sprite = PVP_PublicMethod.GetDivisionType(chiji);
		// The level image is hidden on every refresh.
		m_DivisionLv.gameObject.SetActive(false);
        for (int i = 0; i < m_curActiveQueryRank.Query_rank_list.Count; i++)
        {
            RankData _rd = new RankData();
            _rd.m_nikeName = m_curActiveQueryRank.Query_rank_list[i].m_nanel;
            // Score and ranking strings are parsed with int.Parse, so a non-numeric entry throws
            // and stops the rebuild partway.
            _rd.m_netScore = int.Parse(m_curActiveQueryRank.Query_rank_list[i].m_score);
            _rd.m_netRank = int.Parse(m_curActiveQueryRank.Query_rank_list[i].m_ranking);
            m_rankDataList.Add(_rd);
        }
        GameObject _item = null;
        for (int i = 0; i < m_rankDataList.Count; i++)
        {
			_item = GameObject.Instantiate(m_rankItem.gameObject) as GameObject;
            _item.SetActive(true);
            RankItem _r = _item.GetComponent<RankItem>();
            // After parenting, local position, rotation and scale are reset so each clone sits in
            // the grid untransformed.
            _item.transform.SetParent(m_verticalGrid.transform);
            _item.transform.localPosition = Vector3.zero;
            _item.transform.localEulerAngles = Vector3.zero;
            _item.transform.localScale = Vector3.one;
            _r.UpdateUI(m_rankDataList[i]);
            m_rankList.Add(_r);
        }
    }

 }

/*
 * Runs the PVP main screen. On enable it looks up its child widgets once by hierarchy path and
 * wires the button listeners. It then asks the server helper for the time; that callback loads the
 * rank data, fills in the player's name, score, rank and division sprites, and may open the daily
 * division reward board when the date has moved past the saved one. The AI button sets robot mode
 * and loads the PVP loading scene straight away. The 1v1, 2v2 and 4v4 buttons instead start a
 * local countdown that Update advances until it reaches a random target and then calls the match
 * manager. Listeners are removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

//PVP_PvpUI是PVP的主界面,里面处理各个按钮逻辑
public class PVP_PvpUI : MonoBehaviour {
	
	/// <summary>
	/// Besides caching the transform, a non-null value marks that GetComponents has already run.
	/// </summary>
	private Transform _transform;
	private Button m_aiButton;
	private Button m_1v1Button;
	private Button m_2v2Button;
	private Button m_4v4Button;

	private Button m_shopButtonB;
	private Button m_rewardButtonB;
	private Button m_ruleButtonB;
	private Button m_ruleCloseB;
	private Button m_rankPanelExitB;
	private Button m_cancelMatchB;
	private Button m_debrisButtonB;


	private Image m_divisionLogoI;
	private Image m_divisionTypeI;
	private Image m_divisionLvI;

	private Text m_nameTextT;//玩家名
	private Text m_scoreTextT;//玩家分数
	private Text m_ruleInfoT;//规则面板的内容
	private Text m_rankingT;//排行榜--我的排名
	private Text m_integralT;//排行榜--我的积分
	private Text m_expectTimeT;//匹配规则的Text
	private Text m_waitingTimeT;//等待多久的Text

	private GameObject m_ruleInfoPanel;//规则界面的父物体

	
	private GameObject m_RankPanel;//排行榜的父物体
	private GameObject m_RankItem;//排行榜的排名子物体
	private Transform m_GridContG;//排行榜的Grid
	
	private GameObject m_Matching;//匹配等待游戏的面板

	private List<RankingItem> m_RankingListItem;//每天分请求的前20排名
	private PopGiftManager.ActiveQueryRank m_curActiveQueryRank;
	private pvpAdvancedBoard m_AdvancedBoard;//保段榜界面

	/// <summary>
	/// Countdown state shared by MatchingTime, Update and ResponseCancelMatch: m_curTime adds up
	/// frame time, m_finalityTime is the target, m_IsBegin gates Update, and m_matchingTime is only
	/// ever shown as text.
	/// </summary>
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_matchingTime = 0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_curTime = 0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_finalityTime = 0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool m_IsBegin = false;
	/// <summary>
	/// Whole seconds last written to the countdown text, so the label changes once per second
	/// instead of every frame.
	/// </summary>
	private int m_lastTimeInt = 0;

	/// <summary>
	/// Score parsed from the rank response; it is reused by the daily reward check and copied into
	/// PvpManager.PlayerWins.
	/// </summary>
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_score = 0;



	/// <summary>
	/// Init this instance.初始化函数,在OnEnable中执行
	/// </summary>

	public void Init(){
		// OnEnable calls this every time the screen is shown, and this check keeps lookup and
		// listener registration to the first time, so buttons never get duplicate listeners.
		if(_transform == null){
			GetComponents ();
		}
	}

	/// <summary>
	/// Gets the components.获得所有可能用到的组件,包含定义与初始化
	/// </summary>

	private void GetComponents(){

		_transform = transform;
		// Each path must match the prefab hierarchy exactly; if Find returns null, the
		// GetComponent call on it throws.
		m_aiButton = _transform.Find("ButtonPanel/AiButton").GetComponent(typeof(Button)) as Button;
		m_1v1Button = _transform.Find("ButtonPanel/1V1Button").GetComponent(typeof(Button)) as Button;
		m_2v2Button = _transform.Find("ButtonPanel/2V2Button").GetComponent(typeof(Button)) as Button;
		m_4v4Button = _transform.Find("ButtonPanel/4V4Button").GetComponent(typeof(Button)) as Button;

		m_shopButtonB = _transform.Find("InfoPanel/ShopButton").GetComponent(typeof(Button)) as Button;
		m_rewardButtonB = _transform.Find("InfoPanel/RewardButton").GetComponent(typeof(Button)) as Button;
		m_ruleButtonB = _transform.Find("InfoPanel/RuleButton").GetComponent(typeof(Button)) as Button;
		
		m_rankPanelExitB = _transform.Find("RankPanel/RankPanelExit").GetComponent(typeof(Button)) as Button;
		m_ruleCloseB = _transform.Find("RuleInfoPanel/Background/RuleInfoPanelClose").GetComponent(typeof(Button)) as Button;
		m_cancelMatchB = _transform.Find("Matching/CancelMatch").GetComponent(typeof(Button)) as Button;
		m_debrisButtonB = _transform.Find("InfoPanel/DebrisButton").GetComponent(typeof(Button)) as Button;

		m_divisionLogoI = _transform.Find("InfoPanel/DivisionPanel/DivisionLogo").GetComponent(typeof(Image)) as Image;
		m_divisionTypeI = _transform.Find("InfoPanel/DivisionPanel/DivisionType").GetComponent(typeof(Image)) as Image;
		m_divisionLvI = _transform.Find("InfoPanel/DivisionPanel/DivisionLv").GetComponent(typeof(Image)) as Image;
		m_scoreTextT = _transform.Find("InfoPanel/DivisionPanel/ScoreText").GetComponent(typeof(Text)) as Text;

		m_nameTextT = _transform.Find("InfoPanel/NamePanel/NameText").GetComponent(typeof(Text)) as Text;
		m_ruleInfoT = _transform.Find("RuleInfoPanel/ruleDesc/scrollrect/RuleInfo").GetComponent(typeof(Text)) as Text;
		m_rankingT = _transform.Find("RankPanel/Info/Ranking").GetComponent(typeof(Text)) as Text;

		m_integralT = _transform.Find("RankPanel/Info/Integral").GetComponent(typeof(Text)) as Text;

		m_expectTimeT = _transform.Find("Matching/ExpectTime").GetComponent(typeof(Text)) as Text;
		m_waitingTimeT = _transform.Find("Matching/WaitingTime").GetComponent(typeof(Text)) as Text;

		
		m_ruleInfoPanel = _transform.Find("RuleInfoPanel").gameObject;
		
		m_RankPanel = _transform.Find("RankPanel").gameObject;
		m_Matching = _transform.Find("Matching").gameObject;
		
		// The template row stays inside the grid, and RefreshRank clones it whenever it needs more
		// rows than it already has.
		m_RankItem = _transform.Find("RankPanel/RankScroll/grid/rankingItem").gameObject;
		m_GridContG = _transform.Find("RankPanel/RankScroll/grid");
		
		m_AdvancedBoard = _transform.Find("pvpAdvanced").GetComponent(typeof(pvpAdvancedBoard)) as pvpAdvancedBoard;

		m_RankingListItem = new List<RankingItem>();
		m_curActiveQueryRank = new PopGiftManager.ActiveQueryRank();

		// Must come after every lookup above, because it dereferences the buttons.
		RegisterAllMessages ();
	}

	/// <summary>
	/// Raises the destroy event.处理资源
	/// </summary>

	void OnDestroy(){
		UnregisterAllMessages ();
	}

	/// <summary>
	/// Registers all messages.注册所有按钮
	/// </summary>

	private void RegisterAllMessages(){

		m_aiButton.onClick.AddListener (GotoAI);
		// Each lambda captures a fixed match type, so all three buttons share GotoMode.
		m_1v1Button.onClick.AddListener (() => { GotoMode(PvpManager.PVP_TYPE.P_1V1);});
		m_2v2Button.onClick.AddListener (() => { GotoMode(PvpManager.PVP_TYPE.P_2V2);});
		m_4v4Button.onClick.AddListener (() => { GotoMode(PvpManager.PVP_TYPE.P_4V4);});

		m_shopButtonB.onClick.AddListener (ResponseShopButton);
		m_rewardButtonB.onClick.AddListener (ResponseRewardButton);
		m_ruleButtonB.onClick.AddListener (ResponseRuleButton);
		m_rankPanelExitB.onClick.AddListener (ResponseRankPanelExit);
		// The close button uses the same handler as the rule button; because that handler toggles
		// the panel, pressing close while the panel is open hides it.
		m_ruleCloseB.onClick.AddListener (ResponseRuleButton);
		m_cancelMatchB.onClick.AddListener (ResponseCancelMatch);
		m_debrisButtonB.onClick.AddListener (ResponseDebrisButton);
	}

	/// <summary>
	/// Unregisters all messages.注销所有按钮
	/// </summary>

	private void UnregisterAllMessages(){
		
		m_aiButton.onClick.RemoveAllListeners();
		m_1v1Button.onClick.RemoveAllListeners();
		m_2v2Button.onClick.RemoveAllListeners();
		m_4v4Button.onClick.RemoveAllListeners();
		
		m_shopButtonB.onClick.RemoveAllListeners();
		m_rewardButtonB.onClick.RemoveAllListeners();
		m_ruleButtonB.onClick.RemoveAllListeners();
		
		m_rankPanelExitB.onClick.RemoveAllListeners();
		m_ruleCloseB.onClick.RemoveAllListeners();
		m_cancelMatchB.onClick.RemoveAllListeners();
		m_debrisButtonB.onClick.RemoveAllListeners();
	}

	/// <summary>
	/// Raises the enable event.激活,需要调用Init函数
	/// </summary>

	void OnEnable(){


		Init ();
		// OnGrtTime runs when the time request returns; the rank request it starts finishes later,
		// on its own callback.
		PopGiftManager.Internals.GetTime (OnGrtTime);
	}

	/// <summary>
	/// Update this instance.倒计时推进,时间到了,调用EnterGmae,进入游戏
	/// </summary>

	void Update(){
		if (m_IsBegin) {
			m_curTime += Time.deltaTime;
			// For example, when m_curTime goes from 2.98 to 3.01 the whole part changes from 2 to
			// 3 and the label becomes "0:3"; no zero padding is added.
			if(((int)(float)m_curTime) != m_lastTimeInt){
				m_lastTimeInt = (int)(float)m_curTime;
				m_expectTimeT.text = string.Format("0:{0}",m_lastTimeInt);
			}

			// With m_finalityTime set to 0 (editor or debug build), this is true on the first
			// frame after matching starts.
			if((float)m_curTime >= (float)m_finalityTime){
				// The flag and the timer are reset before EnterGame, so the match request fires
				// only once per countdown.
				m_IsBegin = false;
				m_curTime = 0;
				EnterGame();
			}
		}
	}

	private void OnGrtTime(PopGiftManager.ActiveNetStatus _net){
		RefreshActiveCollocate ();
		// This reads whatever rank data is already cached, because the request started just above
		// may not have returned yet.
		IsisNewToday ();
	}

	/// <summary>
	/// Isis the new today.判断是否进入新的一天,如果是,则结算昨天的奖励
	/// </summary>

	private void IsisNewToday(){
		
		DateTime m_beforeDate = SaveManager.Instance.GetForTheLastTime (EN_MODETYPE.E_Pvp);
		DateTime m_curDate = System.DateTime.Now;
		if(GlobalData.isCurrentTime){
			m_curDate = GlobalData.CurrentTime;
		}
		
		// Formatting to yyyy/MM/dd and parsing back drops the time of day, so 23:59 on one day
		// compared with 00:01 on the next gives 1.
		int compare = System.Convert.ToDateTime(m_curDate.ToString("yyyy/MM/dd")).CompareTo(System.Convert.ToDateTime(m_beforeDate.ToString("yyyy/MM/dd")));
		// Runs only when the calendar date has moved forward and the cached rank data has m_IsInit
		// set.
		if(compare >= 1 && m_curActiveQueryRank.m_IsInit  ){
			// An empty score string counts as 0.
			m_score =  m_curActiveQueryRank.My_rank.m_score != string.Empty ? int.Parse(m_curActiveQueryRank.My_rank.m_score) : 0;
			
			// Only a division of 1 or more gets the reward board.
			if(PVP_PublicMethod.GetPVPDivision((int)m_score) >= 1){
				m_AdvancedBoard.gameObject.SetActive(true);
				m_AdvancedBoard.InitScore((int)m_score,pvpAdvancedBoard.BoardType.DailyReward);
			}
			
			// The saved date moves forward only inside this branch, so if the rank data was not
			// ready the check runs again on the next enable.
			SaveManager.Instance.SaveForTheLastTime (EN_MODETYPE.E_Pvp, m_curDate.ToString());
		}
	}

	/// <summary>
	/// Refreshs the active collocate.从服务器请求排名,因为没有设置部署的条件,所有要这个,这样才有数据
	/// </summary>

	private void RefreshActiveCollocate(){
		// If the active-control data has already been loaded, the rank is queried directly;
		// otherwise the control data is fetched first and the rank query follows in its callback.
		// The two paths pass different flags.
		if(PopGiftManager.Internals.ActiveControls.m_IsActiveControl){
			PopGiftManager.Internals.GetQueryRank(EN_MODETYPE.E_Pvp,false,(PopGiftManager.ActiveNetStatus _net) =>{
				m_curActiveQueryRank = PopGiftManager.Internals.GetActiveQueryRanks(PopGiftManager.EnmRankType.EnmRankTypePVP);
				RefreshDivision();
			});
		}
		else{
			PopGiftManager.Internals.GetActiveControl ((PopGiftManager.ActiveNetStatus NetStatus) => {
				PopGiftManager.Internals.GetQueryRank (EN_MODETYPE.E_Pvp, true, (PopGiftManager.ActiveNetStatus _net) => {
					m_curActiveQueryRank = PopGiftManager.Internals.GetActiveQueryRanks (PopGiftManager.EnmRankType.EnmRankTypePVP);
					RefreshDivision();
				});
			});
		}
	}
	
	private void RefreshDivision(){
		int m_myRanking = 0;
		m_score =  m_curActiveQueryRank.My_rank.m_score != string.Empty ? int.Parse( m_curActiveQueryRank.My_rank.m_score) : 0;
		// A missing ranking defaults to 100, which falls outside the range shown below.
		m_myRanking = m_curActiveQueryRank.My_rank.m_ranking != string.Empty ? int.Parse(m_curActiveQueryRank.My_rank.m_ranking) : 100;
		int m_division = PVP_PublicMethod.GetPVPDivision((int)m_score);
		
		m_nameTextT.text = SaveManager.Instance.GetPlayerNetName ();
		m_scoreTextT.text = m_score.ToString ();
		// Only ranks 1 to 19 are shown as numbers; rank 20, 100 or 0 shows the not-ranked text.
		m_rankingT.text = (m_myRanking < 20 && m_myRanking > 0) ? m_myRanking.ToString() : "未上榜";
		m_integralT.text = m_score.ToString ();
		
		m_divisionLogoI.sprite = PVP_PublicMethod.GetDivisionLogo (m_division);
		m_divisionTypeI.sprite = PVP_PublicMethod.GetDivisionType (m_division);
		m_divisionLvI.sprite = PVP_PublicMethod.GetDivisionTLv (m_division);
		
		// The match manager receives the parsed score, not a separate wins count.
		PvpManager.PlayerWins = m_score;
	}

	/// <summary>
	/// Gotos the ai.响应人机按钮
	/// </summary>

	private void GotoAI(){

		DataReportManager.instance.RecordPvpButton ("人机");

		PvpManager.CurPvpMode = PvpManager.PVP_MODE.Robot;
		// Robot mode always uses the 3v3 type, whichever match button exists.
		PvpManager.CurPvpType = PvpManager.PVP_TYPE.P_3V3;
		// Old match data is cleared before the initial data is added, so nothing carries over from
		// an earlier match.
		PvpManager.Instance.ClearData ();
		PvpGameStatistics.ClearData ();
		PvpManager.Instance.AddInitialData ();
		AudioMusicManager.PlayEffectByID ("UI_button");
		GlobalLevelData.Instance.SetModeType (EN_MODETYPE.E_Pvp);
		GlobalLevelData.Instance.SetScrollLevelCount (0);

		PvpManager.Instance.CurPvpKind = PvpManager.PVP_KIND.PVP;

		Application.LoadLevel ("loading_PVP");
	}

	/// <summary>
	/// Gotos the mode.响应匹配按钮
	/// </summary>
	/// <param name="_type">Type.</param>

	private void GotoMode(PvpManager.PVP_TYPE _type){

		// There is no default case, so any other type records no report and still enters matching.
		switch (_type) {
		case PvpManager.PVP_TYPE.P_1V1:
			DataReportManager.instance.RecordPvpButton ("1v1");
			break;
		case PvpManager.PVP_TYPE.P_2V2:
			DataReportManager.instance.RecordPvpButton ("2v2");
			break;
		case PvpManager.PVP_TYPE.P_4V4:
			DataReportManager.instance.RecordPvpButton ("4v4");
			break;
		}

		PvpManager.CurPvpMode = PvpManager.PVP_MODE.Match;
		PvpManager.CurPvpType = _type;
		MatchingTime ();
	}

	/// <summary>
	/// Matchings the time.匹配等待时间
	/// </summary>

	private void MatchingTime(){

		// The int overload of Random.Range excludes its maximum, so both values are whole seconds
		// from 5 to 14, drawn independently.
		m_matchingTime = (float)UnityEngine.Random.Range (5,15);
		m_finalityTime = (float)UnityEngine.Random.Range (5,15);
		// In the editor or a debug build the wait is 0, so Update enters the game on the next
		// frame.
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Debug.isDebugBuild == true){
			m_finalityTime = 0f;
		}
		// The shown wait is a separate random draw, so it does not match the real countdown
		// target.
		m_waitingTimeT.text = string.Format("0:{0}",m_matchingTime);

		m_curTime = 0;
		m_IsBegin = true;
		m_Matching.SetActive (true);
	}
	
	/// <summary>
	/// Enters the game.匹配时间到了,进入游戏
	/// </summary>

	private void EnterGame(){
		m_Matching.SetActive (false);
		// AI match data is cleared before the match data is requested.
		PvpManager.Instance.ClearMatchAIData ();
		PvpManager.Instance.GetMatchData ();
	}

	/// <summary>
	/// Responses the shop button.响应商城按钮
	/// </summary>

	private void ResponseShopButton(){

		MainFunc.GotoNewShop (2);
	}
	
	/// <summary>
	/// Responses the reward button.响应奖励按钮,按钮来自排行榜
	/// </summary>

	private void ResponseRewardButton(){
		m_RankPanel.SetActive (true);
		RefreshRank ();
	}

	/// <summary>
	/// Refreshs the rank.刷新排行榜
	/// </summary>
	
	private void RefreshRank(){

		// If the rank data has no m_IsInit set, the panel still opens but keeps whatever rows it
		// showed before.
		if(m_curActiveQueryRank.m_IsInit){
			int m_listCount = m_RankingListItem.Count;
			// All pooled rows are hidden first, and then only as many as there are entries are
			// shown again. With 20 pooled rows and 12 entries, 8 stay hidden; with 25 entries, 5
			// new rows are cloned.
			for(int i = 0 ; i < m_listCount ; i++){
				m_RankingListItem[i].gameObject.SetActive(false);
			}
			for(int j = 0 ; j < m_curActiveQueryRank.Query_rank_list.Count ; j++){
				if(j < m_listCount){
					m_RankingListItem[j].gameObject.SetActive(true);
					m_RankingListItem[j].executeInit(m_curActiveQueryRank.Query_rank_list[j]);
				}
				else{
					GameObject newItem = Instantiate(m_RankItem.gameObject) as GameObject;
					// SetParent keeps the world position by default, so the anchored position and
					// scale are reset below so the grid can lay the row out.
					newItem.transform.SetParent(m_GridContG.transform);
					RectTransform rectTran = newItem.transform as RectTransform;
					rectTran.anchoredPosition3D = Vector3.zero;
					rectTran.localScale = Vector3.one;
					
					newItem.SetActive(true);
					RankingItem ri = newItem.GetComponent(typeof(RankingItem)) as RankingItem;
					ri.executeInit(m_curActiveQueryRank.Query_rank_list[j]);
					
					m_RankingListItem.Add(ri);
				}
			}
		}
	}

	/// <summary>
	/// Responses the rule button.响应规则按钮
	/// </summary>

	private void ResponseRuleButton(){
		
		// The text is reloaded on every toggle, and each '&' in the description becomes a line
		// break.
		m_ruleInfoT.text = pvp_rule.Instance().getById("2","Description").Replace("&","\n");
		
		// One handler serves both open and close, because it flips the current state.
		m_ruleInfoPanel.SetActive(!m_ruleInfoPanel.activeSelf);
	}

	/// <summary>
	/// Responses the rank panel exit.响应排行榜的退出按钮
	/// </summary>

	private void ResponseRankPanelExit(){
		m_RankPanel.SetActive (false);
	}

	/// <summary>
	/// Responses the cancel match.响应取消匹配按钮
	/// </summary>

	private void ResponseCancelMatch(){
		// This stops Update from advancing; m_curTime is reset the next time MatchingTime starts.
		m_IsBegin = false;
		m_Matching.SetActive (false);
	}

	/// <summary>
	/// Responses the debris button.响应零件合成的按钮
	/// </summary>

	private void ResponseDebrisButton(){
		AudioMusicManager.PlayEffectByID ("UI_button");
		// The composition popup opens only from the callback, after the network request answers.
		PvpNetManager.Instance.NetGetGunGebris (new GlobalData.NetCallback (OnWeaponComposition));
	}

	/// <summary>
	/// Raises the weapon composition event.response prized weapon compose button
	/// </summary>

	private void OnWeaponComposition( GlobalData.NetStatus netStre )
	{
		switch ( netStre) 
		{
		case GlobalData.NetStatus.Successful:
			// Records this screen as the current PVP UI type before the composition popup opens.
			PvpManager.m_uiType = PvpManager.Pvp_UiType.PVP_pvp_UI;
			PopUiManager.GetInstance().ShowPopUI( PopUiManager.EN_PopType.e_WeaponComposition ,true );
			break;
		default:
			// Any status other than success is passed to the error popup as its integer value.
			PopUiManager.GetInstance().ShowNetError( (int)netStre);
			break;
		}	
	}
}

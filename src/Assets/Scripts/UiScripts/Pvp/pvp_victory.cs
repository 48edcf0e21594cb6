/*
 * Runs the end-of-match PvP result screen. Init records the outcome, uploads the result when
 * PvpManager reports a match, and shows the end banner; Update swaps the banner for the result
 * board after two real-time seconds. The upload reply and the timer can finish in either order, so
 * m_NetIs, m_NetIn and m_countTimeEnd decide which one renders. A successful reply sets the score,
 * grants win rewards gated by a daily count, and writes score deltas into every team member.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class pvp_victory : MonoBehaviour 
{
	private Transform _transform;
	private List<pvp_victoryItem> m_Teammates;
	private List<pvp_victoryItem> m_Enemy;
	private Text m_TeammatesAllKill;
	private Text m_EnemyAllKill;
	private Button m_determineButton;
	private Button m_againButton;
	private Button m_shopAgainB;
	private GameObject m_successful;
	private GameObject m_failure;
	private GameObject m_victoryBoard;

	/// <summary>
	/// These flags and counters use ObscuredBool, ObscuredInt and ObscuredFloat, which hold their
	/// values in an altered form in memory and are compared and assigned like the plain types.
	/// </summary>
	private ObscuredBool m_isVictory = false;
	private ObscuredBool m_isNewToday = false;
	private ObscuredBool m_playerIsMvp = false;

	private pvpAdvancedBoard m_pvpAdvanced;

	private Image m_bg;
	private Text m_test;	

	private GameObject m_awardGrid;
	private PvpVictoryItem[] m_awardItem;
	private Text m_scoreT;
	private Text m_withoutT;

	private ObscuredInt m_why = -1;
	ObscuredInt m_MaxRewardNum = 100;
	/// <summary>
	/// Stays 0 until a successful upload reply sets it from the server total, so showAdvanced and
	/// GainAward read the server value only after that reply.
	/// </summary>
	private ObscuredInt m_score = 0;

	private ObscuredBool m_startCount = false;
	private ObscuredFloat m_countTime = 0f;

	private GameObject m_endBoard;
	private GameObject m_success;
	private GameObject m_fail;


	/// <summary>
	/// m_NetIs means results may be shown: it is set by a successful reply or when no match is
	/// running. m_NetIn blocks a second upload while one is pending. m_countTimeEnd records that
	/// the two-second banner has finished.
	/// </summary>
	private ObscuredBool m_NetIs = false;
	private ObscuredBool m_NetIn = false;
	private ObscuredBool m_countTimeEnd = false;

	private GameObject m_PropertyItem;

	private GameObject m_networkFailure;

	void Awake()
	{
		_transform = transform;

		m_Teammates = new List<pvp_victoryItem> ();
		m_Enemy = new List<pvp_victoryItem> ();
 
		m_PropertyItem = transform.Find ("victoryBoard/Teammates/VictoryItem").gameObject;
		pvp_victoryItem item;

		Transform teammatesTrance = transform.Find ("victoryBoard/Teammates");
		Transform EnemyTrance = transform.Find ("victoryBoard/Enemy");

		// The enum value of CurPvpType is used as the team size. One row is cloned per slot for
		// each side, so the lists are indexed like the PvpTeamDic team lists.
		for (int i = 0; i < (int)PvpManager.CurPvpType; i++) 
		{
			item = GameObject.Instantiate (m_PropertyItem).GetComponent (typeof(pvp_victoryItem)) as pvp_victoryItem;
			item.transform.SetParent (teammatesTrance);
			item.gameObject.SetActive (true);
			m_Teammates.Add (item);

			item = Instantiate (m_PropertyItem).GetComponent (typeof(pvp_victoryItem)) as pvp_victoryItem;
			item.transform.SetParent (EnemyTrance);
			item.gameObject.SetActive (true);
			m_Enemy.Add (item);
		}

		m_awardGrid = transform.Find ("victoryBoard/AwardPanel").gameObject;
		// Three award slots are used: gold in slot 0, honor in slot 1 and the drop in slot 2, as
		// filled by GainAward and AddDebris.
		m_awardItem = new PvpVictoryItem[3];
		for (int j = 0; j < m_awardItem.Length; j++) 
		{
			m_awardItem [j] = m_awardGrid.transform.Find ("grid/pvpAward" + ( j + 1).ToString()).GetComponent (typeof(PvpVictoryItem)) as PvpVictoryItem;
		}

		m_TeammatesAllKill = transform.Find ("victoryBoard/TeammatesAll/allnumber").GetComponent (typeof(Text)) as Text;
		m_EnemyAllKill = transform.Find ("victoryBoard/EnemyAll/allnumber").GetComponent (typeof(Text)) as Text;

		m_scoreT = transform.Find ("victoryBoard/Score").GetComponent (typeof(Text)) as Text;
		m_withoutT = _transform.Find ("victoryBoard/WithoutT").GetComponent (typeof(Text)) as Text;

		m_bg = transform.Find ("victoryBoard/bg").GetComponent (typeof(Image)) as Image;

		m_determineButton = transform.Find ("victoryBoard/determineButton").GetComponent (typeof(Button)) as Button;

		m_againButton = transform.Find ("victoryBoard/againButton").GetComponent (typeof(Button)) as Button;

		m_shopAgainB = _transform.Find ("NetworkFailure/ShopAgain").GetComponent (typeof(Button)) as Button;

		m_successful = transform.Find ("victoryBoard/successful").gameObject;
		m_failure = transform.Find ("victoryBoard/failure").gameObject;

		m_victoryBoard = transform.Find ("victoryBoard").gameObject;

		m_endBoard = transform.Find ("EndBoard").gameObject;
		m_success = transform.Find ("EndBoard/Success").gameObject;
		m_fail = transform.Find ("EndBoard/Fail").gameObject;

		m_networkFailure = _transform.Find ("NetworkFailure").gameObject;

		m_pvpAdvanced = transform.Find ("pvpAdvanced").GetComponent (typeof(pvpAdvancedBoard)) as pvpAdvancedBoard;

		m_successful.SetActive (false);
		m_failure.SetActive (false);
		m_pvpAdvanced.gameObject.SetActive (false);

		if (FunctionSwitch.m_isDebug) 
		{
			m_test = transform.Find ("victoryBoard/test").GetComponent (typeof(Text)) as Text;
			m_test.gameObject.SetActive (true);
		}

		m_bg.color = Color.white;
	}

	private void ShowTestData()
	{
		m_test.text = string.Empty;
		for (int i = 0; i < (int)PvpManager.CurPvpType; i++) 
		{
			m_test.text += PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][i].m_kill + "," + PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][i].m_dead + ":"
				+ PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam][i].m_kill + "," + PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam][i].m_dead + "\n";
		}
	}


	void OnEnable()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor) 
		{
			ShowTestData ();
		}

		// Decides on each enable whether this result may still grant the daily win reward, before
		// any upload reply can call GainAward.
		IsisNewToday ();

		RegisterAllMessages ();
	}

	void RegisterAllMessages()
	{
		m_againButton.onClick.AddListener (Again);
		m_shopAgainB.onClick.AddListener (ResponseShopAgain);
	}

	void OnDisable()
	{
		UnregisterAllMessages ();
	}

	void UnregisterAllMessages()
	{
		m_againButton.onClick.RemoveAllListeners ();
		m_shopAgainB.onClick.RemoveAllListeners ();
	}

	void Update()
	{
		if (m_startCount) 
		{
			float time = Time.realtimeSinceStartup;
			// Uses realtimeSinceStartup, so the two-second banner is not affected by
			// Time.timeScale.
			if ((float)m_countTime + 2f <= time) 
			{
				m_startCount = false;
				m_countTime = 0;
				m_endBoard.SetActive (false);
				m_bg.gameObject.SetActive (true);
				m_victoryBoard.SetActive (true);

				m_countTimeEnd = true;
				// If no reply has set m_NetIs yet, this shows the network failure panel. A later
				// successful reply then renders the board through VictoryOrDefeat because
				// m_countTimeEnd is now true.
				ShowVictoryOrDefeat ();
			}
		}
	}

	public void Init(ObscuredBool _isVictory, ObscuredInt _why)
	{
		// Init may be called before the object has ever been active. In that case the references
		// are still unset, so Awake is run by hand first.
		if (m_TeammatesAllKill == null) 
		{
			Awake ();
		}

		m_isVictory = _isVictory;
		m_why = _why;

		VictoryInfoUp ();

		m_success.SetActive (_isVictory);
		m_fail.SetActive (!_isVictory);

		m_victoryBoard.SetActive (false);
		// Starts the countdown that Update checks. The result board stays hidden until it expires.
		m_startCount = true;
		m_countTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// In a match, saves a participation count, refreshes the rows, and uploads the kill score as
	/// "player:enemy" (for example "7:5"). Outside a match, no upload is made and m_NetIs is set at
	/// once, so the board appears when the timer ends.
	/// </summary>
	void VictoryInfoUp()
	{
		// Pvp Play Num
		if (PvpManager.Instance.IsMatch ()) 
		{
			m_withoutT.gameObject.SetActive (false);
			SaveManager.Instance.SavePVPParticipationNum ();
			UpdateUserInfo ();

			ObscuredInt vic = PvpGameStatistics.GetTeamKillNum (EnemyModel.E_TEAM.Player);
			ObscuredInt ene = PvpGameStatistics.GetTeamKillNum (EnemyModel.E_TEAM.Enemy);

			UploadIntegral (m_isVictory, m_why, string.Format ("{0}:{1}", vic, ene));
		} 
		else 
		{
			m_NetIs = true;
			m_withoutT.gameObject.SetActive (true);
		}
	}

	void ShowVictoryOrDefeat()
	{
		// The advanced board is only offered when results may be shown. Otherwise the retry panel
		// appears, and its button calls ResponseShopAgain.
		if (m_NetIs) 
		{
			showAdvanced ();
			VictoryOrDefeat ();
		}
		else 
		{
			m_networkFailure.SetActive (true);
		}
	}

	void VictoryOrDefeat()
	{
		if (m_isVictory) 
		{
			m_successful.SetActive (true); 
			m_failure.SetActive (false);
		} 
		else 
		{
			m_successful.SetActive (false); 
			m_failure.SetActive (true);
		}

		UpdateUserInfo ();
		// The award grid appears only for a won match. GainAward may hide it again when the daily
		// limit is reached.
		m_awardGrid.SetActive (PvpManager.Instance.IsMatch () && m_isVictory);
	}

	void UpdateUserInfo()
	{
		ObscuredInt TeammatesAllNumber = PvpGameStatistics.GetTeamKillNum (EnemyModel.E_TEAM.Player);
		ObscuredInt EnemyAllNumber = PvpGameStatistics.GetTeamKillNum (EnemyModel.E_TEAM.Enemy);

		m_TeammatesAllKill.text = TeammatesAllNumber.ToString();
		m_EnemyAllKill.text = EnemyAllNumber.ToString ();

		// MVP is the slot with the largest kills minus deaths, and it must be greater than zero.
		// Ties keep the earlier slot, and at the same index the player team wins the tie. For
		// example, player slot 0 at 3-1 gives 2, then enemy slot 1 at 4-1 gives 3, so enemy slot 1
		// becomes MVP.
		ObscuredInt winIndex = 0;
		ObscuredInt count = 0;
		ObscuredInt MVP = -1;
		ObscuredInt team = -1;
		for (int i = 0; i < (int)PvpManager.CurPvpType; i++) 
		{
			count = PvpManager.PvpTeamDic [PvpManager.PVP_Team.PlayerTeam] [i].m_kill
			- PvpManager.PvpTeamDic [PvpManager.PVP_Team.PlayerTeam] [i].m_dead;
			if (count > winIndex) 
			{
				winIndex = count;
				MVP = i;
				team = 0;
			}

			count = PvpManager.PvpTeamDic [PvpManager.PVP_Team.EnemyTeam] [i].m_kill
				- PvpManager.PvpTeamDic [PvpManager.PVP_Team.EnemyTeam] [i].m_dead;
			if (count > winIndex) 
			{
				winIndex = count;
				MVP = i;
				team = 1;
			}
		}
		for (int i = 0; i < (int)PvpManager.CurPvpType; i++) 
		{
			m_Teammates[i].ShowUpdate (PvpManager.PvpTeamDic [PvpManager.PVP_Team.PlayerTeam] [i]);
			m_Enemy [i].ShowUpdate (PvpManager.PvpTeamDic [PvpManager.PVP_Team.EnemyTeam] [i]);

			if (i == 0) 
			{
				m_Teammates[i].ShowMian();
			}
			if (i == MVP) 
			{
				if (team == 0) 
				{
					// m_playerIsMvp becomes true only when the MVP is player-team slot 0.
					// UploadIntegral sends this flag.
					m_playerIsMvp = (i == 0);
					m_Teammates [i].ShowMvp ();
				} 
				else if (team == 1) 
				{
					m_Enemy [i].ShowMvp ();
				}
			}
		}
	}

	/// <summary>
	/// Remember last time
	/// </summary>
	void IsisNewToday()
	{
		// default
		System.DateTime time = SaveManager.Instance.GetForTheLastTime(EN_MODETYPE.E_Pvp);

		// now
		System.DateTime now = System.DateTime.Now;
		// A time supplied through GlobalData replaces the local clock when isCurrentTime is set.
		if (GlobalData.isCurrentTime) 
		{
			now = GlobalData.CurrentTime;
		}

		// Both dates are formatted to day precision and parsed back, so the time of day is dropped
		// and only calendar days are compared.
		int num = System.Convert.ToDateTime(now.ToString("yyyy/MM/dd")).CompareTo (System.Convert.ToDateTime(time.ToString("yyyy/MM/dd")));
		// now > last
		if ( num >= 1) 
		{
			// On a later day, the current time is stored as the last play time and the reward is
			// allowed.
			SaveManager.Instance.SaveForTheLastTime (EN_MODETYPE.E_Pvp, now.ToString());
			m_isNewToday = true;
		}
		else if (SaveManager.Instance.GetTodayVictoryNum () <= m_MaxRewardNum) 
		{
			// On the same day the reward is allowed while the saved count is at most
			// m_MaxRewardNum. A count of 100 still passes; 101 does not.
			m_isNewToday = true;
		} 
		else 
		{
			m_isNewToday = false;
		}
	}

	void GainAward()
	{
		if (m_isNewToday) 
		{
			// The daily win count rises before rewards are read, and the division used for the
			// rewards comes from the server score set just before this call.
			SaveManager.Instance.SaveTodayVictoryNum (SaveManager.Instance.GetTodayVictoryNum () + 1);

			// pvp due
			ObscuredInt due = PVP_PublicMethod.GetPVPDivision(m_score);
			ObscuredInt _goldNum = PVP_points_online.Instance().getIntById((due).ToString(),"gold");

			GameDefine.ObjectInfo _goldInfo = new GameDefine.ObjectInfo();
			_goldInfo.objectType = GameDefine.EN_ObjectType.ObjectGold;
			_goldInfo.objectNum = _goldNum;
			AddObjectManager.Instance.AddObjectByObjectInfo(_goldInfo, (int)DataReportManager.EN_ITEMSOURCE.ITEM_PVPVICTORY);
			// The first argument of init is a fixed id passed for the gold slot, and slot 1 below
			// gets its own fixed id for honor.
			m_awardItem[0].init (9999, _goldInfo.objectNum);

			ObscuredInt _honorNum = PVP_points_online.Instance().getIntById((due).ToString(),"hornor");
			GameDefine.ObjectInfo _honorInfo = new GameDefine.ObjectInfo();
			_honorInfo.objectType = GameDefine.EN_ObjectType.ObjectHonor;
			_honorInfo.objectNum = _honorNum;
			AddObjectManager.Instance.AddObjectByObjectInfo(_honorInfo, (int)DataReportManager.EN_ITEMSOURCE.ITEM_PVPVICTORY);
			m_awardItem[1].init(5555, _honorInfo.objectNum);

			ObscuredInt _dropId = PVP_PublicMethod.GetPvpDrop(m_score);
			AddDebris (_dropId);
		}
		else 
		{
			m_awardGrid.SetActive (false);
		}
	}

	void AddDebris(ObscuredInt _dropID)
	{
		ObscuredInt _ID = 0;
		ObscuredInt _num = 0;

		// The first pass sums the drop_weight columns, stopping at the first column that returns
		// -1, with at most 10 columns.
		float _totalNum = 0f;
		int i = 0;
		float dropW = 0f;
		for (i = 1; i <= 10; i++)
		{
			dropW = drop.Instance ().getFloatById (_dropID.ToString (), "drop_weight" + i);
			if (dropW == -1f) {
				break;
			}
			_totalNum += dropW;
		}

		float randNum = UnityEngine.Random.Range (0f, 1f);
		float _curNum = 0f;
		for (i = 1; i <= 10; i++) 
		{
			dropW = drop.Instance ().getFloatById (_dropID.ToString (), "drop_weight" + i);
			if (dropW == -1f) {
				break;
			}

			// Picks the entry whose share of the total covers randNum. For example, weights 1 and
			// 3 give a total of 4 and ranges [0, 0.25) and [0.25, 1), so randNum 0.3 selects entry
			// 2.
			if (randNum >= _curNum / _totalNum && randNum < (_curNum + dropW) / _totalNum) {
				_ID = drop.Instance ().getIntById (_dropID.ToString (), "drop_ID" + i);
				_num = drop.Instance().getIntById(_dropID.ToString(), "drop_nub" + i);
				// A drop count of -1 or less is stored as 0.
				if(_num <= -1)
				{
					_num = 0;
				}
				break;
			}
			_curNum += dropW;
		}

		// If no entry matched, _ID and _num stay 0 and are still passed on and shown in slot 2.
		WeapoCompositionData.Instance.AddDebris (_ID, _num, 62);
		m_awardItem [2].init (_ID, _num);
	}

	void Again()
	{
		// In a match, only the AI data is cleared and new match data is requested. Otherwise all
		// PvP data and statistics are reset, PvP mode is set, and the PvP loading scene is
		// reloaded.
		if (PvpManager.Instance.IsMatch ()) 
		{
			PvpManager.Instance.ClearMatchAIData ();
			PvpManager.Instance.GetMatchData ();
		} 
		else 
		{
			PvpManager.Instance.ClearData ();
			PvpGameStatistics.ClearData ();
			PvpManager.Instance.AddInitialData();
			AudioMusicManager.PlayEffectByID("UI_button");
			GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pvp);
			GlobalLevelData.Instance.SetScrollLevelCount(0);
			PvpManager.Instance.CurPvpKind = PvpManager.PVP_KIND.PVP;
			Application.LoadLevel("loading_PVP");
		}
	}

	void showAdvanced()
	{
		ObscuredInt score = m_score;
		ObscuredInt preDivision = PVP_PublicMethod.GetPVPDivision(score);
		// Nothing is shown for division 1 or below, or when the saved marker for this division
		// already equals 11. Saving 11 first means each division's board is offered only once.
		if (preDivision <= 1) 
		{
			return;
		}

		if (SaveManager.Instance.GetDanReward ((int)preDivision) == 11) 
		{
			return;
		}

		SaveManager.Instance.SaveDanReward ((int)preDivision, 11);
		m_pvpAdvanced.InitScore (score, pvpAdvancedBoard.BoardType.Advanced);
	}

	void ResponseShopAgain()
	{
		// Retries only while no reply has succeeded. VictoryInfoUp uploads again only if
		// PvpManager still reports a match.
		if (!m_NetIs) 
		{
			VictoryInfoUp ();
		}
	}

	/// <summary>
	/// 上传结果
	/// </summary>
	void UploadIntegral(bool _state, int _why, string _score)
	{
		// Blocks overlapping uploads. The flag is cleared at the end of OnUploadIntegral, whether
		// the reply succeeds or fails.
		if (m_NetIn) 
		{
			return;
		}
		m_NetIn = true;
		uint cmd = 100088u;
		pvp.CSEndFightReq message = new pvp.CSEndFightReq ();
		message.is_victory = _state;
		message.reason = _why;
		message.score = _score;
		message.is_MVP = m_playerIsMvp;
		message.enemy_ai_id.Clear ();
		message.friend_ai_id.Clear ();
		message.scene_name = Application.loadedLevelName;

		// Player-team ids start at index 1, so slot 0 (the slot the MVP check treats as the
		// player) is left out. All enemy slots are sent.
		for (int i = 1; i < PvpManager.PvpTeamDic [PvpManager.PVP_Team.PlayerTeam].Count; i++) 
		{
			message.friend_ai_id.Add (PvpManager.PvpTeamDic [PvpManager.PVP_Team.PlayerTeam] [i].m_aiID);
		}
		for (int i = 0; i < PvpManager.PvpTeamDic [PvpManager.PVP_Team.EnemyTeam].Count; i++) 
		{
			message.enemy_ai_id.Add (PvpManager.PvpTeamDic [PvpManager.PVP_Team.EnemyTeam] [i].m_aiID);
		}

		HttpUtility.Instance.HttpRequest((int)HttpUtility.ReqType.REQ_PVP, false, true,
			cmd, message, OnUploadIntegral);
	}

	/// <summary>
	/// 上传服务器后反馈处理
	/// </summary>
	void OnUploadIntegral(uint cmd, byte[] content)
	{
		pvp.CSEndFightRes res = Network.PackCodec.Deserialize<pvp.CSEndFightRes> (content);
		if (res != null && res.RetCode == 0) 
		{
			m_networkFailure.SetActive (false);
			m_score = res.total_score;
			PvpManager.PlayerWins = m_score;

			if (m_isVictory) 
			{
				GainAward ();
			}

			// Every member of a team gets the same delta. For example, with victory_score 20 and
			// defeat_score 15, a loss gives each player -15 and each enemy +20.
			int dVictory = res.victory_score;
			int dDefeat = res.defeat_score;
			int dPlayer = 0, dEnemy = 0;
			if (m_isVictory) 
			{
				dPlayer = dVictory;
				dEnemy = -dDefeat;
			} 
			else 
			{
				dPlayer = -dDefeat;
				dEnemy = dVictory;
			}
			for (int j = 0; j < (int)PvpManager.CurPvpType; j++) 
			{
				PvpManager.PvpTeamDic [PvpManager.PVP_Team.PlayerTeam] [j].m_score = dPlayer;
				PvpManager.PvpTeamDic [PvpManager.PVP_Team.EnemyTeam] [j].m_score = dEnemy;
			}
			m_NetIs = true;
			// If the banner has already ended, the board is rendered again now that the reply has
			// arrived. showAdvanced is not called on this path.
			if (m_countTimeEnd) 
			{
				VictoryOrDefeat ();
			}
		} 
		else 
		{
			// On a failed or unreadable reply, rewards are hidden and m_NetIs is cleared, so the
			// retry button can upload again.
			if (m_awardGrid != null || m_awardGrid) 
			{
				m_awardGrid.SetActive (false);
			}
			m_NetIs = false;
		}

		m_NetIn = false;
	}
}

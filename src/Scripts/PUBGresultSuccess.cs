/*
 * Fills in the end-of-match result panel for a PUBG-mode battle. It caches the child elements,
 * slides the panel into place, shows the win or loss label with the match score, and grants gold,
 * honor and, on a win, a randomly chosen debris drop into three award slots. Rewards come from
 * tables keyed by the division of the saved PUBG score. The panel is refreshed on enable and in
 * each of the first ten Update calls, while a flag keeps the rewards from being granted more than
 * once per instance. The exit button resets match state and loads the loading scene with the menu
 * as the next scene.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PUBGresultSuccess : MonoBehaviour
{
	private Transform _transform;

	private Button m_exitButtonFirstB;

	private Transform m_awardGrid;

	private Image m_onceImageI;

	private RectTransform m_resultSuccessIg;

	private Vector3 m_posResultSuccess;

	private Text m_getSorceT;

	private GameObject m_amin;

	private GameObject m_dajidali;

	private GameObject m_haoyun;

	/// <summary>
	/// Counts Update calls; mReset reruns only while this is below 10, so the first ten frames
	/// refresh the panel.
	/// </summary>
	private int m_countUpdate;

	/// <summary>
	/// Set by the first GainAward call, so later refreshes update the labels without granting
	/// rewards again.
	/// </summary>
	private bool m_awardGained;

	private PvpVictoryItem[] m_awardItem;

	private void Awake()
	{
		// init must come first, because it looks up the exit button that RegisterAllMessages
		// subscribes to.
		this.init();
		this.RegisterAllMessages();
		this.executeInit();
	}

	private void Update()
	{
		if (this.m_countUpdate < 10)
		{
			this.m_countUpdate++;
			this.mReset();
		}
	}

	private void OnEnable()
	{
		this.mReset();
	}

	private void OnDisable()
	{
	}

	private void OnDestroy()
	{
		this.UnregisterAllMessages();
	}

	private void init()
	{
		this._transform = base.transform;
		this.m_exitButtonFirstB = (this._transform.Find("ExitButtonFirst").GetComponent(typeof(Button)) as Button);
		this.m_awardGrid = base.transform.Find("AwardPanel");
		this.m_awardItem = new PvpVictoryItem[3];
		// Slots are found at grid/pvpAward1 to pvpAward3. GainAward fills slot 0 with gold, slot 1
		// with honor and slot 2 with the drop.
		for (int i = 0; i < this.m_awardItem.Length; i++)
		{
			this.m_awardItem[i] = (this.m_awardGrid.transform.Find(string.Format("grid/pvpAward{0}", i + 1)).GetComponent(typeof(PvpVictoryItem)) as PvpVictoryItem);
		}
		this.m_getSorceT = (this._transform.Find("GetSorce").GetComponent(typeof(Text)) as Text);
		this.m_amin = this._transform.Find("Amin").gameObject;
		this.m_dajidali = this._transform.Find("Amin/SucessText").gameObject;
		this.m_haoyun = this._transform.Find("Amin/FailText").gameObject;
		this.m_resultSuccessIg = (base.transform.GetComponent(typeof(RectTransform)) as RectTransform);
		// Stored before the slide starts, so playSuccessImg targets 578 units left of the laid-out
		// position: an x of 600 ends at 22.
		this.m_posResultSuccess = this.m_resultSuccessIg.anchoredPosition3D;
		this.playSuccessImg();
	}

	private void RegisterAllMessages()
	{
		this.m_exitButtonFirstB.onClick.AddListener(new UnityEngine.Events.UnityAction(this.ResponseExitButtonFirst));
	}

	private void UnregisterAllMessages()
	{
		this.m_exitButtonFirstB.onClick.RemoveAllListeners();
	}

	private void executeInit()
	{
	}

	private void mReset()
	{
		if (PUBGDataMag.SuccessPUBG)
		{
			this.m_dajidali.SetActive(true);
			this.m_haoyun.SetActive(false);
			this.m_awardGrid.gameObject.SetActive(true);
			this.GainAward();
			this.m_getSorceT.text = "获得积分:" + PUBGDataMag.Instance.MyPUBGEndFightStruct._vectoryScore;
		}
		else
		{
			this.m_awardGrid.gameObject.SetActive(false);
			this.m_dajidali.SetActive(false);
			this.m_haoyun.SetActive(true);
			this.m_awardGrid.gameObject.SetActive(true);
			this.GainAward();
			// A zero defeat score is shown as is; any other value gets a leading minus, so 15
			// reads as -15.
			if (PUBGDataMag.Instance.MyPUBGEndFightStruct._defeatScore.Equals(0))
			{
				this.m_getSorceT.text = "获得积分:" + PUBGDataMag.Instance.MyPUBGEndFightStruct._defeatScore;
			}
			else
			{
				this.m_getSorceT.text = "获得积分:-" + PUBGDataMag.Instance.MyPUBGEndFightStruct._defeatScore;
			}
		}
	}

	private void ResponseExitButtonFirst()
	{
		// Resets pause state, statistics and PUBG counters, and sets MenuScene as the scene the
		// loading scene moves on to.
		PauseGameManager.Instance().ResumeGame();
		GameStatistics.ResetData();
		GlobalLevelData.Instance.m_nextScene = "MenuScene";
		GlobalData.m_isExitFormBattle = true;
		Application.LoadLevel("loading");
		PauseGameManager.Instance().ResumeGame();
		AudioMusicManager.ClearPool();
		PlayerDataManager.GetInstance().BattleOver();
		PUBGDataMag.Instance.TotalDieNum = 0;
		PUBGDataMag.Instance.TotalEnemyDieNum = 0;
		PUBGDataMag.Instance.PUBGSceneIndex = 0;
	}

	private void GainAward()
	{
		if (this.m_awardGained)
		{
			return;
		}
		this.m_awardGained = true;
		// The division is derived from the saved score and used as the row id in the reward table;
		// a win and a loss read different columns.
		int score = SaveManager.Instance.GetPUBGScore();
		ObscuredInt division = PUBGManager.GetPUBGDivision(score);
		ObscuredInt goldNum;
		if (PUBGDataMag.SuccessPUBG)
		{
			goldNum = chiji_points.Instance().getIntById(division.ToString(), "gold");
		}
		else
		{
			goldNum = chiji_points.Instance().getIntById(division.ToString(), "gold_failed");
		}
		GameDefine.ObjectInfo info;
		info = default(GameDefine.ObjectInfo);
		info.objectType = GameDefine.EN_ObjectType.ObjectGold;
		info.objectNum = goldNum;
		AddObjectManager.Instance.AddObjectByObjectInfo(info, 90);
		this.m_awardItem[0].init(9999, info.objectNum);
		ObscuredInt honorNum;
		if (PUBGDataMag.SuccessPUBG)
		{
			honorNum = chiji_points.Instance().getIntById(division.ToString(), "hornor");
		}
		else
		{
			honorNum = chiji_points.Instance().getIntById(division.ToString(), "hornor_failed");
		}
		GameDefine.ObjectInfo info2;
		info2 = default(GameDefine.ObjectInfo);
		info2.objectType = GameDefine.EN_ObjectType.ObjectHonor;
		info2.objectNum = honorNum;
		AddObjectManager.Instance.AddObjectByObjectInfo(info2, 90);
		this.m_awardItem[1].init(5555, info2.objectNum);
		if (PUBGDataMag.SuccessPUBG)
		{
			// Only a win rolls a debris drop, so slot 2 is filled only then.
			ObscuredInt pvpDrop = PVP_PublicMethod.GetPvpDrop((ObscuredInt)score);
			this.AddDebris(pvpDrop);
		}
	}

	private void AddDebris(ObscuredInt _dropID)
	{
		// Weights are read from columns drop_weight1 to drop_weight10, and a value of -1 ends the
		// list. A roll in [0,1] is matched against cumulative bands: weights 2, 1, 1 give a total
		// of 4 and bands [0,0.5), [0.5,0.75) and [0.75,1), so a roll of 0.6 picks entry 2. If no
		// band matches, id and count stay 0 and are still added and shown.
		ObscuredInt debrisId = 0;
		ObscuredInt debrisNum = 0;
		float totalWeight = 0f;
		for (int i = 1; i <= 10; i++)
		{
			float weight = drop.Instance().getFloatById(_dropID.ToString(), "drop_weight" + i);
			if (weight == -1f)
			{
				break;
			}
			totalWeight += weight;
		}
		float roll = UnityEngine.Random.Range(0f, 1f);
		float weightSum = 0f;
		for (int j = 1; j <= 10; j++)
		{
			float weight = drop.Instance().getFloatById(_dropID.ToString(), "drop_weight" + j);
			if (weight == -1f)
			{
				break;
			}
			if (roll >= weightSum / totalWeight && roll < (weightSum + weight) / totalWeight)
			{
				debrisId = drop.Instance().getIntById(_dropID.ToString(), "drop_ID" + j);
				debrisNum = drop.Instance().getIntById(_dropID.ToString(), "drop_nub" + j);
				// A negative count from the table is stored as zero.
				if (debrisNum <= -1)
				{
					debrisNum = 0;
				}
				break;
			}
			weightSum += weight;
		}
		WeapoCompositionData.Instance.AddDebris(debrisId, debrisNum, 90);
		this.m_awardItem[2].init(debrisId, debrisNum);
	}

	public void playSuccessImg()
	{
		// Tweens the anchored position to 578 units left of the stored position over 0.25 seconds,
		// keeping y and z.
		ShortcutExtensions46.DOAnchorPos3D(this.m_resultSuccessIg, new Vector3(this.m_posResultSuccess.x - 578f, this.m_posResultSuccess.y, this.m_posResultSuccess.z), 0.25f, false);
	}
}

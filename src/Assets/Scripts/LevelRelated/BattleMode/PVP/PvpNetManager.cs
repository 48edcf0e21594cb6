/*
 * Sends PVP battle results and debris, honor and reward queries to the server, and turns the
 * replies into UI and local state. PvpAccount stores the battle result and posts the settlement.
 * OnEnterLevel then uses that stored result to choose between the plunder board, the base-rob
 * board or the card board directly. The debris and honor calls first check SaveManager flags. When
 * debris is localized, they act on WeaponCompositionManager directly and answer the callback at
 * once; otherwise the callback is kept in a field and called from the response handler.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using pvp;

using CodeStage.AntiCheat.ObscuredTypes;

public class PvpNetManager
{
    private static readonly object lockHelper = new object();
    private static PvpNetManager m_instance;

    /// <summary>
    /// Holds the battle result from the last PvpAccount call; OnEnterLevel treats 1 as a win and 0
    /// as a loss.
    /// </summary>
    private int m_success;

    public int PvpResult
    {
        get { return m_success; }
    }

    public static PvpNetManager Instance
    {
        get
        {
            // The instance is created lazily on first access; the second null check inside the
            // lock stops two threads from both creating one.
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new PvpNetManager();
                    }
                }
            }
            return m_instance;

        }
    }

    public void GotoBattle()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // The mode is set and the scroll level count reset to 0 before the loading scene is
        // loaded.
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_PvpAsyn);
        GlobalLevelData.Instance.SetScrollLevelCount(0);
        PvpManager.Instance.CurPvpKind = PvpManager.PVP_KIND.Base;
        Application.LoadLevel("loading_PVP");
    }

    internal void PvpAccount(int result)
    {
        // Stored before the request because the response handler only gets the raw reply and reads
        // the result from this field.
        m_success = result;

        uint cmd = (uint)CMD.LEVELSETTLEMENT;
        LevelSettlementReq req = new LevelSettlementReq();
        req.battle_id = (int)BaseData.Instance.BattleID;
        req.attack = new UserInfo();
        req.attack.uid = BaseData.Instance.AttackerInfo.m_UID;
        req.defend = new UserInfo();
        req.defend.uid = BaseData.Instance.DefenderInfo.m_UID;
        req.battle_result = result;
        // Medic kits used in the battle are the total held at the start minus the count left now;
        // e.g. 5 at start and 3 left gives 2.
        req.medic_kit = BaseData.Instance.PvpAttackInfo.total_medic_kit - (ItemManager.instance.getItemNumById(AddPvpHpButton.PVPHPID));
        req.easter = GameStatistics.PlayerRebornCount; // 本次进入使用复活 的总次数
        PlayerData data = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        req.clientinfo = new ClientInfo();
        req.clientinfo.time = GameStatistics.GetCostTime();
        // Remaining health as a whole percent: the current HP is truncated to int and multiplied
        // by 100 before the integer division, e.g. 350 of 500 gives 35000 / 500 = 70.
        req.clientinfo.health_remain = 100 * (int)data.Hero_CurHP / data.HeroData1.GetHeroMaxHP();
        HttpUtility.Instance.HttpRequest(3, false, false, cmd, req, OnEnterLevel);
    }

    private void OnEnterLevel(uint _cmd, byte[] _content)
    {
        // A null reply is treated as a timeout at the end, which offers to resend the result.
        LevelSettlementRes rsp = Network.PackCodec.Deserialize<LevelSettlementRes>(_content);
        if (rsp != null)
        {
            // Only a successful settlement of a won battle builds reward data; any nonzero status
            // shows nothing.
            if (rsp.status == 0 && m_success == 1)//ok
            {
                BaseBoardData data = new BaseBoardData();
                // Each gain is the server's new total minus the value stored before the battle.
                data.Honor = rsp.player.honor - BaseData.Instance.PvpAttackInfo.honor;
                // Copied before any base-rob honor is subtracted below, so the currency award uses
                // the full gain while the card board may show less; e.g. a gain of 120 with 20
                // robbed base honor shows 100 but adds 120.
                ObscuredInt honor = (ObscuredInt)data.Honor;
                data.Score = rsp.player.score - BaseData.Instance.PvpAttackInfo.score;
                data.Exp = rsp.player.base_exp - BaseData.Instance.PvpAttackInfo.base_exp;
                data.Rating = rsp.level_grade;
                BaseManager.Instance.PlunderNumber = rsp.player.rob_max;
                BaseManager.Instance.BaseRobNumber = rsp.player.rob_base_max;
                CardBoardData cardBoardData = new CardBoardData();
                cardBoardData.PvpData = data;
                cardBoardData.CardData = rsp.flops;
                cardBoardData.Cost = rsp.cost;
                cardBoardData.Rating = rsp.level_grade;
                // A plunder with a nonzero item id takes priority over a base rob. Either board
                // delays the card board until it is closed and runs its callback.
                if (rsp.robinfo != null && rsp.robinfo.id != 0)
                {
                    
                    GlobalData.m_haveNewFrag = true;
                    CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("have_new_frag", true);
                    GameObject plunderSuccessObj = Resources.Load("common/PlunderSuccessBoard") as GameObject;

                    plunderSuccessObj = UnityEngine.Object.Instantiate(plunderSuccessObj) as GameObject;

                    plunderSuccessObj.transform.localScale = Vector3.one;

                    PlunderSuccessBoard plunderSuccessBoard = plunderSuccessObj.GetComponent<PlunderSuccessBoard>();
                    plunderSuccessBoard.SetUIData(rsp.robinfo, () => UpdateCardBoard(cardBoardData));

                }else if(rsp.robbaseinfo !=null)
                {
                    // A base rob with no gold, diamond or honor goes straight to the card board.
                    if (rsp.robbaseinfo.gold != 0 || rsp.robbaseinfo.diamond != 0 || rsp.robbaseinfo.honor != 0)
                    {
                        cardBoardData.PvpData.Honor -= rsp.robbaseinfo.honor;

                        GameObject baseRobSuccessBoard = Resources.Load("common/BaseRobSuccessBoard") as GameObject;

                        baseRobSuccessBoard = UnityEngine.Object.Instantiate(baseRobSuccessBoard) as GameObject;

                        baseRobSuccessBoard.transform.localScale = Vector3.one;

                        BaseRobSuccessBoard success = baseRobSuccessBoard.GetComponent<BaseRobSuccessBoard>();
                        success.SetData(rsp.robbaseinfo, () => UpdateCardBoard(cardBoardData));


                    }
                    else
                    {
                        UpdateCardBoard(cardBoardData);
                    }
                }
                else {
                    UpdateCardBoard(cardBoardData);
                }


                // Runs for every win, even while a plunder or base-rob board is still open.
                CurrencyManager.Instance.AddHonor(honor, BillSource.SOURCE_COMMON);
            }
            else if (rsp.status == 0 && m_success == 0)
            {
                // On a loss, only a push point carrying the stored PVP entry count is recorded.
                PushManager.Instance.PushPoint("pvpagainst_failPush",SaveManager.Instance.LoadEnterPVPCount().ToString());
            }

        }
        else//time out
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_ResubmitPvpResult);
        }

    }

    private void UpdateCardBoard(CardBoardData _data)
    {
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CardBoard, true);
        vp_GlobalEvent<CardBoardData>.Send(EventName.UPDATE_CARDBOARD, _data);
    }

    /// <summary>
    /// Walks every row of the points table and returns the ids whose Division_reward is above 0.
    /// For each row whose total_points the score reaches and whose reward state is 0, it also sets
    /// that state to 1. Thresholds are read by row index, while the reward value is looked up by
    /// id.
    /// </summary>
    public List<int> IsHaveScoreReward(int score)
    {
        List<int> list = new List<int>();
        int num = PVP_points.Instance().num();
        for (int i = 0; i < num; i++)
        {
            int total_score = PVP_points.Instance().getInt(i, "total_points");
            int id = PVP_points.Instance().getInt(i, "ID");
            int reward = PVP_points.Instance().getIntById(id.ToString(), "Division_reward");
            if (reward > 0)
            {
                list.Add(id);
            }

            if (score >= total_score && SaveManager.Instance.IsGotScoreReward(id) == 0)
            {

                SaveManager.Instance.GetScoreReward(id, 1);

            }
        }
        return list;
    }

    public void GetScoreReward(int id)
    {
        // Sets the reward state for this id to 2; IsHaveScoreReward only moves states from 0 to 1.
        SaveManager.Instance.GetScoreReward(id, 2);
    }

    public GameDefine.ObjectInfo[] GetReward(string costID)
    {
        GameDefine.ObjectInfo[] objectInfo = RewardManager.GetReward(costID);
        return objectInfo;
    }

    public GameDefine.ObjectInfo[] GetReward(List<GoodsInfo> list)
    {
        // Builds one entry per goods item, copying id, type and count in list order; an empty list
        // gives an empty array.
        GameDefine.ObjectInfo[] objectInfo = new GameDefine.ObjectInfo[list.Count];
        for (int i = 0; i < objectInfo.Length; i++)
        {
            objectInfo[i].objectId = list[i].id;
            objectInfo[i].objectType = (GameDefine.EN_ObjectType)list[i].type;
            objectInfo[i].objectNum = list[i].num;
        }
        return objectInfo;
    }

    public void GetDayRankReward(ObscuredInt reward_timestamp)
    {
		SaveManager.Instance.GetDayRankReward(reward_timestamp);
    }

	public void GetWeekRankReward (ObscuredInt reward_timestamp)
	{
		SaveManager.Instance.GetWeekRankReward (reward_timestamp);
	}

	public bool IsGetDayRankReward(ObscuredInt reward_timestamp)
    {

        // Returns true only when the stored day-reward timestamp equals the given one; any other
        // timestamp reads as not yet taken.
        if (SaveManager.Instance.IsGotDayRankReward() == reward_timestamp)
        {
            return true;
        }
        return false;
    }

	public bool IsGetWeekRankReward (ObscuredInt reward_timestamp)
	{

		if (SaveManager.Instance.IsGotWeekRankReward () == reward_timestamp) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// The callback is kept between NetGetGunGebris and its response; a second request before the
	/// reply replaces it.
	/// </summary>
	private GlobalData.NetCallback m_GunGebrisCallback;
	private bool InRequest = false;
	private bool isInit = false;

	public void NetGetGunGebris(GlobalData.NetCallback _GunGebrisCallback){
		// When debris data is localized, the local data is built and the callback runs before this
		// method returns.
		if (SaveManager.Instance.GetDebrisLocalize ()) {
			WeaponCompositionManager.Instance.InitData();
			isInit = true;
			_GunGebrisCallback (GlobalData.NetStatus.Successful);
		} else {
			InRequest = true;
			m_GunGebrisCallback = _GunGebrisCallback;

			uint cmd = (uint)CMD.GET_GUN_DEBRIS;
			GetGunDebrisReq req = new GetGunDebrisReq ();
			req.uid = SaveManager.Instance.GetUID ();
			HttpUtility.Instance.HttpRequest (3, false, false, cmd, req, OnNetGetGunGebris);
		}
	}

	private void OnNetGetGunGebris(uint cmd , byte[] content){
		GetGunDebrisRes rsp = Network.PackCodec.Deserialize<GetGunDebrisRes>(content);

        if (rsp != null && rsp.status == 0)
        {
            InRequest = false;
			WeaponCompositionManager.Instance.InitData(rsp);
			m_GunGebrisCallback(GlobalData.NetStatus.Successful);
		}else
        {
			// Failures pass the server status cast to NetStatus, or Unknow when the reply could
			// not be deserialized.
			m_GunGebrisCallback((rsp!=null ? (GlobalData.NetStatus)rsp.status : GlobalData.NetStatus.Unknow));
        }
	}

	private GlobalData.NetCallback m_SellCallback;
	private bool InSell = false;
	public void UseDebris(GlobalData.NetCallback _Callback, int debris_id, int use_type,int mNumber){
		// Locally, use_type 1 synthesizes a weapon from the debris and 2 sells mNumber pieces; any
		// other value changes nothing but still reports success.
		if (SaveManager.Instance.GetDebrisLocalize ()) {
			if(use_type == 1){
				WeaponCompositionManager.Instance.SyntheticWeapons(debris_id);
			}else if(use_type == 2){
				WeaponCompositionManager.Instance.SellDebris(debris_id, mNumber);
			}
			_Callback (GlobalData.NetStatus.Successful);
		} else {
			// Only the latest callback is kept, so every pending response answers the last one
			// passed in.
			m_SellCallback = _Callback;

			uint cmd = (uint)CMD.USE_DEBRIS;
			UseDebrisReq req = new UseDebrisReq ();
			req.uid = SaveManager.Instance.GetUID ();
			req.debris_id = debris_id;
			req.use_type = use_type;
			req.num = mNumber;
			HttpUtility.Instance.HttpRequest (3, false, true, cmd, req, OnUseDebris);
		}
	}

	private void OnUseDebris(uint cmd , byte[] content){
		UseDebrisRes rsp = Network.PackCodec.Deserialize<UseDebrisRes>(content);

		if (rsp != null && rsp.status == 0){
			InSell = false;
			m_SellCallback(GlobalData.NetStatus.Successful);
		}else
		{
			m_SellCallback((rsp!=null ? (GlobalData.NetStatus)rsp.status : GlobalData.NetStatus.Unknow));
		}
	}

	public void GetHonor(){
		// Skipped entirely when honor is kept locally; otherwise the current weapon and defense
		// power are sent, and OnGetHonor stores the honor from the reply.
		if (SaveManager.Instance.GetHonorLocalize ()) {
			return;
		}
		uint cmd = (uint)CMD.PLAYER_STATE;
		GetPlayerStateReq req = new GetPlayerStateReq ();
		req.uid = SaveManager.Instance.GetUID ();
		req.attack= PVP_PublicMethod.GetWeaponPower();
		req.defend = PVP_PublicMethod.GetDefensePower ();
		HttpUtility.Instance.HttpRequest(3,false,false,cmd,req,OnGetHonor);
	}

	private void OnGetHonor(uint cmd,byte[] content){
		GetPlayerStateRes rsp = Network.PackCodec.Deserialize<GetPlayerStateRes>(content);
		if(rsp!=null){
			// Replaces the local honor with the server value; a null reply leaves it unchanged.
			CurrencyManager.Instance.Localize(rsp.player.honor);
		}
	}
}

/*
 * Debug helper that forces a match outcome. It hooks a handler onto the "GlobalMessageType" global
 * event in Awake and removes it in OnDestroy, but the handler ignores every message. Its public
 * methods end the current game at once: VictorNow and PvpFail top up kill and death counts so the
 * PVP score reaches its target, and FailNow records one player death and fires the same events a
 * real death would.
 */
using UnityEngine;
using LogSystem;

public class DebugManager : MonoBehaviour {
    
	void Awake()
    {
        RegisterAllMessage();
    }

    void RegisterAllMessage()
    {
        // The event name and handler method here must match those passed to Unregister in
        // OnDestroy.
        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Register("GlobalMessageType", new vp_GlobalCallback<GameDefine.MessageType, System.Object>(EventMessageHandle));
    }
	
	// Use this for unInit
	void OnDestroy () {
        UnRegisterAllMessage();
	}
	
	void UnRegisterAllMessage()
    {
        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Unregister("GlobalMessageType", new vp_GlobalCallback<GameDefine.MessageType, System.Object>(EventMessageHandle));
	}
	
	// Use this for initialization
	void Start () {
		// Init returns true unconditionally, so the error is never logged as the code stands.
		if(!Init())
		{
            LogSystem.Logger.LogError("Init failed !");
		}
	}

    /// <summary>
    /// initialize the script. 
    /// </summary>
    /// <returns>fail return false; Otherwise return true</returns>
    bool Init()
	{
        return true;
	}

    void EventMessageHandle(GameDefine.MessageType _msgType, System.Object _arg)
    {
        // The switch has no cases, so every global message reaches the handler and is dropped.
        switch (_msgType)
        {

        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void VictorNow()
    {
        // The PVE and PVP checks are separate ifs rather than else-if, so each mode applies its
        // own adjustment and the victory event is sent in every mode.
        if (GlobalLevelData.Instance.IsPve())
        {
            PveManager.PveWaveIndex = 6;
        }
        if (GlobalLevelData.Instance.IsPvp())
        {
            // Remaining kills are the "PVP_kill" target for the current PVP type minus the player
            // team's kills. For example, with a target of 20 and 12 kills, 8 is added to the first
            // player entry's kills, the first enemy entry's deaths and the debug team tally.
            int _residueKillNum = PVP_mode.Instance().getIntById(((int)PvpManager.CurPvpType).ToString(),"PVP_kill")-PvpGameStatistics.GetTeamKillNum(EnemyModel.E_TEAM.Player);
            PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][0].m_kill += _residueKillNum;
            PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam][0].m_dead += _residueKillNum;
            PvpGameStatistics.addTeamKillNumDebug(_residueKillNum);
        }
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Victory, 11);
    }

    public void FailNow()
    {
        // In PVE and PVP only the first entry of the player team takes the extra death.
        if (GlobalLevelData.Instance.IsPve())
        {
            PveManager.Instance.PlayerTeam[0].m_dead +=1;
            if (FunctionSwitch.m_isDebug)
            {
                vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVE_DEBUG, PveManager.Instance.PlayerTeam[0]);
            }
            PveManager.Instance.CountTotalDieNum(1);
            vp_GlobalEvent<float, bool, string>.Send(EventName.COUNTDOWNSTR, 10, true, "复活时间");
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Dead, 11);
        }
        else if (GlobalLevelData.Instance.IsPvp())
        {
            PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][0].m_dead += 1;
            if (FunctionSwitch.m_isDebug)
            {
                vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVP_DEBUG, PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][0]);
            }
            PvpGameStatistics.addTeamKillNum(EnemyModel.E_TEAM.Player);
            // PVP starts a countdown of 3 with the revive-time label, against 10 in PVE.
            vp_GlobalEvent<float, bool, string>.Send(EventName.COUNTDOWNSTR, 3, true, "复活时间");
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Dead, 11);
        }
        else if (GlobalLevelData.Instance.IsBossCLG())
        {
            // Boss challenge mode only zeroes the defence value and sends no death event from
            // here.
            BossCLGGameMgr.Instance.Current_DefenceValue = 0;
        }
        else
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Dead, 11);
        }
    }
    public void PvpFail() 
    {
        if (GlobalLevelData.Instance.IsPvp())
        {
            // Mirrors VictorNow for a loss: the enemy team's shortfall against the "PVP_kill"
            // target becomes player deaths and enemy kills.
            int _residueKillNum = PVP_mode.Instance().getIntById(((int)PvpManager.CurPvpType).ToString(), "PVP_kill") - PvpGameStatistics.GetTeamKillNum(EnemyModel.E_TEAM.Enemy);
            PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][0].m_dead += _residueKillNum;
            PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam][0].m_kill += _residueKillNum;
            PvpGameStatistics.addTeamKillNumDebug1(_residueKillNum);
        }
    }
    
}

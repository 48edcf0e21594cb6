/*
 * Drives the player's health bar, filling an Image and a text label from the HP values sent on
 * UPDATEPROGRESS and starting the current game mode's death handling when HP reaches zero. Start
 * reads the maximum HP from player data and draws a full bar, and SET_MAX_HP replaces the maximum
 * and refills the bar. Each update also reports the HP percent to the guide system and moves a
 * glow to the bar's edge once the fill drops below 80 percent. SETPLAYERHP copies the current
 * percent into GameStatistics, and RESURGENCE hides the battle mask.
 */
using UnityEngine;
using UnityEngine.UI;
using static GameDefine;

public class HPProgressUpdate : MonoBehaviour {
    private PlayerData m_playerData;
    private Text resultText;
    private Text m_progressText;
    private PlayerHurtEffect m_playHurt;
    private FireButtonPress m_fireButtonScript;
    private float m_maxHP;
    private float m_curHp;
    private Image m_hpImage;  
    private Transform m_ProgressEffect;
    private Color m_TargetColor;
    private int m_FlashDir;
    private float m_FlashSpeed;
    /// <summary>
    /// Reused local position for the edge glow; its z keeps the glow's own value read in Start.
    /// </summary>
    private Vector3 m_effecfPosition = Vector3.zero;

    void Awake()
    {
        vp_GlobalEvent<float>.Register(EventName.UPDATEPROGRESS, HpProgress);
        vp_GlobalEvent.Register(EventName.RESURGENCE, EventResurgence);
        vp_GlobalEvent.Register(EventName.SETPLAYERHP, SendHpPercent);
        vp_GlobalEvent<float>.Register(EventName.SET_MAX_HP, SetMaxHP);
    }
    void OnDestroy()
    {
        vp_GlobalEvent<float>.Unregister(EventName.UPDATEPROGRESS, HpProgress);
        vp_GlobalEvent.Unregister(EventName.RESURGENCE, EventResurgence);
        vp_GlobalEvent.Unregister(EventName.SETPLAYERHP, SendHpPercent);
        vp_GlobalEvent<float>.Unregister(EventName.SET_MAX_HP, SetMaxHP);
    }

	void Start () {
        // Requires objects named fireButton and hpProgressText in the scene; a missing one throws
        // here or at the text lookup below.
        m_fireButtonScript = GameObject.Find("fireButton").GetComponent<FireButtonPress>();

        GameObject effect = GameObject.Find("ef_xuetiao_guang");
        // The glow is optional, and every later use checks m_ProgressEffect for null.
        if(effect)
        {
            m_ProgressEffect = effect.transform;
            m_effecfPosition = m_ProgressEffect.localPosition;
            m_ProgressEffect.gameObject.SetActive(false);
        }

        m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        m_hpImage = GetComponent<Image>();
        m_progressText = GameObject.Find("hpProgressText").GetComponent<Text>();
	    // Truncated to a whole number; without player data m_maxHP stays 0, and the call below
	    // then takes the death branch of HpProgress.
	    if (m_playerData != null)
	    	m_maxHP = (int)(m_playerData.HeroData1.hero_total_HP);

        HpProgress(m_maxHP);
	}
    /// <summary>
    /// 获得hp的比例
    /// </summary>
    public float GetHpPercent()
    {
        // E.g. 40 of 200 HP gives 20; with a maximum of 0 the float division gives no finite
        // value.
        return ((m_curHp / m_maxHP)*100);
    }

	private void HpProgress(float curHp)
    {
        // In the god state updates are ignored completely, so m_curHp and the bar keep their last
        // values.
        if(PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_God)
        {
            return;
        }
        m_curHp = curHp;
        if (curHp > 0)
        {
            // E.g. 150 of 200 HP fills three quarters of the bar and shows 150/200.
            m_hpImage.fillAmount = curHp / m_maxHP;
			m_progressText.text = curHp.ToString()+"/"+m_maxHP.ToString();
        }
        else     //玩家死亡，停止攻击，通关失败
        {                                            
            // Any HP of zero or below counts as death.
            m_progressText.text = "0/0";
            m_hpImage.fillAmount = 0;
            m_fireButtonScript.playerDie();
            // Each listed mode records the death and starts a revive countdown, 10 seconds in PvE
            // and 3 seconds in PUBG, PvP and boss challenge; any other mode sends
            // GAMEFAIL_ROLEDEAD instead.
            if (GlobalLevelData.Instance.IsPve())
            {

                PveManager.Instance.PlayerTeam[0].m_dead++;
                if(FunctionSwitch.m_isDebug)
                    vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVE_DEBUG, PveManager.Instance.PlayerTeam[0]);
                PveManager.Instance.CountTotalDieNum(1);

                vp_GlobalEvent<float, bool, string>.Send(EventName.COUNTDOWNSTR, 10.0f, true, "复活时间");
                vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Dead, 11);

                vp_GlobalEvent<int>.Send(EventName.ROTATETOCENTER, 2);
            }
            else if (GlobalLevelData.Instance.IsPUBG())
            {
                PUBGManager.PUBGPlayerTeam[0].m_dead++;
				PUBGDataMag.Instance.CountTotalDieNum(1);

                vp_GlobalEvent<float, bool, string>.Send(EventName.COUNTDOWNSTR, 3.0f, true, "复活时间");
                vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Dead, 11);
            }
            else if (GlobalLevelData.Instance.IsPvp())
            {
                PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][0].m_dead++;
                if (FunctionSwitch.m_isDebug)
                    vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVP_DEBUG, PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][0]);
                PvpGameStatistics.addTeamKillNum(EnemyModel.E_TEAM.Player);

                vp_GlobalEvent<float, bool, string>.Send(EventName.COUNTDOWNSTR, 3.0f, true, "复活时间");
                vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Dead, 11);
            }
            else if (GlobalLevelData.Instance.IsBossCLG()) {
                vp_GlobalEvent<float, bool, string>.Send(EventName.COUNTDOWNSTR, 3.0f, true, "复活时间");
                vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Dead, 11);
            }
            else
            {
                vp_GlobalEvent.Send(EventName.GAMEFAIL_ROLEDEAD);
            }
        }

        // Sent on every update that is not ignored, deaths included; the percent is truncated,
        // e.g. 20.7 becomes "Player|20".
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "BloodZonePrecent", "Player|" + (int)(GetHpPercent()));

        //设置血条边缘特效
        if(m_hpImage.fillAmount < 0.8f)
        {
            if(m_ProgressEffect != null && !m_ProgressEffect.gameObject.activeSelf)
            {
                m_ProgressEffect.gameObject.SetActive(true);
            }

            if(m_ProgressEffect != null)
            {
                // Places the glow at the bar's local x plus the filled width, e.g. a 300-wide bar
                // at fill 0.5 puts it 150 units to the right.
                m_effecfPosition.x = m_hpImage.transform.localPosition.x + m_hpImage.rectTransform.rect.width * m_hpImage.fillAmount;
                m_effecfPosition.y = m_hpImage.transform.localPosition.y;
                m_ProgressEffect.localPosition = m_effecfPosition;
            } 
        }
        else
        {
            if(m_ProgressEffect != null && m_ProgressEffect.gameObject.activeSelf)
            {
                m_ProgressEffect.gameObject.SetActive(false);
            }
        }
    }

    public void SendHpPercent()
    {
        // Records the fill as a whole percent, e.g. a fill of 0.756 records 75.
        GameStatistics.setHpPercent((int)(m_hpImage.fillAmount*100));
    }
    
    private void EventResurgence()
    {
        BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);
    }

	private void SetMaxHP(float _maxHP)
    {
		// Also redraws the bar at the new maximum, so current HP is shown as full after the
		// change.
		m_maxHP = _maxHP;
		HpProgress(m_maxHP);
	} 
}

/*
 * Shows the kill counts for both PvP teams, the kill target and a minute:second countdown, and
 * sends PVP_OVER when either side reaches the target or the clock reaches 0:00. Awake finds the
 * Text children, subscribes changeCount to CHANGE_PVP_COUNT and fills the counts once. Start reads
 * the match length in seconds for the current PvP type from PVP_mode. LateUpdate then ticks the
 * clock down by one second each time a full second has passed. The kill-count getters re-read
 * PvpGameStatistics on every access, so any value set through a setter is replaced on the next
 * read.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class PvpCountPanel : MonoBehaviour
{
    /// <summary>
    /// 敌人击杀数
    /// </summary>
    ObscuredInt m_enemyCount = 0;
    /// <summary>
    /// 我方击杀数
    /// </summary>
    ObscuredInt m_playerCount = 0;

    public ObscuredInt EnemyCount
    {
        get
        {
            m_enemyCount = PvpGameStatistics.GetTeamKillNum(EnemyModel.E_TEAM.Enemy);
            return m_enemyCount;
        }
        set
        {
            m_enemyCount = value;
        }
    }
    public ObscuredInt PlayerCount
    {
        get
        {
            m_playerCount = PvpGameStatistics.GetTeamKillNum(EnemyModel.E_TEAM.Player);
            return m_playerCount;
        }
        set
        {
            m_playerCount = value;
        }
    }

    Text m_enemyCountT;
    Text m_playerCountT;
    Text m_timeT;
    Text m_victoryNum;


    /// <summary>
    /// The Text lookups must come before the changeCount call, because changeCount writes into
    /// them.
    /// </summary>
    void Awake()
    {
        m_enemyCountT = transform.Find("EnemyCount").GetComponent(typeof(Text)) as Text;
        m_playerCountT = transform.Find("PlayerCount").GetComponent(typeof(Text)) as Text;
        m_timeT = transform.Find("countTimeText").GetComponent(typeof(Text)) as Text;
        m_victoryNum = transform.Find("victoryNum").GetComponent(typeof(Text)) as Text;

        vp_GlobalEvent.Register(EventName.CHANGE_PVP_COUNT, changeCount);
        changeCount();
    }



    ObscuredFloat m_time;
    ObscuredInt maxTime;
    ObscuredInt minute;
    ObscuredInt second;
    void Start()
    {
        m_time = Time.time;
        // Worked example: a PVP_time of 300 gives minute 5 and second 0, so the clock first shows
        // "5 : 00".
        maxTime = PVP_mode.Instance().getIntById(((int)PvpManager.CurPvpType).ToString(), "PVP_time");
        minute = (int)maxTime / 60;
        second = (int)maxTime % 60;

        showTime();

    }
    void LateUpdate()
    {


        // m_time advances by exactly 1 rather than jumping to Time.time, so a frame that lags by
        // several seconds is caught up one tick per later frame.
        if (Time.time < m_time + 1)
        {
            return;
        }
        m_time += 1;
        timeCount();
    }
    void timeCount()
    {
        // Borrows a minute when seconds run out. For example, 5:00 becomes 4:59.
        if (second == 0)
        {
            second = 59;
            minute--;
        }
        else
        {
            second--;
        }
        showTime();
    }
    void showTime()
    {
        // Pads single-digit seconds, so 4 minutes and 7 seconds shows as "4 : 07".
        if (second < 10)
            m_timeT.text = minute.ToString() + " : " + "0" + second.ToString();
        else
            m_timeT.text = minute.ToString() + " : " + second.ToString();


        // Reason code 1 marks a time-out. A tie and a player lead both send true.
        if (minute == 0 && second == 0)
        {
            if (this.EnemyCount == this.PlayerCount)
            {
                vp_GlobalEvent<ObscuredBool, ObscuredInt>.Send(EventName.PVP_OVER, true, 1);//PVP结束！  1 表示时间结束
            }
            else if (this.EnemyCount < this.PlayerCount)
            {
                vp_GlobalEvent<ObscuredBool, ObscuredInt>.Send(EventName.PVP_OVER, true, 1);//PVP结束！    //true表示我的击杀多,游戏胜利
            }
            else
            {
                vp_GlobalEvent<ObscuredBool, ObscuredInt>.Send(EventName.PVP_OVER, false, 1);//PVP结束！     false表示我的击杀少，游戏失败
            }
        }



    }
    void OnDestroy()
    {

        vp_GlobalEvent.Unregister(EventName.CHANGE_PVP_COUNT, changeCount);
    }


    //改变击杀数
    void changeCount()
    {

        m_enemyCountT.text = this.EnemyCount.ToString();
        m_playerCountT.text = this.PlayerCount.ToString();

        m_victoryNum.text = PVP_mode.Instance().getIntById(((int)PvpManager.CurPvpType).ToString(), "PVP_kill").ToString();

        // The enemy check runs first, so if both teams are at or above the target, the result is
        // false. Reason code 0 marks a kill-target end.
        if (this.EnemyCount >= PVP_mode.Instance().getIntById(((int)PvpManager.CurPvpType).ToString(), "PVP_kill"))
        {
            vp_GlobalEvent<ObscuredBool, ObscuredInt>.Send(EventName.PVP_OVER, false, 0);//PVP结束！   0 表示击杀数胜利

        }
        else if (this.PlayerCount >= PVP_mode.Instance().getIntById(((int)PvpManager.CurPvpType).ToString(), "PVP_kill"))
        {
            vp_GlobalEvent<ObscuredBool, ObscuredInt>.Send(EventName.PVP_OVER, true, 0);//PVP结束！    击杀数触发 0
        }

    }

}

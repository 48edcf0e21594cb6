/*
 * Keeps the two PVP team kill totals in static anti-cheat integers that every caller shares. Each
 * change broadcasts CHANGE_PVP_COUNT so listeners can re-read the totals, which last until
 * ClearData resets both.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PvpGameStatistics
{
    private static ObscuredInt m_playerTeamKillNum = 0;
    private static ObscuredInt m_enemyTeamKillNum = 0;

    /// <summary>
    /// _team is the side of the unit that died, so a dead Enemy credits the player total and a dead
    /// Player credits the enemy total. Any other team changes nothing but still sends the event.
    /// </summary>
    public static void addTeamKillNum(EnemyModel.E_TEAM _team)
    {
        if (_team == EnemyModel.E_TEAM.Enemy)
        {
            m_playerTeamKillNum++;
        }
        else if (_team == EnemyModel.E_TEAM.Player)
        {
            m_enemyTeamKillNum++;
        }
        vp_GlobalEvent.Send(EventName.CHANGE_PVP_COUNT);
    }
    /// <summary>
    /// Here _team names the side whose kills are wanted, the reverse of addTeamKillNum's meaning,
    /// and any other team returns 0.
    /// </summary>
    public static ObscuredInt GetTeamKillNum(EnemyModel.E_TEAM _team)
    {
        if (_team == EnemyModel.E_TEAM.Enemy)
        {
            return m_enemyTeamKillNum;
        }
        else if (_team == EnemyModel.E_TEAM.Player)
        {
            return m_playerTeamKillNum;
        }
        return 0;
    }

    public static void ClearData()
    {
        m_enemyTeamKillNum = 0;
        m_playerTeamKillNum = 0;
    }

    /// <summary>
    /// 提供调试GM修改连杀奖励的方法
    /// </summary>
    /// <param name="_num"></param>
    public static void addTeamKillNumDebug(ObscuredInt _num)
    {
        m_playerTeamKillNum += _num;
        vp_GlobalEvent.Send(EventName.CHANGE_PVP_COUNT);
    }
    public static void addTeamKillNumDebug1(ObscuredInt _num)
    {
        m_enemyTeamKillNum += _num;
        vp_GlobalEvent.Send(EventName.CHANGE_PVP_COUNT);
    }
}

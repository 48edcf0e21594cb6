using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

// A PVP match fight won by kills: the kill counter's PVP_OVER (won, by kills) opens the fight's end board in the scene
// UI with the win; two seconds later it gives way to the PVP result board, which uploads the fight (100088) and, on
// the server's answer, counts the fight played and the day's win.
public class PvpEndTests
{
    [Fact]
    public void APvpFightWonByKillsOpensItsEndBoardAndSavesItsScore()
    {
        GameServerSetting.Url = GameServer.Start();
        try
        {
            PvpManager.CurPvpMode = PvpManager.PVP_MODE.Match;
            PvpManager.CurPvpType = PvpManager.PVP_TYPE.P_1V1;
            RobotData me = new RobotData { m_name = "me", m_team = EnemyModel.E_TEAM.Player, m_weaponID = "1101" };
            RobotData foe = new RobotData { m_name = "foe", m_team = EnemyModel.E_TEAM.Enemy, m_weaponID = "1101", m_aiID = 7 };
            PvpManager.PvpTeamDic.Clear();
            PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam] = new List<RobotData> { me, foe };
            PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam] = new List<RobotData> { me };
            PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam] = new List<RobotData> { foe };
            PvpGameStatistics.ClearData();
            Transform boards = LevelEndKit.Battle(EN_MODETYPE.E_Pvp);
            LevelEndKit.Prefab<PvpEndBoard>("PVP/PvpEndBoard", "Success", "Fail");
            GameObject result = Resources.Load("PVP/pvp_victoryUi") as GameObject;
            if (result.GetComponent<pvp_victory>() == null)
            {
                UiKit.PvpVictoryBoard(result).AddComponent<pvp_victory>();
            }
            GameObject counter = UiKit.Build(new GameObject("PvpCount"), "EnemyCount:Text", "PlayerCount:Text", "countTimeText:Text", "victoryNum:Text");
            counter.AddComponent<PvpCountPanel>();
            int played = PlayerPrefs.GetInt("PVPParticipationNum", 0);
            int wins = SaveManager.Instance.GetTodayVictoryNum();

            for (int i = PVP_mode.Instance().getIntById("1", "PVP_kill"); i > 0; i--)
            {
                PvpGameStatistics.addTeamKillNum(EnemyModel.E_TEAM.Enemy);
            }

            PvpEndBoard end = Assert.Single(boards.GetComponentsInChildren<PvpEndBoard>());
            Assert.True(UiKit.Shown(end, "Success"));
            Assert.False(UiKit.Shown(end, "Fail"));
            for (int i = 0; i < 1500 && SaveManager.Instance.GetTodayVictoryNum() == wins; i++)
            {
                Thread.Sleep(1);
                EngineLoop.Step();
            }
            Assert.False(end.gameObject.activeSelf);
            Assert.NotNull(boards.Find("pvp_victoryUi").GetComponent<pvp_victory>());
            Assert.Equal(played + 1, PlayerPrefs.GetInt("PVPParticipationNum", 0));
            Assert.Equal(wins + 1, SaveManager.Instance.GetTodayVictoryNum());
        }
        finally
        {
            GameServer.Stop();
        }
    }
}

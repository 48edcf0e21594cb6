using System.Collections.Generic;
using System.Threading;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

// A PVP match fight won by kills: the kill counter's PVP_OVER (won, by kills) opens the fight's end board in the scene
// UI with the win; two seconds later it gives way to the PVP result board, which uploads the fight (100088) and, on
// the server's answer, counts the fight played and the day's win; the player made every kill, so it names him MVP.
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
            int kills = PVP_mode.Instance().getIntById("1", "PVP_kill");
            RobotData me = new RobotData { m_name = "me", m_team = EnemyModel.E_TEAM.Player, m_weaponID = "1101", m_kill = kills };
            RobotData foe = new RobotData { m_name = "foe", m_team = EnemyModel.E_TEAM.Enemy, m_weaponID = "1101", m_aiID = 7, m_dead = kills };
            PvpManager.PvpTeamDic.Clear();
            PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam] = new List<RobotData> { me, foe };
            PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam] = new List<RobotData> { me };
            PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam] = new List<RobotData> { foe };
            PvpGameStatistics.ClearData();
            Transform boards = LevelEndKit.Battle(EN_MODETYPE.E_Pvp);
            Boards();
            int played = PlayerPrefs.GetInt("PVPParticipationNum", 0);
            int wins = SaveManager.Instance.GetTodayVictoryNum();

            for (int i = kills; i > 0; i--)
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
            Assert.True(GameServer.Received<pvp.CSEndFightReq>().is_MVP);
        }
        finally
        {
            GameServer.Stop();
        }
    }

    // A new player's 1v1 match from the PVP screen (entered as PvpMatchTests enters it) won by shooting the server's opponent
    // down as often as the mode's kills ask (he comes back after each death): the fight's end board, then the PVP result
    // board, which on the server's answer to the upload shows the won board and its three award rows, gold, honour and
    // the drop drawn from the division's drop row (a gun part), and pays the gold, honour and part it shows.
    [Fact]
    public void AWonOneOnOneMatchPaysItsGoldHonourAndDropOnTheWonBoard()
    {
        GameServerSetting.Url = GameServer.Start();
        try
        {
            // The robots (the AI opponents the server makes) as the art has them: a gun in hand, hit through RobotDamage.
            BattleKit.NewPlayerInMenu(() =>
            {
                for (int i = 1; i <= 3; i++)
                {
                    BattleKit.GunnerPrefab("actor/robot/robot" + i, typeof(Robot.RobotDamage));
                }
            });
            SaveManager.Instance.SavePlayerNetName("hero");
            PvpManager.Instance.ClearMatchAIData();
            int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
            float honour = CurrencyManager.Instance.Honor;
            int debris = WeapoCompositionData.Instance.GetDebris(101);
            PvpMatchTests.EnterFight();
            // The game's global tree variables (an asset): the points taken by moving enemies.
            GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = new List<Vector3>() });
            PlayerData player = BattleKit.Player();
            player.transform.position = GameObject.Find("bornPoint/spawnPoint_1").transform.position;   // where his side starts
            Boards();
            EngineLoop.RunFrames(3);
            Transform boards = EnemyBornManager.Instance.m_sceneUI.transform.Find("Canvas/resultSucess");
            EnemyModel robot = EnemyBornManager.Instance.GetPvpRobots("1");
            for (int f = 0; f < 3000 && boards.childCount == 0; f++)
            {
                if (robot.Enemy_CurrentHp > 0f && robot.State == EnemyModel.E_ENEMY_STATE.Normal)
                {
                    BattleKit.ShootDown(player, robot, "body");
                }
                EngineLoop.Step();
            }
            Assert.True(Assert.Single(boards.GetComponentsInChildren<PvpEndBoard>()).transform.Find("Success").gameObject.activeSelf);
            pvp_victory result = null;
            UiKit.StepUntil(() => (result = boards.GetComponentInChildren<pvp_victory>()) != null && UiKit.Shown(result, "victoryBoard/successful"), 1000);

            const string a = "victoryBoard/AwardPanel/grid/pvpAward";
            Assert.True(UiKit.Shown(result, "victoryBoard/AwardPanel"));
            Assert.Equal("金币", UiKit.Text(result, a + "1/Name"));
            Assert.Equal("荣誉币", UiKit.Text(result, a + "2/Name"));
            int won = int.Parse(UiKit.Text(result, a + "1/Num"));
            int honoured = int.Parse(UiKit.Text(result, a + "2/Num"));
            Assert.True(won > 0 && honoured > 0);
            Assert.Equal(gold + won, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.Equal(honour + honoured, (float)CurrencyManager.Instance.Honor);
            Assert.Equal(items.Instance().getById("101", "items_name"), UiKit.Text(result, a + "3/Name"));
            Assert.Equal(debris + int.Parse(UiKit.Text(result, a + "3/Num")), (int)WeapoCompositionData.Instance.GetDebris(101));
        }
        finally
        {
            GameServer.Stop();
        }
    }

    // The fight's end board, the PVP result board and the HUD's kill counter, which ends the fight at the mode's kills.
    static void Boards()
    {
        LevelEndKit.Prefab<PvpEndBoard>("PVP/PvpEndBoard", "Success", "Fail");
        GameObject result = Resources.Load("PVP/pvp_victoryUi") as GameObject;
        if (result.GetComponent<pvp_victory>() == null)
        {
            UiKit.PvpVictoryBoard(result).AddComponent<pvp_victory>();
        }
        GameObject counter = UiKit.Build(new GameObject("PvpCount"), "EnemyCount:Text", "PlayerCount:Text", "countTimeText:Text", "victoryNum:Text");
        counter.AddComponent<PvpCountPanel>();
    }
}

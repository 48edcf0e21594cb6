using UnityEngine;
using Xunit;

// The PVP screen's 1v1 match for a new player with a name: the PVP mode's button registers the player (a server id) and
// opens the PVP panel; the 1v1 button waits out the match time, asks the server for the match (100084) and enters the
// fight (100086): the PVP loading, then the fight's scene, which places the server's opponent at the enemies' spawn
// point (2), named as the match reply names it.
public class PvpMatchTests
{
    [Fact]
    public void TheOneOnOneMatchEntersTheFightWithTheServersOpponentPlacedAndNamed()
    {
        // A new player's first start: the title sets the game's data up from the fresh save.
        TitleMain.m_isInit = true;
        BattleKit.Title("actor/robot/robot1", "actor/robot/robot2", "actor/robot/robot3");
        SaveManager.Instance.SavePlayerNetName("hero");
        PvpManager.Instance.ClearMatchAIData();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            EnterFight();
        }
        finally
        {
            GameServer.Stop();
        }
        BattleKit.Player();
        EngineLoop.RunFrames(3);

        PvpAiData opponent = Assert.Single(PvpManager.PvpAiList);
        EnemyModel robot = EnemyBornManager.Instance.GetPvpRobots("1");
        Assert.Single(EnemyBornManager.Instance.GetEnemAll());
        Assert.True(robot.Loaded);
        Assert.Equal(new Vector3(2f, 0f, 10f), robot.transform.position);
        Assert.Equal(opponent.name, robot.enemy_name);
        Assert.Equal(opponent.name, (string)robot.RobotData.m_name);
        Assert.False(string.IsNullOrEmpty(opponent.name));
    }

    // The PVP screen's 1v1 match entered: the fight's scene loaded once the match is made, its two spawn points placed.
    internal static void EnterFight()
    {
        PVP_UI screen = UiKit.PvpScreen();
        UiKit.Press(screen, "ModeSelectionPanel/PvpButton");
        UiKit.StepUntil(() => UiKit.Shown(screen, "PvpPanel"));
        UiKit.Press(screen, "PvpPanel/ButtonPanel/1V1Button");
        for (int i = 0; i < 600 && UiKit.Shown(screen, "PvpPanel/Matching"); i++)
        {
            EngineLoop.Step();
        }
        UiKit.StepUntil(() => EngineLoop.LoadedScene?.StartsWith("PlayScene_pvp") == true, 1000);
        for (int i = 1; i <= 2; i++)
        {
            Scenes.Child(GameObject.Find("bornPoint"), "spawnPoint_" + i).transform.position = new Vector3(i, 0f, 10f);
        }
    }
}

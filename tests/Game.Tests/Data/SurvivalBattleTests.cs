using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

// The survival (battle royale) battle from the shipped tables, started as the survival screen starts it: its first
// scene (chiji_level row 1) places level 1's robots of chiji_level_all (enemy 80003, type 33) at their spawn points,
// each named from a chiji_name row (a single or double surname and a woman's or man's name of one row), with the HP
// of the server's match reply (25000 x the survival coefficient x the first opponent's hp coefficient).
public class SurvivalBattleTests
{
    // The battle as the survival screen leaves it once its fight button's first scene has loaded (the screen has taken
    // the server's match first), with the scene's first four spawn points and the player.
    internal static EnemyBornManager Battle()
    {
        BattleKit.Title("actor/robot/robot1", "actor/robot/robot2", "actor/robot/robot3");
        PUBGDataMag.PUBGAiList.Clear();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            PungUI screen = UiKit.PungUI();
            UiKit.StepUntil(() => PUBGDataMag.PUBGAiList.Count > 0);
            UiKit.Press(screen, "root/notice/firstBattleButton");
            UiKit.StepUntil(() => EngineLoop.LoadedScene == "PlayScene_chiji1");
        }
        finally
        {
            GameServer.Stop();
        }
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = new List<Vector3>() });
        GameObject bornPoint = GameObject.Find("bornPoint");
        for (int i = 1; i <= 4; i++)
        {
            Scenes.Child(bornPoint, "spawnPoint_" + i).transform.position = new Vector3(i, 0f, 10f);
        }
        BattleKit.Player();
        EngineLoop.RunFrames(3);
        return EnemyBornManager.Instance;
    }

    [Fact]
    public void TheFirstSurvivalScenePlacesLevelOnesRobotsNamedFromChijiName()
    {
        List<EnemyModel> robots = Battle().GetPubgenEnemy();
        Assert.Equal(2, robots.Count);
        HashSet<string> names = Names();
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(33, robots[i].enemy_type);
            Assert.Equal(new Vector3(i + 1, 0f, 10f), robots[i].transform.position);
            Assert.True(robots[i].Loaded);
            Assert.Contains(robots[i].RobotData.m_name, names);
            Assert.Equal(25000f * PUBGManager.Instance.PUBGCoe * (float)PUBGDataMag.PUBGAiList[0].hp, (float)robots[i].enemy_HP);
        }
    }

    // A robot's death lets the scene's next level in (its robot at its own spawn point) until the level count is
    // chiji_level's row count (3); a death at the last level loads none.
    [Fact]
    public void ARobotsDeathLetsTheNextLevelInUpToChijiLevelsCount()
    {
        EnemyBornManager born = Battle();
        for (int level = 2; level <= 3; level++)
        {
            born.GetPubgenEnemy()[0].SelfDead();
            EngineLoop.RunFrames(Mathf.CeilToInt(2f / Time.deltaTime) + 5);
            Assert.Equal(level.ToString(), born.LevelData.get(0, "level"));
            EnemyModel robot = born.GetPubgenEnemy()[born.GetPubgenEnemy().Count - 1];
            Assert.Equal(new Vector3(level + 1, 0f, 10f), robot.transform.position);
        }
        int placed = born.GetPubgenEnemy().Count;
        born.GetPubgenEnemy()[0].SelfDead();
        EngineLoop.RunFrames(Mathf.CeilToInt(2f / Time.deltaTime) + 5);
        Assert.Equal("3", born.LevelData.get(0, "level"));
        Assert.Equal(placed - 1, born.GetPubgenEnemy().Count);
    }

    static HashSet<string> Names()
    {
        HashSet<string> names = new HashSet<string>();
        CSVReader table = chiji_name.Instance();
        for (int i = 0; i < table.num(); i++)
        {
            foreach (string surname in new[] { "surname_single", "surname_double" })
            {
                names.Add(table.get(i, surname) + table.get(i, "name_woman"));
                names.Add(table.get(i, surname) + table.get(i, "name_man"));
            }
        }
        return names;
    }
}

using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

// The survival (battle royale) battle from the shipped tables, started as the survival screen starts it: its first
// scene (chiji_level row 1) places level 1's robots of chiji_level_all (enemy 80003, type 33) at their spawn points,
// each named from a chiji_name row (a single or double surname and a woman's or man's name of one row).
public class SurvivalBattleTests
{
    // The battle as the survival screen's start leaves it once its first scene has loaded, with the scene's first
    // four spawn points and the player.
    internal static EnemyBornManager Battle()
    {
        BattleKit.Title("actor/robot/robot1", "actor/robot/robot2", "actor/robot/robot3");
        // The server's match reply: one robot of the player's strength.
        PUBGDataMag.PUBGAiList.Clear();
        PUBGDataMag.PUBGAiList.Add(new PUBGDataMag.PubgAiData { hp = 1, hurt = 1 });
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pung);
        GlobalLevelData.Instance.SetScrollLevelCount(0);
        PUBGManager.Instance.InitializeData();
        Application.LoadLevel("loading");
        BattleKit.WaitForScene("PlayScene_chiji1");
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

using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

// The PVE (co-op) battle from the shipped tables, started as the PVE screen's enter starts it: mode 101 (the city,
// easy) loads pve_level_mode's scene PlayScene_pve1, and level 1 (pve_level row "1") places its wave 1 from
// pve_level_mode's data table pve_level_all_1: its rows 1 and 2, enemy 1 at spawnPoint_1 and at spawnPoint_2.
public class PveBattleTests
{
    // The battle as the PVE screen's enter leaves it once its scene has loaded, with the scene's two spawn points.
    static EnemyBornManager Battle()
    {
        EngineLoop.Reset();
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(PlayerDataManager).GetField("m_PlayerDatamanager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(PveManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // A new player's start: the title sets up the game's data (hero, guns, items) from the fresh save.
        TitleMain.m_isInit = true;
        Scenes.Start();
        EngineLoop.RunFrames(2);
        BattleKit.EnemyPrefab("actor/enemy/enemy1");
        // PVECanvas.EnterPVE, once the match is made.
        Assert.True(PveManager.Instance.SetCurNumberChallenges());
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pve);
        GlobalLevelData.Instance.SetScrollLevelCount(0);
        PveManager.Instance.InitializeData();
        Application.LoadLevel("loading");
        for (int i = 0; i < 600 && EngineLoop.LoadedScene != "PlayScene_pve1"; i++)
        {
            EngineLoop.Step();
        }
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = new List<Vector3>() });
        GameObject bornPoint = GameObject.Find("bornPoint");
        for (int i = 1; i <= 2; i++)
        {
            Scenes.Child(bornPoint, "spawnPoint_" + i).transform.position = new Vector3(i, 0f, 10f);
        }
        BattleKit.Player();
        EngineLoop.RunFrames(3);
        return EnemyBornManager.Instance;
    }

    [Fact]
    public void TheCityEasyBattlePlacesLevelOnesFirstWaveFromItsDataTable()
    {
        EnemyBornManager born = Battle();
        Assert.Equal("pve_level_all_1", GlobalLevelData.Instance.GetCurrentLevelData().LEVEL_DATA_NAME);
        Assert.Equal(2, born.GetAvtiveEnemyCount());
        for (int i = 0; i < 2; i++)
        {
            EnemyModel enemy = born.GetEnemy((i + 1).ToString());
            Assert.Equal("1", (string)enemy.enemy_ID);
            Assert.Equal(1, (int)enemy.Wave);
            Assert.Equal(new Vector3(i + 1, 0f, 10f), enemy.transform.position);
            Assert.True(enemy.Loaded);
        }
    }

    // A level without a boss ends into the next level where the player stands (PveInit, no scene change): its rows
    // enter at their spawn points; the last level's end (pve_level's row count, 3) wins the battle.
    [Fact]
    public void EachLevelsEndLetsTheNextLevelInUntilTheThirdWins()
    {
        EnemyBornManager born = Battle();
        bool won = false;
        vp_GlobalCallback win = () => won = true;
        vp_GlobalEvent.Register(EventName.GAMESUCESS, win);
        try
        {
            for (int level = 1; level <= 3; level++)
            {
                Assert.Equal(level.ToString(), born.LevelData.get(0, "level"));
                Assert.False(won);
                for (int row = 2 * level - 1; row <= 2 * level; row++)
                {
                    EnemyModel enemy = born.GetEnemy(row.ToString());
                    Assert.Equal(new Vector3(row - 2 * level + 2, 0f, 10f), enemy.transform.position);
                    enemy.SelfDead();
                }
                EngineLoop.RunFrames(Mathf.CeilToInt(2f / Time.deltaTime) + 5);
            }
        }
        finally
        {
            vp_GlobalEvent.Unregister(EventName.GAMESUCESS, win);
        }
        Assert.True(won);
        Assert.Equal(1, (int)PveManager.PveWaveIndex);
    }
}

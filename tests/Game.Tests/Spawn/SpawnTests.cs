using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

// The battle's spawn manager (EnemyBornManager, started by the host's battle scene after the level's loading):
// on the player's first arrival it places the first wave of the level part's rows (level_all) at their spawn
// points and activates each after its delay; a death lets the next wave in once few enough of the last remain;
// the last kill of the level's last part wins it; a game end stops the entries still waiting.
public class SpawnTests
{
    // Level 2 (a hostage level, level_mode 3): wave 1 = rows 2 (enemy 2, with hostage pm 2) and 6 (enemy 1,
    // 2 s delay), wave 2 = row 7 (enemy 1), let in when none of wave 1 remains (its enemy_number 0).
    public static EnemyBornManager Battle()
    {
        EngineLoop.Reset();
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // A new battle: no game over left from an earlier test's battle.
        typeof(PlayerDataManager).GetField("m_PlayerDatamanager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Scenes.Start();
        EngineLoop.RunFrames(2);
        EnemyPrefab("actor/enemy/enemy1");
        EnemyPrefab("actor/enemy/enemy2");
        GlobalLevelData.Instance.levelNum = 2;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        GlobalLevelData.Instance.setNextLevelScene(2);
        string scene = GlobalLevelData.Instance.m_nextScene;
        Application.LoadLevel("loading");
        for (int i = 0; i < 600 && EngineLoop.LoadedScene != scene; i++)
        {
            EngineLoop.Step();
        }
        EngineLoop.Step();
        // The game's global tree variables (an asset): the points taken by moving enemies.
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = new List<Vector3>() });
        GameObject born = GameObject.Find("bornPoint");
        for (int i = 1; i <= 4; i++)
        {
            Scenes.Child(born, "spawnPoint_" + i).transform.position = new Vector3(i, 0f, 10f + i);
        }
        return EnemyBornManager.Instance;
    }

    // The enemy prefab as the art has it: model with Animator, head and body points, agent, tree, EnemyModel.
    static void EnemyPrefab(string path)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab.GetComponent<EnemyModel>() == null)
        {
            Scenes.Child(prefab, "model").AddComponent<Animator>();
            Scenes.Child(prefab, "head").AddComponent<HitPoint>();
            Scenes.Child(prefab, "body").AddComponent<BodyPoint>();
            prefab.AddComponent<AudioSource>();
            prefab.AddComponent<NavMeshAgent>();
            prefab.AddComponent<BehaviorTree>();
            prefab.AddComponent<EnemyModel>();
        }
    }

    // The player's data, which the player's controller answers in a battle.
    public static void Player()
    {
        GameObject go = new GameObject("PlayerData");
        go.SetActive(false);
        PlayerData data = go.AddComponent<PlayerData>();
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);
    }

    [Fact]
    public void TheFirstArrivalPlacesTheFirstWaveAtItsPointsAndActivatesItAfterItsDelay()
    {
        EnemyBornManager born = Battle();
        Player();
        EnemyModel first = born.GetEnemy("2");
        EnemyModel second = born.GetEnemy("6");
        Assert.Equal("2", first.enemy_model);
        Assert.Equal(2, first.enemy_type);
        Assert.Equal(2.5f, (float)first.enemy_HP);
        Assert.Equal("enemy2", first.ID);
        Assert.Equal("2_1_enemy2", first.gameObject.name);
        Assert.True(first.BehaviorTree.IsRunning);
        Assert.Same(NS_AI.AIBehaviorTreeCache.Instance.Get(2), first.BehaviorTree.ExternalBehavior);
        Assert.NotNull(born.GetPeople("2"));
        Assert.Null(born.GetPeople("6"));
        Assert.Equal(0, born.GetAvtiveEnemyCount());

        vp_GlobalEvent.Send(EventName.PLAYER_FIRST_ARRIVED);
        Assert.Equal(2, born.GetAvtiveEnemyCount());
        Assert.Equal(new Vector3(1f, 0f, 11f), first.transform.position);
        Assert.Equal(new Vector3(2f, 0f, 12f), second.transform.position);
        Assert.Equal(new[] { "2", "3" }, second.attack_pos);
        Assert.Equal(new Vector3(3f, 0f, 13f), born.GetPeople("2").transform.position);
        EngineLoop.RunFrames(2);
        Assert.True(first.Loaded);
        Assert.False(second.Loaded);
        Assert.Equal(new List<Transform> { first.transform }, born.GetActiveEnemys());
        EngineLoop.RunFrames(60);
        Assert.True(second.Loaded);
        Assert.Equal(2, born.GetActiveEnemys().Count);
    }

    [Fact]
    public void KillingAWaveLetsTheNextInAndTheLastKillWinsTheLevel()
    {
        EnemyBornManager born = Battle();
        Player();
        vp_GlobalEvent.Send(EventName.PLAYER_FIRST_ARRIVED);
        EngineLoop.RunFrames(62);
        EnemyModel last = born.GetEnemy("7");
        born.GetEnemy("2").SelfDead();
        Assert.Equal(1, born.GetAvtiveEnemyCount());
        Assert.False(last.Loaded);
        Assert.False(vp_GlobalEventReturn<bool>.Send(EventName.ISLASTENMEY));

        born.GetEnemy("6").SelfDead();
        Assert.Equal(1, born.GetAvtiveEnemyCount());
        Assert.Equal(2, (int)last.Wave);
        Assert.Equal(new Vector3(4f, 0f, 14f), last.transform.position);
        EngineLoop.RunFrames(2);
        Assert.True(last.Loaded);
        Assert.True(vp_GlobalEventReturn<bool>.Send(EventName.ISLASTENMEY));

        EnemyModel winner = null;
        vp_GlobalEvent<EnemyModel>.Register(EventName.GAMESUCESS_MODE, e => winner = e);
        last.SelfDead();
        Assert.Same(last, winner);
    }

    [Fact]
    public void GameEndKeepsTheEnemiesStillWaitingFromEntering()
    {
        EnemyBornManager born = Battle();
        Player();
        vp_GlobalEvent.Send(EventName.PLAYER_FIRST_ARRIVED);
        EngineLoop.RunFrames(2);
        vp_GlobalEvent.Send(EventName.GAME_END);
        EngineLoop.RunFrames(70);
        Assert.True(born.GetEnemy("2").Loaded);
        Assert.False(born.GetEnemy("6").Loaded);
    }
}

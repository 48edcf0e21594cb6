using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameDefine;

// The battle scene's mode components: in the battle royale the attack aircraft (BattleRandomEnemyComp) flies
// between the scene's patrol points over a focal point, shoots two bombs there at the player or an enemy and
// explodes after 20 hits (its burst removed 0.5 s later); in the boss challenge the player's arrival at his cover
// (Arrived) starts play 0.1 s later. (Its robots, from boss_level_all, are placed in BossChallengeSceneTests.)
public class ModeBattleTests
{
    static ParaDrop RoyaleBattle()
    {
        EngineLoop.Reset();
        typeof(PlayerDataManager).GetField("m_PlayerDatamanager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pung);
        AiKit.Pools(ResoucesLoading.AVATAR_BOMB, ResoucesLoading.OIL_BOMB);
        Scenes.Child(Resources.Load("actor/common/PlanePlate") as GameObject, "namePlate/panel/Blood").AddComponent<Image>();
        GameObject obj = new GameObject("BattleRandomEnemyObj");
        Scenes.Child(obj, "PatrolPoint/a").transform.position = new Vector3(-30f, 20f, 0f);
        Scenes.Child(obj, "PatrolPoint/b").transform.position = new Vector3(30f, 20f, 0f);
        Scenes.Child(obj, "FocalPoint/f").transform.position = new Vector3(0f, 20f, 0f);
        Scenes.Battle();
        BattleKit.Player();
        foreach (ParaDrop aircraft in Object.FindObjectsOfType<ParaDrop>())
        {
            if (aircraft.name.Contains("ParaDropAttack"))
            {
                return aircraft;
            }
        }
        return null;
    }

    [Fact]
    public void TheAttackAircraftFallsAfterTwentyHits()
    {
        ParaDrop aircraft = RoyaleBattle();
        Assert.Equal(15f, aircraft.m_speed);
        Assert.Equal(30f, Mathf.Abs(aircraft.transform.position.x));
        Image blood = aircraft.GetComponentInChildren<Image>();
        int bombs = 0;
        vp_GlobalEvent.Register(EventName.PUBG_PLANE_BOMB, () => bombs++);
        vp_TargetEvent<DamageInfo>.Send(aircraft.gameObject, EventName.DAMAGE, null);
        Assert.Equal(0.95f, blood.fillAmount, 4);
        for (int i = 0; i < 18; i++)
        {
            vp_TargetEvent<DamageInfo>.Send(aircraft.gameObject, EventName.DAMAGE, null);
        }
        Assert.True(aircraft.gameObject.activeSelf);
        vp_TargetEvent<DamageInfo>.Send(aircraft.gameObject, EventName.DAMAGE, null);
        Assert.False(aircraft.gameObject.activeSelf);
        Assert.Equal(0f, blood.fillAmount);
        Assert.Equal(1, bombs);
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools["MyGame"];
        Assert.Equal(1, pool.Count);
        EngineLoop.RunFrames(16);
        Assert.Equal(0, pool.Count);
        vp_TargetEvent<DamageInfo>.Send(aircraft.gameObject, EventName.DAMAGE, null);
        Assert.Equal(1, bombs);
    }

    [Fact]
    public void TheAttackAircraftStopsOverTheFocalPointShootsTwoBombsAndFliesOn()
    {
        ParaDrop aircraft = RoyaleBattle();
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools["MyGame"];
        vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA).transform.position = new Vector3(0f, 0f, 10f);
        // The pooled bombs the aircraft will take, with what each is fired with.
        var shots = new System.Collections.Generic.List<(DamageInfo.DamageType type, ItemUseData item, Vector3 at)>();
        GameObject first = ResoucesLoading.Instance.Instantiate(ResoucesLoading.AVATAR_BOMB);
        GameObject second = ResoucesLoading.Instance.Instantiate(ResoucesLoading.AVATAR_BOMB);
        foreach (GameObject bomb in new[] { first, second })
        {
            ResoucesLoading.Instance.Remove(bomb.transform);
            vp_TargetEvent<DamageInfo.DamageType, ItemUseData, Vector3>.Register(bomb, EventName.CREATE_AVATARBOMB,
                (type, item, at) => shots.Add((type, item, at)));
        }
        float start = aircraft.transform.position.x;
        EngineLoop.RunFrames(30);
        Assert.Equal(start / 2f, aircraft.transform.position.x, 3);
        EngineLoop.RunFrames(28);
        // A seed whose next draws fall in the upper half: the aircraft aims at the player, not at an enemy.
        Random.InitState(PlayerSeed());
        EngineLoop.RunFrames(4);
        Assert.Equal(new Vector3(0f, 20f, 0f), aircraft.transform.position);
        Assert.True(aircraft.m_isPause);
        EngineLoop.RunFrames(40);
        Assert.Equal(2, pool.Count);
        Assert.Equal(2, shots.Count);
        Assert.Equal(DamageInfo.DamageType.EnemyExplosion, shots[0].type);
        Assert.Equal(new Vector3(0f, 1.5f, 10f), shots[0].at);
        Assert.Equal((5f, 5000f, 7500f), ((float)shots[0].item.Item_range, (float)shots[0].item.Item_damage_lower, (float)shots[0].item.Item_damage_upper));
        Assert.Same(shots[0].item, shots[1].item);
        Assert.Equal(new Vector3(0f, 20f, 0f), aircraft.transform.position);
        EngineLoop.RunFrames(60);
        Assert.False(aircraft.m_isPause);
        Assert.True(aircraft.transform.position.x * start < 0f, aircraft.transform.position.ToString());
        // At the far patrol point (about frame 196) the route starts again from a patrol point.
        EngineLoop.RunFrames(63);
        float x = Mathf.Abs(aircraft.transform.position.x);
        Assert.True(x > 10f && x < 25f && aircraft.transform.position.y == 20f, aircraft.transform.position.ToString());
    }

    static int PlayerSeed()
    {
        for (int seed = 0; ; seed++)
        {
            System.Random rng = new System.Random(seed);
            bool upper = true;
            for (int i = 0; i < 4; i++)
            {
                upper &= rng.Next(0, 16777217) / 16777216f >= 0.5f;
            }
            if (upper)
            {
                return seed;
            }
        }
    }

    [Fact]
    public void InTheBossChallengeTheArrivalAtTheCoverStartsPlay()
    {
        EngineLoop.Reset();
        typeof(PlayerDataManager).GetField("m_PlayerDatamanager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_BossChallenge);
        Scenes.Battle();
        EngineLoop.RunFrames(2);
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.m_gameState = E_GameState.E_UI;
        vp_GlobalEvent.Send(EventName.PLAYARRIVE);
        EngineLoop.RunFrames(2);
        Assert.Equal(E_GameState.E_UI, player.m_gameState);
        EngineLoop.RunFrames(2);
        Assert.Equal(E_GameState.E_GamePlay, player.m_gameState);

        // Leaving the battle ends its mode components.
        Object.Destroy(EnemyBornManager.Instance.gameObject);
        EngineLoop.RunFrames(1);
        Assert.Null(ModeCompMag.Ins);
        player.m_gameState = E_GameState.E_UI;
        vp_GlobalEvent.Send(EventName.PLAYARRIVE);
        EngineLoop.RunFrames(4);
        Assert.Equal(E_GameState.E_UI, player.m_gameState);
    }
}

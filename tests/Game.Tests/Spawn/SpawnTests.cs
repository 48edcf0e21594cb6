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
    [Fact]
    public void TheFirstArrivalPlacesTheFirstWaveAtItsPointsAndActivatesItAfterItsDelay()
    {
        EnemyBornManager born = BattleKit.Battle();
        BattleKit.Player();
        EnemyModel first = born.GetEnemy("2");
        EnemyModel second = born.GetEnemy("6");
        Assert.Equal("2", first.enemy_model);
        Assert.Equal((int)EnemyModel.E_ENEMY_TYPE.KIDNAP, first.enemy_type);
        Assert.Equal(400f, (float)first.enemy_HP);
        Assert.Equal("enemy2", first.ID);
        Assert.Equal("2_1_enemy2", first.gameObject.name);
        Assert.True(first.BehaviorTree.IsRunning);
        Assert.Same(NS_AI.AIBehaviorTreeCache.Instance.Get((int)EnemyModel.E_ENEMY_TYPE.KIDNAP), first.BehaviorTree.ExternalBehavior);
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
        EnemyBornManager born = BattleKit.Battle();
        BattleKit.Player();
        vp_GlobalEvent.Send(EventName.PLAYER_FIRST_ARRIVED);
        EngineLoop.RunFrames(62);
        EnemyModel last = born.GetEnemy("7");
        // The kidnapper's tree takes its hostage on arrival.
        AiKit.Run(born.GetEnemy("2"), AiKit.New("kidnapInit"));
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
        EnemyBornManager born = BattleKit.Battle();
        BattleKit.Player();
        vp_GlobalEvent.Send(EventName.PLAYER_FIRST_ARRIVED);
        EngineLoop.RunFrames(2);
        vp_GlobalEvent.Send(EventName.GAME_END);
        EngineLoop.RunFrames(70);
        Assert.True(born.GetEnemy("2").Loaded);
        Assert.False(born.GetEnemy("6").Loaded);
    }
}

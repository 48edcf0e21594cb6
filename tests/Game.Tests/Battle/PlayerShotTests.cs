using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The player's hit-scan shot (a pooled bullet told CREATE_BULLET by the player's gun, as Shoot does) at the enemies
// the spawner has let in on level 2 (BattleKit): the ray reaches the enemy's body collider, whose damage handler
// lowers its health; shooting each enemy down lets the next wave in, and the last kill wins the level.
public class PlayerShotTests
{
    static void Shoot(PlayerData player, EnemyModel target)
    {
        target.BehaviorTree.SetVariableValue("m_aiState", 0); // a variable of the enemy's tree asset
        BattleKit.HitScan(ResoucesLoading.PLAYER_BULLET, player, player.transform.position, target.transform);
    }

    static void ShootDown(PlayerData player, EnemyModel target)
    {
        for (int i = 0; i < 20 && !target.EnemyDead; i++)
        {
            Shoot(player, target);
        }
        Assert.True(target.EnemyDead);
    }

    // The battle with the player 5-6 m before the first wave.
    static EnemyBornManager Battle(out PlayerData player)
    {
        EnemyBornManager born = BattleKit.Entered(out player);
        AiKit.Run(born.GetEnemy("2"), AiKit.New("BehaviorDesigner.Runtime.Tasks.Enemy.kidnapInit"), 2);   // the kidnapper's tree holds its hostage
        player.transform.position = new Vector3(2f, 0f, 6f);
        return born;
    }

    [Fact]
    public void ShotsLowerTheEnemysHealthAndTheLastKillWinsTheLevel()
    {
        EnemyBornManager born = Battle(out PlayerData player);
        EnemyModel first = born.GetEnemy("2");
        float full = first.Enemy_CurrentHp;

        Shoot(player, first);
        Assert.InRange((float)first.Enemy_CurrentHp, 0f, full - 1f);
        ShootDown(player, first);
        ShootDown(player, born.GetEnemy("6"));
        EngineLoop.RunFrames(2);
        EnemyModel last = born.GetEnemy("7");
        Assert.True(last.Loaded);

        EnemyModel winner = null;
        vp_GlobalEvent<EnemyModel>.Register(EventName.GAMESUCESS_MODE, e => winner = e);
        ShootDown(player, last);
        Assert.Same(last, winner);
    }

    // The shot that takes an entered enemy's last HP kills it: its death is sent, the kill counted, its drop made.
    [Fact]
    public void TheShotTakingAnEnemysLastHpKillsItCountsTheKillAndDropsItsItems()
    {
        EnemyBornManager born = Battle(out PlayerData player);
        EnemyModel first = born.GetEnemy("2");
        int kills = GameStatistics.GetKillEnemyCount();
        EnemyModel dead = null;
        vp_GlobalEvent<EnemyModel>.Register(EventName.ENEMYDEAD, e => dead = e);
        List<int> drops = new List<int>();
        vp_GlobalEvent<DropItem>.Register(EventName.DROPITEM, item => drops.Add(item.itemId));

        for (int i = 0; i < 20 && first.Enemy_CurrentHp > 0f; i++)
        {
            Assert.Null(dead);
            Shoot(player, first);
        }
        Assert.True(first.EnemyDead);
        Assert.Same(first, dead);
        Assert.Equal(kills + 1, GameStatistics.GetKillEnemyCount());
        // the row's drop (drop 1: item 8888 or none, 9999) and the kill's item
        Assert.Contains(drops[0], new[] { 8888, 9999 });
        Assert.Equal(new[] { drops[0], 5001 }, drops);
    }

    // The nearest collider on the ray takes the shot, unless its layer is one the player's shots pass (debris) or
    // it is switched off.
    [Fact]
    public void AWallInTheWayTakesTheShotButDebrisAndAnOffColliderDoNot()
    {
        EnemyBornManager born = Battle(out PlayerData player);
        EnemyModel first = born.GetEnemy("2");
        EnemyModel second = born.GetEnemy("6");
        float full = first.Enemy_CurrentHp;
        BoxCollider wall = new GameObject("wall").AddComponent<BoxCollider>();
        wall.transform.position = Vector3.Lerp(player.transform.position, first.transform.position, 0.5f);

        Shoot(player, first);
        Assert.Equal(full, (float)first.Enemy_CurrentHp);
        wall.gameObject.layer = Layers.Debris;
        Shoot(player, first);
        Assert.True(first.Enemy_CurrentHp < full);

        wall.gameObject.layer = Layers.Default;
        wall.transform.position = Vector3.Lerp(player.transform.position, second.transform.position, 0.5f);
        Shoot(player, second);
        Assert.Equal((float)second.enemy_HP, (float)second.Enemy_CurrentHp);
        wall.enabled = false;
        Shoot(player, second);
        Assert.True(second.Enemy_CurrentHp < second.enemy_HP);
    }
}

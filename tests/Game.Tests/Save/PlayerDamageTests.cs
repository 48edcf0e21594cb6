using System.Collections.Generic;
using UnityEngine;
using Xunit;

// An entered enemy's hit-scan shot at the player in a level's battle (a bullet told CREATE_BULLET by the enemy's gun):
// the ray reaches the player's collider, whose damage target (ColliderCache) is the player's PlayerDamage; it lowers the
// hero's HP (PlayerData) by the enemy's attack less the player's defence, the hit that empties it leaves it at 0 and
// sends the HP bar the 0 it ends the battle on (HPProgressUpdate), and later hits are not taken.
public class PlayerDamageTests
{
    [Fact]
    public void EnemyHitsLowerThePlayersHpToZeroWhereItStops()
    {
        EnemyBornManager born = BattleKit.Entered(out PlayerData data);
        // the player's prefab: head and body points with their colliders on the player's layer
        GameObject police = data.gameObject;
        police.layer = Layers.Police;
        police.AddComponent<AudioSource>();
        Scenes.Child(police, "head").AddComponent<HitPoint>();
        Scenes.Child(police, "body").AddComponent<BodyPoint>();
        foreach (Transform part in police.transform)
        {
            part.gameObject.layer = Layers.Police;
            part.gameObject.AddComponent<BoxCollider>();
        }
        police.AddComponent<PlayerDamage>();
        police.SetActive(true);
        EngineLoop.RunFrames(1);
        EnemyModel enemy = born.GetEnemy("6");
        List<float> bar = new List<float>();
        vp_GlobalEvent<float>.Register(EventName.UPDATEPROGRESS, bar.Add);

        int hp = data.Hero_CurHP;
        Assert.True(hp > 0);
        for (int hits = 0; data.Hero_CurHP > 0 && hits <= hp; hits++)
        {
            int before = data.Hero_CurHP;
            BattleKit.HitScan(ResoucesLoading.ENEMY_BULLET, enemy, enemy.transform.position, data.transform);
            Assert.True(data.Hero_CurHP < before);
            Assert.Equal((float)data.Hero_CurHP, bar[bar.Count - 1]);
        }
        Assert.Equal(0, (int)data.Hero_CurHP);
        Assert.Equal(0f, bar[bar.Count - 1]);

        int updates = bar.Count;
        BattleKit.HitScan(ResoucesLoading.ENEMY_BULLET, enemy, enemy.transform.position, data.transform);
        Assert.Equal(0, (int)data.Hero_CurHP);
        Assert.Equal(updates, bar.Count);
    }
}

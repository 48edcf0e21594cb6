using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Enemy fire at the player as the bullets deliver it: the hit collider's damage target (ColliderCache) is the player's
// PlayerDamage, which lowers the hero's HP (PlayerData) by the enemy's attack less the player's defence; the hit that
// empties it sends the HP bar the empty HP it ends the battle on (HPProgressUpdate), and later hits are not taken.
public class PlayerDamageTests
{
    [Fact]
    public void EnemyHitsLowerThePlayersHpUntilHeDies()
    {
        EngineLoop.Reset();
        typeof(PlayerDataManager).GetField("m_PlayerDatamanager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        SaveKit.Restart();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        PlayerDataManager players = PlayerDataManager.GetInstance();
        players.GameBegin();
        new GameObject("SkillManager").AddComponent<SkillManager>();

        GameObject police = new GameObject("Police");
        police.SetActive(false);
        police.layer = Layers.Police;
        police.AddComponent<AudioSource>();
        GameObject body = Scenes.Child(police, "body");
        body.layer = Layers.Police;
        body.AddComponent<BodyPoint>();
        Collider collider = body.AddComponent<BoxCollider>();
        PlayerData data = police.AddComponent<PlayerData>();
        police.AddComponent<PlayerDamage>();
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);
        data.initAll(players.P_playerData, players.P_weaponData, players.P_itemData);
        police.SetActive(true);
        EngineLoop.RunFrames(1);
        EnemyModel enemy = AiKit.Enemy();
        enemy.SetData("1");
        var bar = new List<float>();
        vp_GlobalEvent<float>.Register(EventName.UPDATEPROGRESS, bar.Add);

        int hp = data.Hero_CurHP;
        Assert.True(hp > 0);
        GameObject target = ColliderCache.Instance.GetRootDamages(body);
        Assert.Same(police, target);
        int hits = 0;
        while (data.Hero_CurHP > 0 && hits <= hp)
        {
            int before = data.Hero_CurHP;
            DamageInfo damage = new DamageInfo(enemy, DamageInfo.DamageType.EnemyBullet, enemy.transform, 0f);
            damage.Hit = new Hit { hit = collider };
            vp_TargetEvent<DamageInfo>.Send(target, EventName.DAMAGE, damage);
            hits++;
            Assert.True(data.Hero_CurHP < before);
            Assert.Equal((float)data.Hero_CurHP, bar[bar.Count - 1]);
        }
        Assert.True(bar[bar.Count - 1] <= 0f);

        int updates = bar.Count, left = data.Hero_CurHP;
        DamageInfo late = new DamageInfo(enemy, DamageInfo.DamageType.EnemyBullet, enemy.transform, 0f);
        late.Hit = new Hit { hit = collider };
        vp_TargetEvent<DamageInfo>.Send(target, EventName.DAMAGE, late);
        Assert.Equal(left, (int)data.Hero_CurHP);
        Assert.Equal(updates, bar.Count);
        vp_GlobalEvent<float>.Unregister(EventName.UPDATEPROGRESS, bar.Add);
    }
}

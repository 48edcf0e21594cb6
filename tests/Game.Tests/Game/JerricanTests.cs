using UnityEngine;
using Xunit;

// A jerrican on the crate layer (SimpleDamage with its item_use row): other oil explosions leave it whole, a shot
// over its item_HP blows it up (crate count, oil explosion of its item) and hides it.
public class JerricanTests
{
    [Fact]
    public void ShotJerricanExplodesOnceAndCountsAsACrate()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        GameObject can = new GameObject("jerrican");
        can.SetActive(false);
        can.layer = Layers.Crate;
        Collider collider = can.AddComponent<BoxCollider>();
        MeshRenderer renderer = can.AddComponent<MeshRenderer>();
        SimpleDamage damage = can.AddComponent<SimpleDamage>();
        damage.m_itemId = "1";
        can.SetActive(true);
        int exploded = 0;
        ItemUseData blast = null;
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Register(can, EventName.EXPLOSION_CREATE,
            (type, item) => { exploded++; blast = item; Assert.Equal(DamageInfo.DamageType.OilExplosion, type); });
        int crates = GameStatistics.GetCrateCount();

        EnemyModel enemy = new GameObject("enemy").AddComponent<EnemyModel>();
        enemy.enemy_type = 30;
        enemy.enemy_atk = 10;
        enemy.WeaponData = new WeaponData();
        vp_TargetEvent<DamageInfo>.Send(can.transform, EventName.DAMAGE,
            new DamageInfo(null, DamageInfo.DamageType.OilExplosion, null, 50f));
        Assert.False(damage.isDie());

        for (int i = 0; i < 2; i++)
            vp_TargetEvent<DamageInfo>.Send(can.transform, EventName.DAMAGE,
                new DamageInfo(enemy, DamageInfo.DamageType.EnemyBullet, enemy.transform, 0f) { Hit = new Hit { hit = collider } });
        Assert.True(damage.isDie());
        Assert.Equal(1, exploded);
        Assert.Equal("1", blast.Item_ID);
        Assert.Equal(crates + 1, GameStatistics.GetCrateCount());
        Assert.False(renderer.enabled);
        Assert.False(collider.enabled);
    }
}

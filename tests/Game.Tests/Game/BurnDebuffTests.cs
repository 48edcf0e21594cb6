using UnityEngine;
using Xunit;

// The burn a zombie explosion leaves on what it hits (DebufDamage): for the item's shot time it hurts its bearer
// every shot gap by the skill's damage (boss_skill param_4 of the item).
public class BurnDebuffTests
{
    [Fact]
    public void ZombieExplosionBurnsItsTargetEveryGapForTheShotTime()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GameObject target = new GameObject("target");
        target.AddComponent<DebufDamage>();
        int hits = 0;
        float damage = 0f;
        vp_TargetEvent<DamageInfo>.Register(target, EventName.DAMAGE, info => { hits++; damage = info.DamageF; });
        ItemUseData item = new ItemUseData { Item_ID = "10301", Shot_time = 1f, Shot_gap = 0.25f };
        vp_TargetEvent<DamageInfo, object>.Send(target, EventName.DEBUFF_CREATE,
            new DamageInfo(null, DamageInfo.DamageType.ZombieExplosion, null, 0f), item);
        EngineLoop.RunFrames(1);
        Assert.Equal(1, hits);
        Assert.Equal(7f, damage);
        EngineLoop.RunFrames(60);
        Assert.Equal(4, hits);   // at 0, 0.28, 0.56, 0.84 s (fixed steps of 0.02 s)
    }
}

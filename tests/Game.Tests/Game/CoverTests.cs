using UnityEngine;
using Xunit;

// The player's cover (a "barrier" with break pieces, as the level scene holds it): enemy bullets wear it down by the
// enemy's attack (BattleUtil), the player's own bullets pass it, and a broken piece takes its partner piece with it.
public class CoverTests
{
    [Fact]
    public void EnemyBulletsBreakThePlayersCoverButHisOwnDoNot()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        GameObject barrier = new GameObject("barrier");
        barrier.AddComponent<BlindageHP>().MaxHp = 100f;
        GameObject effect = Scenes.Child(barrier, "ef_yanti_posui");
        effect.AddComponent<ParticleSystem>();
        effect.SetActive(false);
        GameObject partner = Scenes.Child(barrier, "break_2");
        GameObject piece = Scenes.Child(barrier, "break_1");
        Collider collider = piece.AddComponent<BoxCollider>();
        BlindageDamage cover = piece.AddComponent<BlindageDamage>();
        EngineLoop.RunFrames(1);
        Assert.Equal(100f, cover.CurrentHp);

        GameObject enemyGo = new GameObject("enemy");
        EnemyModel enemy = enemyGo.AddComponent<EnemyModel>();
        enemy.enemy_type = 30;
        enemy.enemy_atk = 60;
        enemy.WeaponData = new WeaponData();
        DamageInfo Shot(object source, DamageInfo.DamageType type) =>
            new DamageInfo(source, type, enemyGo.transform, 0f) { Hit = new Hit { hit = collider } };

        vp_TargetEvent<DamageInfo>.Send(piece.transform, EventName.DAMAGE, Shot(new PlayerData(), DamageInfo.DamageType.PlayerBullet));
        Assert.Equal(100f, cover.CurrentHp);

        vp_TargetEvent<DamageInfo>.Send(piece.transform, EventName.DAMAGE, Shot(enemy, DamageInfo.DamageType.EnemyBullet));
        Assert.InRange(cover.CurrentHp, 36f, 40f);   // 100 - (60 + Random.Range(0, 5))
        Assert.True(piece.activeSelf);

        vp_TargetEvent<DamageInfo>.Send(piece.transform, EventName.DAMAGE, Shot(enemy, DamageInfo.DamageType.EnemyBullet));
        Assert.Equal(0f, cover.CurrentHp);
        Assert.False(piece.activeSelf);
        Assert.False(partner.activeSelf);
        Assert.True(effect.activeSelf);
    }
}

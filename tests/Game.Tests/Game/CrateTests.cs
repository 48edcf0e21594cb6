using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// The random crate of a battle (BoxDamage): 60 HP, worn down by shots; broken by an enemy it hides itself, saves that
// the box is gone and announces the random effect it gives (the enemy side's wording).
public class CrateTests
{
    [Fact]
    public void EnemyBreaksTheCrateAndItsEffectIsAnnounced()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        SaveManager.Instance.SetBoxHp(true);
        GameObject box = new GameObject("box");
        Collider collider = box.AddComponent<BoxCollider>();
        MeshRenderer renderer = box.AddComponent<MeshRenderer>();
        GameObject effect = Scenes.Child(box, "ef_yanti_posui");
        effect.AddComponent<ParticleSystem>();
        effect.SetActive(false);
        BoxDamage crate = box.AddComponent<BoxDamage>();
        EngineLoop.RunFrames(1);
        Assert.Equal(60f, crate.CurrentHp);

        GameObject enemyGo = new GameObject("enemy");
        EnemyModel enemy = enemyGo.AddComponent<EnemyModel>();
        enemy.enemy_type = 30;
        enemy.enemy_atk = 40;
        enemy.WeaponData = new WeaponData();
        string said = null;
        vp_GlobalCallback<ObscuredBool, ObscuredString> listen = (show, text) => { if (show) said = text; };
        vp_GlobalEvent<ObscuredBool, ObscuredString>.Register(EventName.SHOW_DRONE_SKILL_TEXT, listen);
        void Shoot() => vp_TargetEvent<DamageInfo>.Send(box.transform, EventName.DAMAGE,
            new DamageInfo(enemy, DamageInfo.DamageType.EnemyBullet, enemyGo.transform, 0f) { Hit = new Hit { hit = collider } });
        Shoot();
        Assert.InRange(crate.CurrentHp, 16f, 20f);   // 60 - (40 + Random.Range(0, 5))
        Assert.Null(said);
        Assert.True(collider.enabled);
        Shoot();
        Assert.Equal(0f, crate.CurrentHp);
        Assert.False(collider.enabled);
        Assert.False(renderer.enabled);
        Assert.True(effect.activeSelf);
        Assert.False(SaveManager.Instance.GetBoxHp());
        Assert.Contains(said, new[] { "敌方获得回血Buff", "敌方获得防御Buff", "敌方获得攻击Buff",
                                      "己方受到毒雾攻击", "己方受到地刺攻击", "己方全部掩体毁灭" });
    }
}

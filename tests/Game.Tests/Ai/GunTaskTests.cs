using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// Boss guns: the boss shooter's sight task shows its laser or its muzzle flash through its gun (Shooter), the other
// one off; BaoJun's shot lights its fire at its weapon point for two seconds; the helicopter's gun fires at its
// weapon's fire rate, a pooled bullet from the muzzle per shot, each shot one bullet less in the magazine.
public class GunTaskTests
{
    [Fact]
    public void LaserAndMuzzleFlashShowAsTheTaskSays()
    {
        EngineLoop.Reset();
        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER);
        boss.WeaponData = AiKit.Gun("3");
        GameObject gun = Scenes.Child(boss.gameObject, "gun");
        gun.AddComponent<AudioSource>();
        GameObject laser = Scenes.Child(gun, "laser");
        laser.AddComponent<LaserOwer>();
        GameObject muzzle = Scenes.Child(gun, "muzzle");
        muzzle.AddComponent<MuzzleFlashOwer>();
        boss.Shooter = gun.AddComponent<Shooter>();
        EngineLoop.Step();
        boss.Shooter.SetWeaponData(boss);
        BehaviorTree tree = boss.GetComponent<BehaviorTree>();

        AiKit.Run(tree, new AcShowLaser().With("m_IsShowLaser", true).With("m_IsShowEffect", false));
        tree.DisableBehavior();
        EngineLoop.Step();
        Assert.True(laser.activeSelf);
        Assert.False(muzzle.activeSelf);

        EnemyModel other = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER, "other");
        other.Shooter = boss.Shooter;
        AiKit.Run(other, new AcShowLaser().With("m_IsShowLaser", false).With("m_IsShowEffect", true));
        other.GetComponent<BehaviorTree>().DisableBehavior();
        EngineLoop.Step();
        Assert.False(laser.activeSelf);
        Assert.True(muzzle.activeSelf);
    }

    [Fact]
    public void BaojunShotLightsItsWeaponPointForTwoSeconds()
    {
        EngineLoop.Reset();
        AiKit.Pools(ResoucesLoading.ENEMY_BULLET, ResoucesLoading.EF_BAOJUN_ATK);
        new GameObject("hud").AddComponent<BattleUIManager>();
        Scenes.Child(Resources.Load<GameObject>("effect/BulletLine"), "line");
        EnemyModel baojun = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BaoJun);
        baojun.Rhand = Scenes.Child(baojun.gameObject, "rhand").AddComponent<RightHand>();
        Transform point = Scenes.Child(baojun.Rhand.gameObject, "WeaponPoint").transform;
        point.position = new Vector3(1f, 2f, 0f);
        AiKit.SetVar(baojun, "m_aimTarget", new GameObject("player").transform);
        AiKit.Run(baojun, new AcBaojunShoot());
        baojun.GetComponent<BehaviorTree>().DisableBehavior();
        Transform fire = point.Find(ResoucesLoading.EF_BAOJUN_ATK);
        Assert.True(fire.gameObject.activeSelf);
        Assert.Equal(point.position, fire.position);
        EngineLoop.RunFrames(55);
        Assert.True(fire.gameObject.activeSelf);
        EngineLoop.RunFrames(10);
        Assert.False(fire.gameObject.activeSelf);
    }

    [Fact]
    public void HelicopterGunFiresAtItsFireRateAndEmptiesItsMagazine()
    {
        EngineLoop.Reset();
        AiKit.Pools(ResoucesLoading.ENEMY_BULLET);
        EnemyModel heli = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.HELICOPTER);
        heli.WeaponData = AiKit.Gun("13");
        GameObject gun = Scenes.Child(heli.gameObject, "gun");
        gun.AddComponent<AudioSource>();
        GameObject muzzle = Scenes.Child(gun, "muzzle");
        muzzle.transform.position = new Vector3(0f, 5f, 0f);
        muzzle.AddComponent<MuzzleFlashOwer>();
        heli.Shooter = gun.AddComponent<Shooter>();
        EngineLoop.Step();
        heli.Shooter.SetWeaponData(heli);
        AiKit.SetVar(heli, "m_currentBulletCount", 100);

        AiKit.Run(heli, AiKit.New("HelicopterAttackOther"), 33);
        Transform[] bullets = PathologicalGames.PoolManager.Pools["MyGame"].transform.Cast<Transform>()
            .Where(t => t.name == ResoucesLoading.ENEMY_BULLET && t.gameObject.activeSelf).ToArray();
        Assert.Equal(11, bullets.Length);
        Assert.All(bullets, b => Assert.Equal(muzzle.transform.position, b.position));
        Assert.Equal(89, AiKit.Var(heli, "m_currentBulletCount"));
        Assert.True(muzzle.activeSelf);
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

// An enemy's gun (Shooter) as the enemy's weapon tasks use it: set up with the enemy's weapon, it adds the default
// muzzle flash and bullet line under its muzzle; each shot takes an enemy bullet from the pool at the muzzle and
// shows the bullet line; the muzzle shows while the burst lasts and hides at attack count -1.
public class ShooterTests
{
    [Fact]
    public void EnemyGunFiresPooledBulletsFromItsMuzzle()
    {
        EngineLoop.Reset();
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools.Create("MyGame");
        new GameObject("ResoucesLoading").AddComponent<ResoucesLoading>();
        GameObject prefab = new GameObject(ResoucesLoading.ENEMY_BULLET);
        prefab.SetActive(false);
        pool.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));

        EnemyModel enemy = new GameObject("enemy").AddComponent<EnemyModel>();
        enemy.WeaponData = AiKit.Gun("1");
        GameObject gun = new GameObject("gun");
        gun.AddComponent<AudioSource>();
        GameObject muzzle = Scenes.Child(gun, "muzzle");
        muzzle.transform.position = new Vector3(1f, 2f, 3f);
        muzzle.AddComponent<MuzzleFlashOwer>();
        Shooter shooter = gun.AddComponent<Shooter>();
        EngineLoop.RunFrames(1);

        shooter.SetWeaponData(enemy);
        Assert.Equal(wpnConfig.Instance().getById("1", "fire_effect"), enemy.WeaponData.FireEffect);
        Transform flash = muzzle.transform.Find("gunMuzzleFlash");
        Assert.False(flash.gameObject.activeSelf);

        shooter.ShowEffect(3);
        Assert.True(muzzle.activeSelf);
        shooter.Fire();
        Transform[] bullets = pool.transform.Cast<Transform>()
            .Where(t => t.gameObject.activeSelf && t.name.StartsWith(ResoucesLoading.ENEMY_BULLET)).ToArray();
        Assert.Single(bullets);
        Assert.Equal(muzzle.transform.position, bullets[0].position);
        Transform line = muzzle.transform.Cast<Transform>().Single(t => t != flash);
        Assert.True(line.gameObject.activeSelf);
        Assert.Equal(muzzle.transform.position, line.position);

        shooter.ShowEffect(-1);
        Assert.False(muzzle.activeSelf);
    }
}

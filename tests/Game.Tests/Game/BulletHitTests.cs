using System.Linq;
using UnityEngine;
using Xunit;

// The player's hit-scan bullet (HitScanBullet): a shot that hits nothing in range hides; the hit effect a target
// sends back puts the bullet on the hit point and leaves a ground dust effect there on every fifth shot.
public class BulletHitTests
{
    [Fact]
    public void MissHidesTheBulletAndEveryFifthGroundHitLeavesDust()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        AiKit.Pools(ResoucesLoading.EF_DIMIAN);
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools["MyGame"];
        PlayerData player = new PlayerData { WeaponData = new HeroWeaponData { wpn_Mesh_effect = "-1" } };
        Collider ground = new GameObject("ground").AddComponent<BoxCollider>();
        int Dust() => pool.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf && t.name.StartsWith(ResoucesLoading.EF_DIMIAN));

        GameObject Shot(int count, Vector3 at)
        {
            GameObject bullet = new GameObject("bullet");
            bullet.AddComponent<AudioSource>();
            bullet.AddComponent<MeshRenderer>();
            bullet.AddComponent<HitScanBullet>();
            vp_TargetEvent<object, int>.Send(bullet, EventName.CREATE_BULLET, player, count);
            DamageInfo hit = new DamageInfo(player, DamageInfo.DamageType.PlayerBullet, bullet.transform, 0f)
            {
                Hit = new Hit { hit = ground, hit_pos = at, hit_normal = Vector3.up }
            };
            vp_TargetEvent<DamageInfo>.Send(bullet.transform, EventName.SHOW_BULLETEFFECT, hit);
            return bullet;
        }

        GameObject first = Shot(4, new Vector3(1f, 0f, 3f));
        Assert.False(first.activeSelf);
        Assert.Equal(new Vector3(1f, 0f, 3f), first.transform.position);
        Assert.Equal(0, Dust());
        Shot(5, new Vector3(2f, 0f, 6f));
        Transform dust = pool.transform.Cast<Transform>().Single(t => t.gameObject.activeSelf && t.name.StartsWith(ResoucesLoading.EF_DIMIAN));
        Assert.Equal(new Vector3(2f, 0f, 6f), dust.position);
    }
}

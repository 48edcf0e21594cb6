using PathologicalGames;
using UnityEngine;
using Xunit;

// The player's real bullet (RealBullet, from the spawn pool) takes its speed from the weapon's ballistic row
// (wpnBallistic B_V0), carries the weapon's trail effect and flies forward, back to the pool past its range; when
// it strikes something it leaves a player bullet hit (PLAYER_BULLET, sent the player's data) where it was fired
// from and goes back to the pool.
public class RealBulletTests
{
    [Fact]
    public void RealBulletFliesAtItsBallisticSpeedAndLeavesAHitWhenItStrikes()
    {
        EngineLoop.Reset();
        AiKit.Pools(ResoucesLoading.PLAYER_BULLET);
        GameObject prefab = new GameObject(ResoucesLoading.REALBULLET);
        prefab.SetActive(false);
        prefab.AddComponent<RealBullet>();
        PoolManager.Pools["MyGame"].CreatePrefabPool(new PrefabPool(prefab));
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        PlayerData data = player.AddComponent<PlayerData>();
        data.WeaponData = new HeroWeaponData();
        data.WeaponData.LoadDataByIdAndLevel("4101", 1, 1);
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);
        GameObject hit = ResoucesLoading.Instance.Instantiate(ResoucesLoading.PLAYER_BULLET);
        ResoucesLoading.Instance.Remove(hit.transform);
        object hitBy = null;
        vp_TargetEvent<object, int>.Register(hit, EventName.CREATE_BULLET, (source, count) => hitBy = source);

        GameObject bullet = ResoucesLoading.Instance.Instantiate(ResoucesLoading.REALBULLET, new Vector3(0f, 1f, 0f), Quaternion.identity);
        bullet.GetComponent<RealBullet>().m_range = 1.5f;
        vp_TargetEvent<object, int, Vector3>.Send(bullet, EventName.CREATE_REALBULLET, data, 1, Vector3.zero);
        Assert.Equal(1, bullet.transform.childCount);
        EngineLoop.RunFrames(1);
        Assert.Equal(20f * Time.deltaTime, bullet.transform.position.z, 3);
        bullet.SendMessage("OnTriggerEnter", new GameObject("wall").AddComponent<BoxCollider>());
        Assert.Same(data, hitBy);
        Assert.True(hit.activeSelf);
        Assert.Equal(new Vector3(0f, 1f, 0f), hit.transform.position);
        Assert.False(bullet.activeSelf);

        GameObject again = ResoucesLoading.Instance.Instantiate(ResoucesLoading.REALBULLET, Vector3.zero, Quaternion.identity);
        Assert.Same(bullet, again);
        vp_TargetEvent<object, int, Vector3>.Send(again, EventName.CREATE_REALBULLET, data, 1, Vector3.zero);
        EngineLoop.RunFrames(2);
        Assert.True(again.activeSelf);
        EngineLoop.RunFrames(1);
        Assert.False(again.activeSelf);
    }
}

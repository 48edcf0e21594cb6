using UnityEngine;
using Xunit;

// A bomb of the player's big skill (AvatarBomb): set off 10 m above its target, it flies at 20 m/s towards it and
// explodes on arrival with the skill's item (a player explosion), then goes back to the pool.
public class AvatarBombTests
{
    [Fact]
    public void BombFallsOntoItsTargetAndExplodesThere()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools.Create("MyGame");
        new GameObject("ResoucesLoading").AddComponent<ResoucesLoading>();
        GameObject prefab = new GameObject(ResoucesLoading.AVATAR_BOMB);
        prefab.SetActive(false);
        prefab.AddComponent<AudioSource>();
        prefab.AddComponent<AvatarBomb>();
        pool.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));

        Vector3 target = new Vector3(4f, 0f, 6f);
        GameObject bomb = ResoucesLoading.Instance.Instantiate(ResoucesLoading.AVATAR_BOMB);
        bomb.transform.position = target + Vector3.up * 10f;
        int explosions = 0;
        ItemUseData item = new ItemUseData { Item_ID = "901" };
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Register(bomb, EventName.EXPLOSION_CREATE, (type, used) =>
        {
            explosions++;
            Assert.Equal(DamageInfo.DamageType.PlayerExplosion, type);
            Assert.Same(item, used);
            Assert.True(Vector3.Distance(target, bomb.transform.position) < 1f);
        });
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData, Vector3>.Send(bomb, EventName.CREATE_AVATARBOMB,
            DamageInfo.DamageType.PlayerExplosion, item, target);
        EngineLoop.RunFrames(6);   // 0.2 s: 4 m down
        Assert.Equal(new Vector3(4f, 6f, 6f).y, bomb.transform.position.y, 3);
        Assert.Equal(0, explosions);
        EngineLoop.RunFrames(10);
        Assert.Equal(1, explosions);
        Assert.False(bomb.activeSelf);
    }
}

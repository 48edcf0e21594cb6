using UnityEngine;
using Xunit;

// An exploding item (Explosion): told to explode, it shows the blast effect of its item type at its place, turned
// face-up, and gives the effect back to the pool after 5 s (a smoke bomb's smoke after 10 s).
public class ExplosionTests
{
    static ItemUseData Item(int type)
    {
        ItemUseData item = new ItemUseData();
        item.Item_type = type;
        item.Item_range = 3f;
        item.Item_damage_lower = 10f;
        item.Item_damage_upper = 10f;
        return item;
    }

    [Fact]
    public void BlastEffectOfTheItemTypeStaysAtTheExplosionForItsTime()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        AiKit.Pools(ResoucesLoading.OIL_BOMB, ResoucesLoading.SMOGBOMB);
        Transform pool = PathologicalGames.PoolManager.Pools["MyGame"].transform;
        GameObject grenade = new GameObject("grenade");
        grenade.transform.position = new Vector3(1f, 0f, 2f);
        grenade.AddComponent<Explosion>();
        GameObject smoke = new GameObject("smoke");
        smoke.transform.position = new Vector3(-3f, 0f, 4f);
        smoke.AddComponent<Explosion>();

        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(grenade, EventName.EXPLOSION_CREATE,
            DamageInfo.DamageType.EnemyExplosion, Item(ItemUseData.ItemType.Bomb));
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData, object>.Send(smoke, EventName.ROBOT_EXPLOSION_CREATE,
            DamageInfo.DamageType.PartnerExplosion, Item(ItemUseData.ItemType.SmogBomb), null);
        Transform blast = pool.Find(ResoucesLoading.OIL_BOMB);
        Transform cloud = pool.Find(ResoucesLoading.SMOGBOMB);
        Assert.Equal(new Vector3(1f, 0f, 2f), blast.position);
        Assert.Equal(270f, blast.localEulerAngles.x, 3);
        Assert.Equal(new Vector3(-3f, 0f, 4f), cloud.position);

        EngineLoop.RunFrames(148);
        Assert.Equal(new Vector3(1f, 0f, 2f), blast.position);
        EngineLoop.RunFrames(4);
        Assert.Equal(Vector3.one * -500f, blast.position);
        Assert.Equal(new Vector3(-3f, 0f, 4f), cloud.position);
        EngineLoop.RunFrames(150);
        Assert.Equal(Vector3.one * -500f, cloud.position);
    }
}

using PathologicalGames;
using UnityEngine;
using Xunit;

// The RPG launcher in the right hand loads its rocket, fires it at a point: the rocket's tail lights, it flies
// there, explodes once with the launcher's damage type and is gone.
public class RpgTests
{
    [Fact]
    public void FiredRocketFliesToItsTargetAndExplodesOnce()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        PoolManager.Pools.Create("MyGame");
        new GameObject("ResoucesLoading").AddComponent<ResoucesLoading>();
        GameObject prefab = Resources.Load("items/" + ResoucesLoading.RPG_PRO) as GameObject;
        Scenes.Child(prefab, "tail").AddComponent<RPGTail>();
        prefab.AddComponent<RPGProjectile>();
        int booms = 0;
        vp_GlobalEvent.Register(EventName.GRENADERBOOM, () => booms++);

        GameObject hand = new GameObject("RightHand");
        RPGGun gun = new GameObject("RPG").AddComponent<RPGGun>();
        gun.initRPG(hand, DamageInfo.DamageType.PlayerExplosion, new ItemUseData(), null);
        EngineLoop.Step();
        RPGProjectile rocket = gun.GetComponentInChildren<RPGProjectile>();
        Assert.NotNull(rocket);
        GameObject tail = rocket.GetComponentInChildren<RPGTail>(true).gameObject;
        Assert.False(tail.activeSelf);
        DamageInfo.DamageType exploded = DamageInfo.DamageType.BuffDamage;
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Register(rocket.gameObject, EventName.EXPLOSION_CREATE, (t, d) => exploded = t);

        gun.FireRPG(new Vector3(0f, 0f, 20f));
        Assert.True(gun.m_IsRPGFireOut);
        Assert.True(tail.activeSelf);
        EngineLoop.RunFrames(5);
        Assert.True(rocket != null);
        Assert.Equal(0, booms);
        EngineLoop.RunFrames(15);
        Assert.True(rocket == null);
        Assert.Equal(1, booms);
        Assert.Equal(DamageInfo.DamageType.PlayerExplosion, exploded);
    }
}

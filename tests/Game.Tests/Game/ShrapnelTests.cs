using UnityEngine;
using Xunit;

// A boss's shrapnel shell (Shrapnel): fired, it lights its trail and leaves turned off its aim by a random 30-40°;
// 4 m out it turns to the foe (none here: the world origin, where its target is) for half a second, flies on at
// 5 m/s and explodes once near its target (the explosion gets its damage type), going back to the pool.
public class ShrapnelTests
{
    [Fact]
    public void ShellVeersThenHomesAndExplodesAtItsTarget()
    {
        EngineLoop.Reset();
        AiKit.Pools();
        GameObject prefab = new GameObject("Shrapnel");
        Scenes.Child(prefab, "tail").AddComponent<RPGTail>();
        prefab.AddComponent<Shrapnel>();
        prefab.SetActive(false);
        PathologicalGames.PoolManager.Pools["MyGame"].CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));
        GameObject shell = ResoucesLoading.Instance.Instantiate("Shrapnel", new Vector3(0f, 0f, 20f));
        GameObject tail = shell.GetComponentInChildren<RPGTail>(true).gameObject;
        int booms = 0;
        vp_GlobalCallback onBoom = () => booms++;
        vp_GlobalEvent.Register(EventName.GRENADERBOOM, onBoom);
        DamageInfo.DamageType exploded = DamageInfo.DamageType.BuffDamage;
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Register(shell, EventName.EXPLOSION_CREATE, (t, d) => exploded = t);
        EngineLoop.Step();
        Assert.False(tail.activeSelf);

        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(shell, EventName.CREATE_RPG, DamageInfo.DamageType.EnemyExplosion, new ItemUseData());
        vp_TargetEvent<Vector3>.Send(shell, EventName.RPG_FIRE, Vector3.zero);
        Assert.True(tail.activeSelf);
        float veer = Vector3.Angle(Vector3.back, shell.transform.forward);
        Assert.InRange(veer, 29.9f, 40.1f);
        float start = Time.time;
        while (shell.activeSelf && Time.time < start + 10f)
        {
            EngineLoop.Step();
        }
        vp_GlobalEvent.Unregister(EventName.GRENADERBOOM, onBoom);
        Assert.False(shell.activeSelf);
        Assert.Equal(1, booms);
        Assert.Equal(DamageInfo.DamageType.EnemyExplosion, exploded);
        Assert.InRange(Time.time - start, 3.5f, 6f);
    }
}

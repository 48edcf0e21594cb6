using System.Linq;
using UnityEngine;
using Xunit;

// The player's grenade (Grenades, as the player's throw makes it): held, it follows the right hand; thrown, it flies
// 1.2 s to the target; in the story modes it goes off 0.1 s after landing, in the battle royale it first lies 2 s on a
// red warning ring; it goes off as a player explosion with its item (and the boom the grenade button hears).
public class GrenadeFlightTests
{
    static GameObject Grenade(Transform hand, ItemUseData item)
    {
        GameObject go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.PLAYERGRENADE, Vector3.zero, Quaternion.identity);
        go.GetComponent<Grenades>().initGrenades(hand.gameObject, DamageInfo.DamageType.PlayerExplosion, item, new PlayerData());
        return go;
    }

    [Fact]
    public void PlayerGrenadeLandsOnTheTargetAndGoesOffByTheMode()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        AiKit.Pools(ResoucesLoading.GRENADE_WARNING_RED);
        GameObject prefab = new GameObject(ResoucesLoading.PLAYERGRENADE);
        prefab.SetActive(false);
        prefab.AddComponent<AudioSource>();
        Scenes.Child(prefab, "core");
        Scenes.Child(prefab, "tail").AddComponent<GrenadesTail>();
        prefab.AddComponent<Grenades>();
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools["MyGame"];
        pool.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));
        int booms = 0, blasts = 0;
        vp_GlobalEvent.Register(EventName.GRENADERBOOM, () => booms++);
        ItemUseData item = new ItemUseData { Item_ID = "1" };
        Transform hand = new GameObject("rhand").transform;
        Vector3 target = new Vector3(6f, 0f, 8f);

        GameObject go = Grenade(hand, item);
        Vector3 at = Vector3.zero;
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Register(go, EventName.EXPLOSION_CREATE, (type, used) =>
        {
            blasts++;
            at = go.transform.position;
            Assert.Equal(DamageInfo.DamageType.PlayerExplosion, type);
            Assert.Same(item, used);
        });
        hand.position = new Vector3(2f, 1.5f, 0f);
        EngineLoop.RunFrames(2);
        Assert.True(Vector3.Distance(new Vector3(2f, 1.39f, 0f), go.transform.position) < 1e-4f);
        go.GetComponent<Grenades>().ThrowGrenades(target);
        Assert.True(go.transform.Find("tail").gameObject.activeSelf);
        EngineLoop.RunFrames(34);
        Assert.Equal(0, blasts);
        EngineLoop.RunFrames(8);   // lands at 1.2 s, goes off 0.1 s later
        Assert.Equal((1, 1), (blasts, booms));
        Assert.True(Vector3.Distance(target, at) < 1e-4f);
        Assert.False(go.activeSelf);

        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pung);
        go = Grenade(hand, item);
        go.GetComponent<Grenades>().ThrowGrenades(target);
        EngineLoop.RunFrames(38);
        Transform ring = pool.transform.Cast<Transform>().Single(t => t.name.StartsWith(ResoucesLoading.GRENADE_WARNING_RED));
        Assert.True(ring.gameObject.activeSelf);
        Assert.True(Vector3.Distance(target, ring.position) < 0.3f);   // where the core fell, the last frame short
        EngineLoop.RunFrames(55);
        Assert.Equal(1, booms);
        EngineLoop.RunFrames(8);
        Assert.Equal(2, booms);
        Assert.False(ring.gameObject.activeSelf);
        Assert.False(go.activeSelf);
    }
}

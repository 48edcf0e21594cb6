using UnityEngine;
using Xunit;

// The collider cache maps a hit collider to the object it belongs to, and to that object again as a damage
// target only when it carries a damage handler; clearing after a battle forgets all but enemies.
public class ColliderCacheTests
{
    [Fact]
    public void HitCollidersLeadToTheirRootAndOnlyDamageableRootsAreTargets()
    {
        EngineLoop.Reset();
        GameObject crate = new GameObject("crate");
        crate.AddComponent<DamageHandler>();
        GameObject crateBody = Scenes.Child(crate, "body");
        GameObject wall = new GameObject("wall");
        GameObject wallPart = Scenes.Child(wall, "part");
        GameObject stone = new GameObject("stone");

        ColliderCache.Instance.Add(crateBody, crate);
        ColliderCache.Instance.Add(wallPart, wall);
        Assert.True(ColliderCache.Instance.GetRoot(crateBody) == crate);
        Assert.True(ColliderCache.Instance.GetRootDamages(crateBody) == crate);
        Assert.True(ColliderCache.Instance.GetRoot(wallPart) == wall);
        Assert.True(ColliderCache.Instance.GetRootDamages(wallPart) == null);
        Assert.True(ColliderCache.Instance.GetRoot(stone) == stone);

        ColliderCache.Instance.Clear();
        Assert.True(ColliderCache.Instance.GetRoot(crateBody) == crateBody);
        Assert.True(ColliderCache.Instance.GetRootDamages(crateBody) == null);
    }
}

using UnityEngine;
using Xunit;

// The player's cannon stops (CannonsManager): each scene cannon gives a stop three quarters of its length in front of
// it, at the player's height; stops are kept in the order of their index (an index already kept is ignored), and the
// walk from stop to stop turns back at either end.
public class CannonsManagerTests
{
    static Transform Cannon(float x)
    {
        Transform cannon = new GameObject("cannon" + x).transform;
        cannon.position = new Vector3(x, 0f, 0f);
        cannon.localScale = new Vector3(1f, 1f, 4f);
        return cannon;
    }

    [Fact]
    public void CannonStopsAreOrderedByIndexAndTheWalkTurnsAtTheEnds()
    {
        EngineLoop.Reset();
        GameObject role = new GameObject("role");
        role.AddComponent<Animator>();
        role.transform.position = new Vector3(0f, 1.5f, 0f);
        CannonsManager cannons = role.AddComponent<CannonsManager>();
        cannons.AddSceneCannon(2, Cannon(20f));
        cannons.AddSceneCannon(0, Cannon(0f));
        cannons.AddSceneCannon(1, Cannon(10f));
        cannons.AddSceneCannon(1, Cannon(99f));

        Assert.Equal(3, cannons.GetPosListCount());
        Assert.Equal(0, cannons.getItemByIndex(0).index);
        Assert.Equal(new Vector3(10f, 1.5f, 3f), cannons.getItemByIndex(1).targetPosition);
        Assert.Equal(2, cannons.getNextItem(1, 1).index);
        Assert.Equal(1, cannons.getNextItem(1, 2).index);
        Assert.Equal(-1, cannons.runDir);
        Assert.Equal(1, cannons.getNextItem(-1, 0).index);
        Assert.Equal(1, cannons.runDir);
    }
}

using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Bullet holes and hit effects (DecalManager): at most five of each stay in the scene; a sixth sends the oldest back
// to the spawn pool; "remove all" sends every one back.
public class DecalTests
{
    [Fact]
    public void OnlyTheFiveNewestDecalsAndEffectsStay()
    {
        EngineLoop.Reset();
        AiKit.Pools("decal", "spark");
        DecalManager decals = DecalManager.Instance;
        decals.Clear();
        List<GameObject> holes = new List<GameObject>();
        List<GameObject> sparks = new List<GameObject>();
        for (int i = 0; i < 6; i++)
        {
            holes.Add(ResoucesLoading.Instance.Instantiate("decal"));
            decals.Add(holes[i]);
            sparks.Add(ResoucesLoading.Instance.Instantiate("spark"));
            decals.AddEffect(sparks[i]);
        }
        decals.Add(holes[5]);
        Assert.False(holes[0].activeSelf);
        Assert.True(holes[1].activeSelf);
        Assert.False(sparks[0].activeSelf);
        Assert.True(sparks[5].activeSelf);

        decals.RemoveAllEffect();
        Assert.False(holes[5].activeSelf);
        Assert.False(sparks[1].activeSelf);
        decals.Clear();
    }
}

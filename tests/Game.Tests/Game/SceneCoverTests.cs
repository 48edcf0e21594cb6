using System.Collections.Generic;
using UnityEngine;
using Xunit;

// A cover gives its standing points along its right-hand side (centre a little left, right a little right,
// the far ones three times as far), and covers sort by their tag.
public class SceneCoverTests
{
    [Fact]
    public void SubPointsLieAlongTheCoverAndCoversSortByTag()
    {
        EngineLoop.Reset();
        SceneCover cover = new GameObject("cover").AddComponent<SceneCover>();
        cover.transform.position = new Vector3(10f, 0f, 5f);
        cover.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        Assert.True(Vector3.Distance(new Vector3(10f, 0f, 5.35f), cover.CenterSubPoint.pos) < 0.001f);
        Assert.True(Vector3.Distance(new Vector3(10f, 0f, 4.65f), cover.RightSubPoint.pos) < 0.001f);
        Assert.True(Vector3.Distance(new Vector3(10f, 0f, 6.05f), cover.LeftSubPoint.pos) < 0.001f);
        Assert.True(Vector3.Distance(new Vector3(10f, 0f, 3.95f), cover.AddSubPoint.pos) < 0.001f);
        Assert.Same(cover, cover.HealSubPoint.cover);
        Assert.True(cover.CenterSubPoint.isAvailable);

        List<SceneCover> covers = new List<SceneCover>();
        foreach (int tag in new[] { 3, 1, 2 })
        {
            SceneCover c = new GameObject("cover" + tag).AddComponent<SceneCover>();
            c.m_tag = tag;
            covers.Add(c);
        }
        covers.Sort();
        Assert.Equal(new[] { 1, 2, 3 }, covers.ConvertAll(c => c.m_tag).ToArray());
    }
}

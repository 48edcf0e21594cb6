using System.Linq;
using UnityEngine;
using Xunit;

// PVP score rewards (PvpNetManager): a score opens (state 1) every points tier of PVP_points it reaches that was not
// opened before and lists the tiers that carry a reward; a claimed tier (2) stays claimed.
public class PvpScoreRewardTests
{
    [Fact]
    public void ScoreOpensTheReachedTiersAndClaimedOnesStayClaimed()
    {
        EngineLoop.Reset();
        int silver = PVP_points.Instance().getIntById("2", "total_points");
        Assert.Equal(new[] { 1, 2, 3 }, PvpNetManager.Instance.IsHaveScoreReward(silver));
        int[] States() => new[] { 1, 2, 3 }.Select(SaveManager.Instance.IsGotScoreReward).ToArray();
        Assert.Equal(new[] { 1, 1, 0 }, States());
        PvpNetManager.Instance.GetScoreReward(1);
        PvpNetManager.Instance.IsHaveScoreReward(PVP_points.Instance().getIntById("3", "total_points"));
        Assert.Equal(new[] { 2, 1, 1 }, States());
    }
}

using UnityEngine;
using Xunit;

// A PVP division reward row: shows the division's reward, and claiming it saves the reward as taken.
public class PvpRewardTests
{
    [Fact]
    public void ClaimingADivisionRewardSavesItAsTaken()
    {
        EngineLoop.Reset();
        GameObject root = UiKit.Build(new GameObject("RewardItem"), "titleText:Text", "timeText:Text", "NoButton:Button",
            "FinishButton:Button", "GetButton:Button", "GoodsItem_1/Image:Image", "GoodsItem_2/Image:Image",
            "GoodsItem_1/Text:Text", "GoodsItem_2/Text:Text");
        var item = root.AddComponent<PVP_RewardItem>();
        SaveManager.Instance.GetScoreReward(2, 1);
        item.Refresh(3, 2);
        Assert.Equal(PVP_points.Instance().getById("2", "Division"), UiKit.Text(item, "titleText"));
        var rewards = RewardManager.GetReward(PVP_points.Instance().getById("2", "Division_reward"));
        Assert.Equal(((int)rewards[0].objectNum).ToString(), UiKit.Text(item, "GoodsItem_1/Text"));
        Assert.Equal(rewards.Length >= 2, UiKit.Shown(item, "GoodsItem_2"));
        Assert.False(UiKit.Shown(item, "timeText"));
        Assert.True(UiKit.Shown(item, "GetButton"));
        Assert.False(UiKit.Shown(item, "FinishButton"));
        UiKit.Press(item, "GetButton");
        Assert.Equal(2, SaveManager.Instance.IsGotScoreReward(2));
        Assert.False(UiKit.Shown(item, "GetButton"));
        Assert.True(UiKit.Shown(item, "FinishButton"));
        Assert.False(UiKit.Shown(item, "NoButton"));
    }
}

using UnityEngine;
using Xunit;

// A PVP division reward row: shows the division's reward, and claiming it saves the reward as taken.
public class PvpRewardTests
{
    [Fact]
    public void ClaimingADivisionRewardSavesItAsTaken()
    {
        EngineLoop.Reset();
        GameObject root = Ui2bKit.Build(new GameObject("RewardItem"), "titleText:Text", "timeText:Text", "NoButton:Button",
            "FinishButton:Button", "GetButton:Button", "GoodsItem_1/Image:Image", "GoodsItem_2/Image:Image",
            "GoodsItem_1/Text:Text", "GoodsItem_2/Text:Text");
        var item = root.AddComponent<PVP_RewardItem>();
        SaveManager.Instance.GetScoreReward(2, 1);
        item.Refresh(3, 2);
        Assert.Equal(PVP_points.Instance().getById("2", "Division"), Ui2bKit.Text(item, "titleText"));
        var rewards = RewardManager.GetReward(PVP_points.Instance().getById("2", "Division_reward"));
        Assert.Equal(((int)rewards[0].objectNum).ToString(), Ui2bKit.Text(item, "GoodsItem_1/Text"));
        Assert.Equal(rewards.Length >= 2, Ui2bKit.Shown(item, "GoodsItem_2"));
        Assert.False(Ui2bKit.Shown(item, "timeText"));
        Assert.True(Ui2bKit.Shown(item, "GetButton"));
        Assert.False(Ui2bKit.Shown(item, "FinishButton"));
        Ui2bKit.Press(item, "GetButton");
        Assert.Equal(2, SaveManager.Instance.IsGotScoreReward(2));
        Assert.False(Ui2bKit.Shown(item, "GetButton"));
        Assert.True(Ui2bKit.Shown(item, "FinishButton"));
        Assert.False(Ui2bKit.Shown(item, "NoButton"));
    }
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The PVP reward window's score tab lists a row per PVP_points division with a reward; divisions the player's
// score reaches become claimable (saved), the others stay unreached.
public class PvpRewardListTests
{
    [Fact]
    public void ScoreTabListsTheDivisionsAndMarksTheReachedOnesClaimable()
    {
        EngineLoop.Reset();
        pvp.UserInfo saved = BaseData.Instance.NetPlayerUserInfo;
        BaseData.Instance.NetPlayerUserInfo = new pvp.UserInfo { score = PVP_points.Instance().getIntById("2", "total_points") };
        GameObject root = UiKit.Build(new GameObject("PVP_RewardUI"), "RankButton:Button", "RankButton/Image:Image", "ScoreButton:Button",
            "ScoreButton/Image:Image", "CloseButton:Button", "ScrollRect/Grid:Grid");
        GameObject template = Scenes.Child(root, "ScrollRect/Grid/RewardItem");
        template.SetActive(false);
        UiKit.Build(template, "titleText:Text", "timeText:Text", "NoButton:Button", "FinishButton:Button", "GetButton:Button",
            "GoodsItem_1/Image:Image", "GoodsItem_2/Image:Image", "GoodsItem_1/Text:Text", "GoodsItem_2/Text:Text").AddComponent<PVP_RewardItem>();
        var ui = root.AddComponent<PVP_RewardUI>();
        Assert.True(UiKit.Shown(ui, "RankButton/Image"));
        UiKit.Press(ui, "ScoreButton");
        Assert.True(UiKit.Shown(ui, "ScoreButton/Image"));
        Assert.False(UiKit.Shown(ui, "RankButton/Image"));
        Transform grid = root.transform.Find("ScrollRect/Grid");
        Assert.Equal(1 + PVP_points.Instance().num(), grid.childCount);
        Assert.Equal(1, SaveManager.Instance.IsGotScoreReward(2));
        Assert.Equal(0, SaveManager.Instance.IsGotScoreReward(3));
        Transform second = grid.GetChild(2), third = grid.GetChild(3);
        Assert.Equal(PVP_points.Instance().getById("2", "Division"), second.Find("titleText").GetComponent<Text>().text);
        Assert.True(second.Find("GetButton").gameObject.activeSelf);
        Assert.True(third.Find("NoButton").gameObject.activeSelf);
        Assert.False(third.Find("GetButton").gameObject.activeSelf);
        UiKit.Press(ui, "CloseButton");
        Assert.False(root.activeSelf);
        BaseData.Instance.NetPlayerUserInfo = saved;
    }
}

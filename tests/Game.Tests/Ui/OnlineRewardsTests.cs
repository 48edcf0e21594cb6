using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The online-time rewards window lists a row per online reward step with the rewards online_time_reward gives
// it (through reward.txt); a new day's steps all start as not begun; the close button hides the window.
public class OnlineRewardsTests
{
    [Fact]
    public void OnlineWindowListsEachStepsRewards()
    {
        EngineLoop.Reset();
        GameObject root = UiKit.Build(new GameObject("OnlineUI"), "scrollrect/grid:Grid", "CloseBtn:Button");
        GameObject template = Scenes.Child(root, "ActivityItem");
        template.SetActive(false);
        UiKit.Build(template, "awardItem/board:Image", "awardItem/iconImage:Image", "awardItem/numText:Text", "TimeText:Text", "Grid:HGrid",
            "UnGetButton:Button", "WaitButton:Button", "GetButton:Button");
        template.transform.Find("awardItem").gameObject.AddComponent<AwardItem>();
        template.AddComponent<ActivityItem>();
        var window = root.AddComponent<OnlineUI>();
        Transform grid = root.transform.Find("scrollrect/grid");
        Assert.Equal(SaveManager.Instance.OnlineStates.Length, grid.childCount);
        Transform third = grid.GetChild(2);
        Transform awards = third.Find("Grid");
        Assert.Equal(2, awards.childCount);
        Assert.Equal("*50", awards.GetChild(0).Find("numText").GetComponent<Text>().text);
        Assert.Equal("*1000", awards.GetChild(1).Find("numText").GetComponent<Text>().text);
        Assert.Equal("*10", grid.GetChild(4).Find("Grid").GetChild(0).Find("numText").GetComponent<Text>().text);
        foreach (Transform row in grid)
        {
            Assert.Equal("未开始", row.Find("TimeText").GetComponent<Text>().text);
            Assert.False(row.Find("UnGetButton").gameObject.activeSelf);
        }
        UiKit.Press(window, "CloseBtn");
        Assert.False(root.activeSelf);
    }
}

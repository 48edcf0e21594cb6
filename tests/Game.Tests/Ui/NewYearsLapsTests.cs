using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The New Year lap rewards: the board lists the trp table's lap rewards; a lap's reward is claimable once the
// saved dice position passes 23 cells times the lap's factor (1, 5, 10, 20); claiming grants it and saves it taken.
public class NewYearsLapsTests
{
    [Fact]
    public void LapRewardsOpenByTheDicePositionAndAClaimIsSaved()
    {
        EngineLoop.Reset();
        UiKit.TenAwardBoard();
        SaveManager.Instance.SaveOutDicePos(30);
        GameObject root = UiKit.Build(new GameObject("RewardBoard"), "scrollrect/Grid");
        GameObject template = Scenes.Child(root, "scrollrect/Grid/PrizeItem");
        template.SetActive(false);
        UiKit.Build(template, "GetAwardButton:Button", "CompleteText:Image", "UncompleteText:Image", "weapon/Image:Image", "Describe:Text",
            "awardItem/NumText:Text", "awardItem/IconImage:Image", "weaponName:Text").AddComponent<NewYearsTurnItem>();
        root.AddComponent<RewardBoard>();
        Transform grid = root.transform.Find("scrollrect/Grid");
        Assert.Equal(5, grid.childCount);
        Transform first = grid.GetChild(1), second = grid.GetChild(2), third = grid.GetChild(3);
        Assert.Equal("完成第1圈", first.Find("Describe").GetComponent<Text>().text);
        Assert.Equal("Diamondx20", first.Find("awardItem/NumText").GetComponent<Text>().text);
        Assert.True(first.Find("GetAwardButton").gameObject.activeSelf);
        Assert.False(second.Find("GetAwardButton").gameObject.activeSelf);
        Assert.True(second.Find("UncompleteText").gameObject.activeSelf);
        Assert.True(third.Find("weapon").gameObject.activeSelf);
        Assert.False(third.Find("awardItem").gameObject.activeSelf);
        Assert.Equal("AK47x1", third.Find("weaponName").GetComponent<Text>().text);
        int diamonds = PlayerDataManager.GetInstance().Diamonds;
        first.Find("GetAwardButton").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(diamonds + 20, (int)PlayerDataManager.GetInstance().Diamonds);
        Assert.True(SaveManager.Instance.GetTrunsReward(0));
        Assert.False(first.Find("GetAwardButton").gameObject.activeSelf);
        Assert.True(first.Find("CompleteText").gameObject.activeSelf);
    }
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The endless battle's next-stage award: at the current wave it previews the first power stage not yet passed (its
// reward row as award cells) while that stage is unreached, and hides past the last stage of endless_level_reward.
public class EndlessAwardTests
{
    static EndlessAward Open()
    {
        GameObject go = new GameObject("EndlessAward");
        UiKit.Build(go, "Describe:Text", "grid:HGrid", "grid/awardItem/board:Image", "grid/awardItem/iconImage:Image",
            "grid/awardItem/numText:Text", "getAwardButton:Button", "uncompleteText", "completeText", "weapon/icon:Image", "weaponName:Text");
        go.transform.Find("grid/awardItem").gameObject.AddComponent<AwardItem>();
        return go.AddComponent<EndlessAward>();
    }

    [Fact]
    public void PreviewsTheNextUnreachedStageAndHidesAfterTheLast()
    {
        EngineLoop.Reset();
        SaveManager.Instance.SavePowerStage(new[]
        {
            new ST_POWERSTAGE { m_wave = 5, m_rewardID = 1 }, new ST_POWERSTAGE { m_wave = 10, m_rewardID = 3 }, new ST_POWERSTAGE { m_wave = 20, m_rewardID = 2 },
        });
        SaveManager.Instance.SaveMaxScrollLevel("maxInfinite", 7);
        RankManager.Instance.Load();

        GlobalLevelData.Instance.SetScrollLevelCount(7);
        EndlessAward award = Open();
        award.UpdateUI();
        Transform grid = award.transform.Find("grid");
        Assert.True(award.gameObject.activeSelf);
        Assert.Equal(3, grid.childCount);
        Assert.Equal("*50", grid.GetChild(1).Find("numText").GetComponent<Text>().text);
        Assert.Equal("*1000", grid.GetChild(2).Find("numText").GetComponent<Text>().text);
        Assert.False(UiKit.Shown(award, "weapon"));

        GlobalLevelData.Instance.SetScrollLevelCount(3);
        award = Open();
        award.UpdateUI();
        Assert.False(award.gameObject.activeSelf);

        GlobalLevelData.Instance.SetScrollLevelCount(25);
        award = Open();
        award.UpdateUI();
        Assert.False(award.gameObject.activeSelf);
    }
}

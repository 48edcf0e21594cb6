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
        RankManager.Instance.Load();   // a new player's stages: endless_level_reward's rows (waves 1-3), unreached

        GlobalLevelData.Instance.SetScrollLevelCount(0);
        EndlessAward award = Open();
        award.UpdateUI();
        Transform grid = award.transform.Find("grid");
        Assert.True(award.gameObject.activeSelf);
        Assert.Equal(2, grid.childCount);
        Assert.Equal("*10", grid.GetChild(1).Find("numText").GetComponent<Text>().text);   // stage 1's reward 1
        Assert.False(UiKit.Shown(award, "weapon"));
        Assert.Equal("Pass wave 1", UiKit.Text(award, "Describe"));

        GlobalLevelData.Instance.SetScrollLevelCount(3);
        award = Open();
        award.UpdateUI();
        Assert.False(award.gameObject.activeSelf);
    }
}

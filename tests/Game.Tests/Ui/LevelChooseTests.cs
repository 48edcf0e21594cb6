using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The story level screen: "back" while the item choice is open returns to the level info instead of leaving; the
// page arrows (DirectionButtonEvent) move the map to the chosen page (875 per page from -438) and disable the arrow
// at either end of the eight pages.
public class LevelChooseTests
{
    [Fact]
    public void BackClosesItemChoiceAndArrowsFollowThePage()
    {
        EngineLoop.Reset();
        GameObject canvas = new GameObject("LevelCanvas");
        const string B = "background/infoBoard/";
        UiKit.Build(canvas, B + "itemChoose", B + "info", B + "unlockInfo", B + "itemBattleButton/itemBattleHand", B + "battleStart/battleHand",
            "background/difficultyManager/simple:Button", "background/difficultyManager/difficult:Button", "background/difficultyManager/hell:Button",
            "background/arrows/leftButton:Button", "background/arrows/rightButton:Button");
        GameObject maps = new GameObject("Maps");
        GameObject dots = new GameObject("chapterPoint");
        for (int i = 1; i <= 8; i++)
        {
            UiKit.Build(dots, "point_" + i + ":Image");
        }
        dots.AddComponent<LevelPointManager>();
        LevelCanvasManager level = canvas.AddComponent<LevelCanvasManager>();
        Assert.NotNull(canvas.transform.Find("background/StarAward"));

        canvas.transform.Find(B + "info").gameObject.SetActive(false);
        canvas.transform.Find(B + "itemBattleButton").gameObject.SetActive(true);
        vp_TargetEvent.Send(canvas.transform, EventName.MAINMENUBACK);
        Assert.False(UiKit.Shown(level, B + "itemChoose"));
        Assert.False(UiKit.Shown(level, B + "itemBattleButton"));
        Assert.True(UiKit.Shown(level, B + "info"));
        Assert.True(UiKit.Shown(level, B + "unlockInfo"));

        DirectionButtonEvent arrows = canvas.transform.Find("background/arrows").gameObject.AddComponent<DirectionButtonEvent>();
        Button left = canvas.transform.Find("background/arrows/leftButton").GetComponent<Button>();
        Button right = canvas.transform.Find("background/arrows/rightButton").GetComponent<Button>();
        arrows.setPageStatus(8, 40);
        Assert.Equal(7, arrows.getCurrentPage());
        Assert.Equal(-438 - 875 * 7, maps.transform.localPosition.x);
        Assert.False(right.interactable);
        Assert.True(left.interactable);
        arrows.setPageStatus(1, 2);
        Assert.Equal(-438, maps.transform.localPosition.x);
        Assert.False(left.interactable);
        Assert.True(right.interactable);
        arrows.setPageStatus(4, 20);
        Assert.True(left.interactable && right.interactable);
    }
}

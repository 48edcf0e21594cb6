using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The star-limit break notice (UIBreakSuccess): it tells the gun's new highest star from wpn_star.txt, then lights the
// stars up to the gun's star, shows the rest dark up to the highest star and hides those beyond; close hides it.
public class BreakSuccessBoardTests
{
    [Fact]
    public void ShowsTheNewHighestStarAndLightsTheGunsStars()
    {
        EngineLoop.Reset();
        GameObject go = Build(new GameObject("BreakSuccess"), "BreakSuccess/weaponImage:Image", "BreakSuccess/closeButton:Button",
            "BreakSuccess/closeButton/Image:Image", "BreakSuccess/content:Text");
        Image[] stars = new Image[8];
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = Scenes.Child(go, "BreakSuccess/start/s" + i).AddComponent<Image>();
        }
        Sprite bright = Sprite.Create(new Texture2D(), new Rect(0, 0, 1, 1), Vector2.zero);
        Sprite dark = Sprite.Create(new Texture2D(), new Rect(0, 0, 1, 1), Vector2.zero);
        stars[1].sprite = bright;
        stars[7].sprite = dark;
        UIBreakSuccess board = go.AddComponent<UIBreakSuccess>();
        go.SetActive(false);

        board.ShowBoard(new ST_WEAPON(), new ST_WEAPON { ID = "1101", Star = 3, PicName = "wpn_icon_1101" });
        Assert.True(go.activeSelf);
        Assert.Equal("枪械最高星级升为5星", Text(board, "BreakSuccess/content"));
        Assert.All(stars, s => Assert.False(s.gameObject.activeSelf));
        EngineLoop.RunFrames(60);
        for (int i = 0; i < stars.Length; i++)
        {
            Assert.Equal(i <= 5, stars[i].gameObject.activeSelf);
            Assert.Same(i < 3 ? bright : dark, stars[i].sprite);
        }

        Press(board, "BreakSuccess/closeButton");
        Assert.False(go.activeSelf);
    }
}

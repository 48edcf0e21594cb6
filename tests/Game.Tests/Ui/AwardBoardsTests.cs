using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The reward boards: the ten-reward board grants and lists what it shows; the award board grants only when asked.
public class AwardBoardsTests
{
    static GameDefine.ObjectInfo Gold(int n)
    {
        var info = new GameDefine.ObjectInfo();
        info.objectType = GameDefine.EN_ObjectType.ObjectGold;
        info.objectNum = n;
        return info;
    }

    [Fact]
    public void TenAwardBoardListsAndGrantsTheRewards()
    {
        EngineLoop.Reset();
        const string grid = "Board/Background/info/Grid/";
        GameObject root = ScreenKit.Build(new GameObject("TenAwardBoard"), "Board/Background/info/GetButton:Button",
            "Board/Background/info/TitleText:Text", grid + "a/Icon:Image", grid + "a/NumText:Text", grid + "b/Icon:Image", grid + "b/NumText:Text");
        Scenes.Child(root, grid + "a").AddComponent<TenAwardItem>();
        Scenes.Child(root, grid + "b").AddComponent<TenAwardItem>();
        var board = root.AddComponent<TenAwardUI>();
        int gold = PlayerDataManager.GetInstance().GoldMoney;
        board.ShowAward(new List<GameDefine.ObjectInfo> { Gold(30) }, "won", 1);
        Assert.Equal("won", ScreenKit.Get<Text>(board, "Board/Background/info/TitleText").text);
        Assert.Equal("x30", ScreenKit.Get<Text>(board, grid + "a/NumText").text);
        Assert.False(board.transform.Find(grid + "b").gameObject.activeSelf);
        Assert.Equal(gold + 30, (int)PlayerDataManager.GetInstance().GoldMoney);
    }

    [Fact]
    public void AwardBoardGrantsOnGetOnlyAndClosesOnItsButton()
    {
        EngineLoop.Reset();
        var board = ScreenKit.Open<AwardUI>("Board/Background/info/TitleText:Text", "Board/Background/info/Image:Image",
            "Board/Background/info/GetButton:Button", "Board/Background/info/PhoneTip");
        int gold = PlayerDataManager.GetInstance().GoldMoney;
        board.ShowAward(new[] { Gold(5) }, "gold*5", "z_gold", 1);
        board.Show();
        Assert.Equal(gold, (int)PlayerDataManager.GetInstance().GoldMoney);
        board.Get();
        Assert.Equal(gold + 5, (int)PlayerDataManager.GetInstance().GoldMoney);
        Assert.Equal("gold*5", ScreenKit.Get<Text>(board, "Board/Background/info/TitleText").text);
        ScreenKit.Press(board, "Board/Background/info/GetButton");
        Assert.False(board.gameObject.activeSelf);
    }
}

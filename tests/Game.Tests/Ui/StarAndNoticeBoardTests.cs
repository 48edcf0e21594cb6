using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Boards: the star-up success board compares the old and new weapon values and lights the new star count;
// the urgent notice shows the server's notice, "don't remind" saves the choice, confirming closes it.
public class StarAndNoticeBoardTests
{
    [Fact]
    public void StarSuccessBoardComparesTheValuesAndLightsTheNewStars()
    {
        EngineLoop.Reset();
        const string p = "StarSuccess/";
        GameObject root = UiKit.Build(new GameObject("StarSuccessBoard"), p + "Star/curText:Text", p + "Star/nextText:Text",
            p + "weaponImage:Image", p + "closeButton:Button", p + "closeButton/Image:Image");
        foreach (string v in new[] { "CE", "Attack", "Penetrate", "Crit", "FireRate", "MagazineSize", "ReloadSpeed", "Accuracy", "Recoil" })
        {
            UiKit.Build(root, p + "PanelAll/" + v + "/Text:Text", p + "PanelAll/" + v + "/nextText:Text");
        }
        for (int i = 1; i <= 5; i++)
        {
            UiKit.Build(root, p + "start/s" + i + ":Image");
        }
        var board = root.AddComponent<UIStarSuccess>();
        root.SetActive(false);
        var st = new ST_WEAPON { Star = 2, CE = 100, Attack = 20, Penetrate = 0.1f, Crit = 0.05f };
        var nst = new ST_WEAPON { Star = 3, CE = 150, Attack = 30, Penetrate = 0.25f, Crit = 0.5f };
        board.ShowBoard(st, nst, new ST_WEAPON { Star = 2, PicName = "gun" });
        Assert.True(root.activeSelf);
        Assert.Equal("2", UiKit.Text(board, p + "Star/curText"));
        Assert.Equal("3", UiKit.Text(board, p + "Star/nextText"));
        Assert.Equal("100", UiKit.Text(board, p + "PanelAll/CE/Text"));
        Assert.Equal("150", UiKit.Text(board, p + "PanelAll/CE/nextText"));
        Assert.Equal("30", UiKit.Text(board, p + "PanelAll/Attack/nextText"));
        Assert.Equal("10.00%", UiKit.Text(board, p + "PanelAll/Penetrate/Text"));
        Assert.Equal("50.00%", UiKit.Text(board, p + "PanelAll/Crit/nextText"));
        Assert.False(UiKit.Shown(board, p + "start/s1"));
        EngineLoop.RunFrames(5);
        for (int i = 1; i <= 5; i++)
        {
            Assert.Equal(i <= 3, UiKit.Shown(board, p + "start/s" + i));
        }
        UiKit.Press(board, p + "closeButton");
        Assert.False(root.activeSelf);
    }

    [Fact]
    public void UrgentNoticeShowsTheNoticeSavesDontRemindAndConfirmCloses()
    {
        EngineLoop.Reset();
        const string p = "curUi/panelBg/shopSuccess/";
        GameObject root = UiKit.Build(new GameObject("UrgentNoticeBoard"), p + "Comfrim:Button", p + "Image/NoticeContent:Text",
            p + "contenttitle/TitleText:Text", p + "neverRemind/IsselectB:Button", p + "neverRemind/IsselectB/IsImg:Image",
            p + "neverRemind/IsselectB/NeverImg:Image");
        SaveManager.Instance.SetSelectNotice(true);
        UrgentNoticeMaanger.Internals.isComfrim = false;
        var board = root.AddComponent<UrgentNoticeBoard>();
        board.zAwake(new UrgentNoticeMaanger.UrgentNoticeInfoStruct { title = "Server", content = "Maintenance", isShow = true });
        Assert.Equal("Server", UiKit.Text(board, p + "contenttitle/TitleText"));
        Assert.Equal("Maintenance", UiKit.Text(board, p + "Image/NoticeContent"));
        Assert.True(UiKit.Shown(board, p + "Comfrim"));
        Assert.True(UiKit.Shown(board, p + "neverRemind/IsselectB/NeverImg"));
        Assert.False(UiKit.Shown(board, p + "neverRemind/IsselectB/IsImg"));
        UiKit.Press(board, p + "neverRemind/IsselectB");
        Assert.False(SaveManager.Instance.GetSelectNotice());
        Assert.Equal(DateTime.Now.Date, SaveManager.Instance.GetSelectNoticeTime().Date);
        Assert.True(UiKit.Shown(board, p + "neverRemind/IsselectB/IsImg"));
        UiKit.Press(board, p + "Comfrim");
        EngineLoop.Step();
        Assert.True(board == null);
        Assert.False(UrgentNoticeMaanger.Internals.isComfrim);
        EngineLoop.RunFrames(35);
        Assert.True(UrgentNoticeMaanger.Internals.isComfrim);
        UrgentNoticeMaanger.Internals.isComfrim = false;
    }
}

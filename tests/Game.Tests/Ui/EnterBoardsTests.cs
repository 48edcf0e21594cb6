using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The boards shown on entering the menu: message window, Migu agreement, notice board.
public class EnterBoardsTests
{
    [Fact]
    public void MessageWindowShowsItsTextAndEachButtonClosesIt()
    {
        EngineLoop.Reset();
        var win = ScreenKit.Open<WindowOnlyMsg>("Root/PanelBg/bg/Close:Button", "Root/PanelBg/bg/Comfrim:Button",
            "Root/PanelBg/bg/Cancel:Button", "Root/PanelBg/bg/contenttitle/Text:Text", "Root/PanelBg/bg/buySuccessText:Text");
        win.SetDialog("hello", "title", false, true);
        Assert.Equal("hello", ScreenKit.Get<Text>(win, "Root/PanelBg/bg/buySuccessText").text);
        Assert.Equal("title", ScreenKit.Get<Text>(win, "Root/PanelBg/bg/contenttitle/Text").text);
        Assert.False(win.transform.Find("Root/PanelBg/bg/Close").gameObject.activeSelf);
        Assert.True(win.transform.Find("Root/PanelBg/bg/Comfrim").gameObject.activeSelf);
        Assert.False(win.transform.Find("Root/PanelBg/bg/Cancel").gameObject.activeSelf);
        ScreenKit.Press(win, "Root/PanelBg/bg/Comfrim");
        Assert.False(win.gameObject.activeSelf);
    }

    [Fact]
    public void MiguAgreementSavesTheAnswer()
    {
        EngineLoop.Reset();
        var board = ScreenKit.Open<MiguAgree>("panelBg/shopSuccess/Sure:Button", "panelBg/shopSuccess/Cancel:Button");
        ScreenKit.Press(board, "panelBg/shopSuccess/Sure");
        Assert.Equal(1, MiguMag.Internals.GetMiguagree());
        Assert.False(board.gameObject.activeSelf);
        board.gameObject.SetActive(true);
        ScreenKit.Press(board, "panelBg/shopSuccess/Cancel");
        Assert.Equal(0, MiguMag.Internals.GetMiguagree());
    }

    [Fact]
    public void NoticeBoardShowsTheNextNoticeAsText()
    {
        EngineLoop.Reset();
        EnterPopMgr.NoticeList.Clear();
        EnterPopMgr.NoticeList.Add(new EnterPopMgr.NoticeData { model = 1, content = "a*b&c" });
        EnterPopMgr.ShowIndex = 0;
        var board = ScreenKit.Open<NoticeBoard>("PanelBg/WordPanel/scrollrect/Info:Text", "PanelBg/PicPanel/Image:Image",
            "PanelBg/WpPanel/scrollrect/Info:Text", "PanelBg/WpPanel/Image:Image", "PanelBg/CloseButton:Button");
        Assert.Equal("a b\nc", ScreenKit.Get<Text>(board, "PanelBg/WordPanel/scrollrect/Info").text);
        Assert.True(board.transform.Find("PanelBg/WordPanel").gameObject.activeSelf);
        Assert.False(board.transform.Find("PanelBg/PicPanel").gameObject.activeSelf);
        Assert.Equal(1, (int)EnterPopMgr.ShowIndex);
    }

    [Fact]
    public void PhoneBoardAsksBeforeQuittingAndCancelReturns()
    {
        EngineLoop.Reset();
        var board = ScreenKit.Open<PhoneBoard>("PanelBg/Main/commitButton:Button", "PanelBg/Main/closeButton:Button",
            "PanelBg/Quit/confirmButton:Button", "PanelBg/Quit/cancelButton:Button", "PanelBg/Main/InputField:InputField",
            "PanelBg/Main/InputField/Text:Text");
        GameObject main = board.transform.Find("PanelBg/Main").gameObject, quit = board.transform.Find("PanelBg/Quit").gameObject;
        Assert.True(GlobalData.PhoneActive);
        Assert.False(quit.activeSelf);
        ScreenKit.Press(board, "PanelBg/Main/closeButton");
        Assert.False(main.activeSelf);
        Assert.True(quit.activeSelf);
        ScreenKit.Press(board, "PanelBg/Quit/cancelButton");
        Assert.True(main.activeSelf);
        Assert.False(quit.activeSelf);
    }
}

using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Small notice boards: the network error board's retry removes the pop-up it sits in and resumes the paused game;
// the exchange notice closes its pop-up from either button; the survey board opens its web page and OK closes it.
public class NoticeBoardsTests
{
    [Fact]
    public void BoardsCloseTheirPopUpsAndTheNetErrorBoardResumesTheGame()
    {
        EngineLoop.Reset();
        typeof(PauseGameManager).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PauseGameManager.Instance().PauseGame();
        GameObject pop = new GameObject("NetErrorBoard");
        NetErrorBoard error = Scenes.Child(pop, "CurUi").AddComponent<NetErrorBoard>();
        Assert.Equal(0f, Time.timeScale);
        error.RemoveSelf();
        Assert.True(pop == null);
        Assert.Equal(1f, Time.timeScale);

        foreach (string button in new[] { "CloseButton", "ConfirmButton" })
        {
            GameObject notice = new GameObject("ExchangeNotice");
            GameObject board = UiKit.Build(Scenes.Child(notice, "Board"), "PanelBg/PicPanel/Image/CloseButton:Button", "PanelBg/PicPanel/Image/ConfirmButton:Button");
            UiKit.Press(board.AddComponent<ExchangeNoticeBoard>(), "PanelBg/PicPanel/Image/" + button);
            EngineLoop.Step();
            Assert.True(notice == null);
        }

        GameObject quest = UiKit.Build(new GameObject("QuestBoard"), "CurUi/PanelBg/shopSuccess/shopSure:Button", "CurUi/PanelBg/shopSuccess/contentbg:Image");
        QuestBoard survey = quest.AddComponent<QuestBoard>();
        Assert.NotNull(quest.GetComponent<UniWebView>());
        UiKit.Press(survey, "CurUi/PanelBg/shopSuccess/shopSure");
        EngineLoop.Step();
        Assert.True(quest == null);
    }
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The battle clock of a mode (PlayTimeCount): it counts the mode's time down, ends the mode at zero and stops there.
public class ModeTimeTests
{
    [Fact]
    public void GoldenClockCountsDownTheTableTimeAndOpensTheGoldenBoard()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Golden1);
        int boards = 0;
        vp_GlobalCallback opened = () => boards++;
        vp_GlobalEvent.Register(EventName.GOLDEN_BOARD, opened);
        GameObject clock = Scenes.Child(new GameObject("SceneUI"), "TimePanel/time");
        Text text = clock.AddComponent<Text>();
        PlayTimeCount count = clock.AddComponent<PlayTimeCount>();
        int time = golden_mode.Instance().getIntById("3", "time");
        EngineLoop.Step();
        Assert.Equal(string.Format("{0} : {1:00}", time / 60, time % 60), text.text);
        Assert.Equal(0, boards);

        EngineLoop.RunFrames(time * 30 + 1);
        Assert.Equal("0 : 00", text.text);
        Assert.Equal(1, boards);
        Assert.Equal(time, count.GetCostTime());

        EngineLoop.RunFrames(5 * 30);
        Assert.Equal("0 : 00", text.text);
        Assert.Equal(1, boards);
        Assert.Equal(time, count.GetCostTime());
        vp_GlobalEvent.Unregister(EventName.GOLDEN_BOARD, opened);
    }
    [Fact]
    public void StartCountDownHidesTheControlsUntilItEnds()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Golden1);
        int ends = 0;
        vp_GlobalCallback ended = () => ends++;
        vp_GlobalEvent.Register(EventName.COUNTDOWNEND, ended);
        GameObject ui = new GameObject("SceneUI");
        GameObject joy = Scenes.Child(ui, "joyStickControl");
        GameObject panel = Scenes.Child(ui, "CountDown");
        Text digits = Scenes.Child(panel, "DigitaFonts").AddComponent<Text>();
        Text says = Scenes.Child(panel, "instructions").AddComponent<Text>();
        panel.AddComponent<CountDownManager>();
        vp_GlobalEvent<float, bool, string>.Send(EventName.COUNTDOWNSTR, 3f, true, "Ready");
        Assert.False(joy.activeSelf);
        Assert.Equal("Ready", says.text);
        EngineLoop.RunFrames(45);
        Assert.Equal("2", digits.text);
        Assert.Equal(0, ends);

        EngineLoop.RunFrames(60);
        Assert.Equal(1, ends);
        Assert.True(joy.activeSelf);
        Assert.False(digits.gameObject.activeSelf);
        vp_GlobalEvent.Unregister(EventName.COUNTDOWNEND, ended);
    }
}

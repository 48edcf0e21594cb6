using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The summer activity board: it opens on the sign-in panel once the server's activity state (its check-in and
// turntable parts) arrives; its two tabs switch
// between sign-in and the lucky wheel; the wheel tab's hint is up while a wheel card is saved; the wheel item
// asks for a spin only with a card.
public class SummerHappyBoardTests
{
    [Fact]
    public void TabsSwitchPanelsAndTheWheelSpinsOnlyWithACard()
    {
        EngineLoop.Reset();
        SaveManager.Instance.saveTurnChange(0);
        const string r = "Canvas/Root/";
        GameObject root = UiKit.Build(new GameObject("Summerhappy"), r + "CloseButton:Button", r + "Group/SigninToggle:Toggle",
            r + "Group/TotalToggle:Toggle", r + "SignInSystem", r + "LuckTurn", r + "Group/SigninToggle/Background/Checkmark/Notice",
            r + "Group/TotalToggle/Notice", "Canvas/RuleInfoPanel/ruleDesc/scrollrect/Text:Text");
        UiKit.TimeRequestIdle();
        GameServerSetting.Url = GameServer.Start();
        Summerhappy board;
        try
        {
            board = root.AddComponent<Summerhappy>();
            for (int i = 0; i < 300 && !UiKit.Shown(board, r + "SignInSystem"); i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            for (int i = 0; i < 10; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
        }
        finally
        {
            GameServer.Stop();
        }
        Assert.True(UiKit.Shown(board, r + "SignInSystem"));
        Assert.False(UiKit.Shown(board, r + "LuckTurn"));
        root.transform.Find(r + "Group/TotalToggle").GetComponent<Toggle>().isOn = true;
        Assert.True(UiKit.Shown(board, r + "LuckTurn"));
        root.transform.Find(r + "Group/SigninToggle").GetComponent<Toggle>().isOn = true;
        Assert.True(UiKit.Shown(board, r + "SignInSystem"));
        Assert.False(UiKit.Shown(board, r + "LuckTurn"));
        SaveManager.Instance.saveTurnChange(2);
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        Assert.True(UiKit.Shown(board, r + "Group/TotalToggle/Notice"));

        GameObject wheel = UiKit.Build(new GameObject("TurnItem"), "Icon:Image");
        wheel.AddComponent<Image>();
        wheel.AddComponent<Button>();
        wheel.AddComponent<TurnItem>();
        int spins = 0;
        vp_GlobalCallback spin = () => spins++;
        vp_GlobalEvent.Register(EventName.SUMMERHAPPY_TURNLUCK, spin);
        wheel.GetComponent<Button>().onClick.Invoke();
        SaveManager.Instance.saveTurnChange(0);
        wheel.GetComponent<Button>().onClick.Invoke();
        vp_GlobalEvent.Unregister(EventName.SUMMERHAPPY_TURNLUCK, spin);
        Assert.Equal(1, spins);
        UiKit.Press(board, r + "CloseButton");
        EngineLoop.Step();
        Assert.True(board == null);
    }
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The daily shortcuts board: the PVP shortcut explains it opens after chapter five (level 25) while locked;
// the turntable shortcut opens the menu's turntable canvas (made once) and closes the board.
public class DayLayoutTests
{
    [Fact]
    public void LockedPvpShortcutExplainsAndTurnShortcutOpensTheTurntable()
    {
        EngineLoop.Reset();
        GameObject dialog = Resources.Load("common/DialogBoard") as GameObject;
        Scenes.Child(dialog, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();
        MainSceneControl main = new GameObject("MainSceneControl").AddComponent<MainSceneControl>();
        main.TurnPrefab = "TurnCanvas";
        MainFunc.TurnCanvas = null;
        int[] states = SaveManager.Instance.ModeGroup[1].LevelStates;
        int old = states[24];
        states[24] = 0;
        const string g = "Root/Background/ScrollRect/Grid/";
        GameObject root = new GameObject("UILayourDay");
        foreach (string shortcut in new[] { "GotoPvP", "GotoShopGun", "GotoTurn", "GotoShopDiamond" })
        {
            UiKit.Build(root, g + shortcut + "/Button:Button", g + shortcut + "/Select:Button");
        }
        var board = root.AddComponent<UILayourDay>();
        UiKit.Press(board, g + "GotoPvP/Button");
        states[24] = old;
        Text said = PopUiManager.GetInstance().CreatePopUI("common/DialogBoard").transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>();
        Assert.Equal("通关第五章解锁", said.text);
        Assert.True(root.activeSelf);
        UiKit.Press(board, g + "GotoTurn/Select");
        GameObject turn = MainFunc.TurnCanvas;
        Assert.NotNull(turn);
        Assert.True(turn.activeSelf);
        Assert.False(root.activeSelf);
        turn.SetActive(false);
        root.SetActive(true);
        UiKit.Press(board, g + "GotoTurn/Button");
        Assert.Same(turn, MainFunc.TurnCanvas);
        Assert.True(turn.activeSelf);
        MainFunc.TurnCanvas = null;
    }
}

using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Small pop boards: the plunder result names the robbed debris and count, its close button runs the caller's
// callback and removes the board; the drone board pauses the battle while open and clears its flag when removed; the
// PVP loading row shows the opponent's division only in match mode.
public class SmallBoardsMenuTests
{
    [Fact]
    public void PlunderBoardNamesTheRobbedDebrisAndCloses()
    {
        EngineLoop.Reset();
        GameObject root = UiKit.Build(new GameObject("PlunderSuccessBoard"), "PlunderSuccess/ItemImage:Image", "PlunderSuccess/CloseButton:Button",
            "PlunderSuccess/NameText:Text");
        var board = root.AddComponent<PlunderSuccessBoard>();
        bool closed = false;
        board.SetUIData(new pvp.RobInfo { id = 101, num = 3 }, () => closed = true);
        Assert.Equal(GunDebris.Instance().getById("101", "name") + "*3", UiKit.Text(board, "PlunderSuccess/NameText"));
        UiKit.Press(board, "PlunderSuccess/CloseButton");
        Assert.True(closed);
        Assert.True(root == null);
    }

    [Fact]
    public void DroneBoardPausesTheBattleUntilRemoved()
    {
        EngineLoop.Reset();
        typeof(PauseGameManager).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        string scene = GlobalLevelData.Instance.m_curScene;
        GlobalLevelData.Instance.m_curScene = "PlayScene_";
        GlobalData.m_showDroneBoard = true;
        GameObject pop = new GameObject("DroneBoardPop");
        GameObject root = Scenes.Child(pop, "DroneBoard");
        Scenes.Child(root, "PanelBg").AddComponent<Animation>();
        root.SetActive(false);
        var board = root.AddComponent<DroneBoard>();
        root.SetActive(true);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(root.transform.Find("PanelBg").GetComponent<Animation>().enabled);
        board.RemoveSelf();
        Assert.Equal(1f, Time.timeScale);
        Assert.False((bool)GlobalData.m_showDroneBoard);
        Assert.True(pop == null);
        GlobalLevelData.Instance.m_curScene = scene;
    }

    [Fact]
    public void LoadingRowShowsTheDivisionOnlyInMatchMode()
    {
        EngineLoop.Reset();
        PvpManager.PVP_MODE mode = PvpManager.CurPvpMode;
        GameObject root = UiKit.Build(new GameObject("UserInfoItem"), "Name:Text", "CombatPower:Text", "weaponsico:Image");
        var row = root.AddComponent<LoadingpvpUserInfoItem>();
        PvpManager.CurPvpMode = PvpManager.PVP_MODE.Match;
        row.ShowUpdate("rival", PVP_points_online.Instance().getIntById("2", "total_points"), "1");
        Assert.Equal("rival", UiKit.Text(row, "Name"));
        Assert.True(UiKit.Shown(row, "CombatPower"));
        Assert.Equal(PVP_points_online.Instance().getById("2", "Division"), UiKit.Text(row, "CombatPower"));
        PvpManager.CurPvpMode = PvpManager.PVP_MODE.Robot;
        row.ShowUpdate("other", 2, "1");
        Assert.False(UiKit.Shown(row, "CombatPower"));
        PvpManager.CurPvpMode = mode;
    }
}

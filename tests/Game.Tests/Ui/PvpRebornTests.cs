using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The battle's revive offer: it counts nine seconds down and then closes and shows the mode's end board (the
// endless board in endless mode); while a revive purchase is pending the count stops, the buy-state answer frees
// it (counting a revive, the overdue second at once); a revive bought elsewhere closes the offer and revives.
public class PvpRebornTests
{
    static GameObject Open()
    {
        GameObject canvas = new GameObject("UIPVPReborn");
        GameObject go = Scenes.Child(canvas, "CurUi");
        Scenes.Child(go, "PanelBg/ImageBg/rebornClock/clockTime").AddComponent<Text>();
        Scenes.Child(go, "PanelBg/ImageBg/ButtonReborn").AddComponent<Button>();
        Scenes.Child(go, "PanelBg/ImageBg/ButtonEnd").AddComponent<Button>();
        go.AddComponent<UIPVPReborn>();
        EngineLoop.Step();
        return canvas;
    }

    static void Wait(float seconds)
    {
        float end = Time.realtimeSinceStartup + seconds;
        while (Time.realtimeSinceStartup < end)
        {
            EngineLoop.Step();
        }
    }

    [Fact]
    public void CountsDownToTheEndBoardPausesWhileBuyingAndRevives()
    {
        EngineLoop.Reset();
        EN_MODETYPE mode = GlobalLevelData.Instance.CurModeType;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Infinite);
        new GameObject("BattleUI").AddComponent<BattleUIManager>();
        int endBoards = 0, revives = 0;
        vp_GlobalCallback onEnd = () => endBoards++;
        vp_GlobalCallback onRevive = () => revives++;
        vp_GlobalEvent.Register(EventName.ENDLESS_BOARD, onEnd);
        vp_GlobalEvent.Register(EventName.RESURGENCE, onRevive);
        try
        {
            GameObject canvas = Open();
            Text clock = canvas.transform.Find("CurUi/PanelBg/ImageBg/rebornClock/clockTime").GetComponent<Text>();
            Assert.Equal("0 0 : 0 9 自动关闭", clock.text);
            Wait(1.05f);
            Assert.Equal("0 0 : 0 8 自动关闭", clock.text);
            Wait(8.1f);
            Assert.True(canvas == null);
            Assert.Equal(1, endBoards);

            canvas = Open();
            UIPVPReborn reborn = canvas.GetComponentInChildren<UIPVPReborn>();
            clock = canvas.transform.Find("CurUi/PanelBg/ImageBg/rebornClock/clockTime").GetComponent<Text>();
            reborn.m_isBuyIng = true;
            Wait(2.1f);
            Assert.Equal("0 0 : 0 9 自动关闭", clock.text);
            int count = GameStatistics.PlayerRebornCount;
            vp_GlobalEvent.Send(EventName.BUYSTATE);
            Assert.False(reborn.m_isBuyIng);
            Assert.Equal(count + 1, GameStatistics.PlayerRebornCount);
            EngineLoop.Step();
            Assert.Equal("0 0 : 0 8 自动关闭", clock.text);

            PopUiManager.GetInstance().m_isReborn = true;
            EngineLoop.Step();
            Assert.True(canvas == null);
            Assert.Equal(1, revives);
            Assert.False(PopUiManager.GetInstance().m_isReborn);
        }
        finally
        {
            vp_GlobalEvent.Unregister(EventName.ENDLESS_BOARD, onEnd);
            vp_GlobalEvent.Unregister(EventName.RESURGENCE, onRevive);
            GlobalLevelData.Instance.SetModeType(mode);
        }
    }
}

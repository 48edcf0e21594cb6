using System.Threading;
using UnityEngine;
using Xunit;

// The mobile month-card board: for each of the common and supreme cards it shows the buy panel until the card is
// bought and the owned-card panel after; a claimed award closes the whole board.
public class MonthCardBoardTests
{
    static GameObject Open()
    {
        GameObject canvas = new GameObject("CmccMonthCardBoard");
        GameObject go = Scenes.Child(canvas, "CurUi");
        foreach (string panel in new[] { "OwnCommonCard", "FirstsupremacyCard", "OwnsupremacyCard", "FirstcommonCard" })
        {
            Scenes.Child(go, panel);
        }
        go.AddComponent<CmccMonthCardBoard>();
        GlobalData.isCurrentTime = false;
        for (int i = 0; i < 300 && !GlobalData.isCurrentTime; i++)
        {
            Thread.Sleep(10);
            EngineLoop.Step();
        }
        return go;
    }

    static bool Shown(GameObject go, string panel)
    {
        return go.transform.Find(panel).gameObject.activeSelf;
    }

    [Fact]
    public void BuyOrOwnedPanelPerCardAndAClaimCloses()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            MonthCardMag cards = MonthCardMag.Internals;
            cards.SetCommonCmcc(0);
            cards.SetSupremacyCmcc(0);
            GameObject go = Open();
            Assert.True(Shown(go, "FirstcommonCard") && Shown(go, "FirstsupremacyCard"));
            Assert.False(Shown(go, "OwnCommonCard") || Shown(go, "OwnsupremacyCard"));

            cards.SetSupremacyCmcc(1);
            go = Open();
            Assert.True(Shown(go, "FirstcommonCard") && Shown(go, "OwnsupremacyCard"));
            Assert.False(Shown(go, "OwnCommonCard") || Shown(go, "FirstsupremacyCard"));

            cards.SetCommonCmcc(1);
            go = Open();
            Assert.True(Shown(go, "OwnCommonCard") && Shown(go, "OwnsupremacyCard"));
            Assert.False(Shown(go, "FirstcommonCard") || Shown(go, "FirstsupremacyCard"));

            GameObject canvas = go.transform.root.gameObject;
            vp_GlobalEvent.Send(EventName.AWARD_SUCCESS);
            EngineLoop.Step();
            Assert.True(canvas == null);
        }
        finally
        {
            MonthCardMag.Internals.SetCommonCmcc(0);
            MonthCardMag.Internals.SetSupremacyCmcc(0);
            GameServer.Stop();
        }
    }
}

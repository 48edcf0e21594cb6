using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The diamond draw confirm board (new-year throw, red envelope): confirm spends the asked diamonds, counts the
// diamond draw, tells the asking screen to draw (and the red envelope to refresh) and closes; cancel only closes.
public class DiamondDrawConfirmTests
{
    [Fact]
    public void ConfirmSpendsDiamondsAndAsksForTheDrawCancelOnlyCloses()
    {
        EngineLoop.Reset();
        GameObject prefab = Resources.Load("common/NewYearsPDBoard") as GameObject;
        Scenes.Child(prefab, "curUi/panelBg/shopSuccess/buySuccessText").AddComponent<Text>();
        Scenes.Child(prefab, "curUi/panelBg/shopSuccess/Comfrim").AddComponent<Button>();
        Scenes.Child(prefab, "curUi/panelBg/shopSuccess/Cancel").AddComponent<Button>();
        prefab.AddComponent<NewYearsPDBoard>();
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.DiamondsChange(800 - (int)player.Diamonds);
        int draws = 0, refreshes = 0;
        vp_GlobalCallback onDraw = () => draws++;
        vp_GlobalCallback onRefresh = () => refreshes++;
        vp_GlobalEvent.Register(EventName.REDENVELOPDIAMOND, onDraw);
        vp_GlobalEvent.Register(EventName.REDREFRESHDIAMOND, onRefresh);
        try
        {
            PopUiManager pop = PopUiManager.GetInstance();
            pop.ShowNewYearPDUI("是否消耗500钻石抢红包?", 500, EventName.REDENVELOPDIAMOND, DataReportManager.EN_ITEMBUY.ITEM_REDENVELOP);
            GameObject board = pop.CreatePopUI("common/NewYearsPDBoard");
            Assert.Equal("是否消耗500钻石抢红包?", board.transform.Find("curUi/panelBg/shopSuccess/buySuccessText").GetComponent<Text>().text);
            board.transform.Find("curUi/panelBg/shopSuccess/Cancel").GetComponent<Button>().onClick.Invoke();
            EngineLoop.Step();
            Assert.True(board == null);
            Assert.Equal(800, (int)player.Diamonds);
            Assert.Equal(0, draws);

            pop.ShowNewYearPDUI("是否消耗500钻石抢红包?", 500, EventName.REDENVELOPDIAMOND, DataReportManager.EN_ITEMBUY.ITEM_REDENVELOP);
            board = pop.CreatePopUI("common/NewYearsPDBoard");
            board.transform.Find("curUi/panelBg/shopSuccess/Comfrim").GetComponent<Button>().onClick.Invoke();
            EngineLoop.Step();
            Assert.True(board == null);
            Assert.Equal(300, (int)player.Diamonds);
            Assert.Equal(1, draws);
            Assert.Equal(1, refreshes);
            Assert.Equal(1, PlayerPrefs.GetInt("DrawButtonDiamond"));
        }
        finally
        {
            vp_GlobalEvent.Unregister(EventName.REDENVELOPDIAMOND, onDraw);
            vp_GlobalEvent.Unregister(EventName.REDREFRESHDIAMOND, onRefresh);
        }
    }
}

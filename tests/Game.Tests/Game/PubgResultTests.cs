using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The battle royale's result board (PUBGresultSuccess): a loss shows "FailText", the lost points ("获得积分:-N") and
// the loss award of the player's chiji_points division (by saved PUBG score), given at once (and once) as gold and honour;
// the exit button goes back to the menu through "loading" and clears the royale's counts.
public class PubgResultTests
{
    [Fact]
    public void LossShowsTheLostPointsAndTheDivisionAwardAndExitGoesToTheMenu()
    {
        EngineLoop.Reset();
        PUBGDataMag.SuccessPUBG = false;
        PUBGDataMag.Instance.MyPUBGEndFightStruct._defeatScore = 5;
        PUBGDataMag.Instance.TotalDieNum = 4;
        SaveManager.Instance.SetPUBGScore(2);
        int gold = PlayerDataManager.GetInstance().GoldMoney;
        float honor = CurrencyManager.Instance.Honor;
        GameObject board = new GameObject("PUBGresult");
        board.AddComponent<RectTransform>();
        UiKit.Build(board, "ExitButtonFirst:Button", "GetSorce:Text", "Amin/SucessText", "Amin/FailText");
        for (int i = 1; i <= 3; i++)
        {
            string item = "AwardPanel/grid/pvpAward" + i + "/";
            UiKit.Build(board, item + "Icon:Image", item + "Num:Text", item + "Name:Text");
            board.transform.Find(item).gameObject.AddComponent<PvpVictoryItem>();
        }
        PUBGresultSuccess result = board.AddComponent<PUBGresultSuccess>();
        new GameObject("joyStickControl").AddComponent<BattleUIManager>();

        Assert.Equal(gold + chiji_points.Instance().getIntById("1", "gold_failed"), (int)PlayerDataManager.GetInstance().GoldMoney);
        Assert.True(UiKit.Shown(result, "Amin/FailText"));
        Assert.False(UiKit.Shown(result, "Amin/SucessText"));
        Assert.Equal("获得积分:-5", UiKit.Text(result, "GetSorce"));
        Assert.Equal("金币", UiKit.Text(result, "AwardPanel/grid/pvpAward1/Name"));
        Assert.Equal(chiji_points.Instance().getById("1", "gold_failed"), UiKit.Text(result, "AwardPanel/grid/pvpAward1/Num"));
        Assert.Equal("荣誉币", UiKit.Text(result, "AwardPanel/grid/pvpAward2/Name"));
        Assert.Equal(chiji_points.Instance().getById("1", "hornor_failed"), UiKit.Text(result, "AwardPanel/grid/pvpAward2/Num"));
        EngineLoop.RunFrames(15);
        Assert.Equal(gold + chiji_points.Instance().getIntById("1", "gold_failed"), (int)PlayerDataManager.GetInstance().GoldMoney);
        Assert.Equal(honor + chiji_points.Instance().getIntById("1", "hornor_failed"), (float)CurrencyManager.Instance.Honor);

        UiKit.Press(result, "ExitButtonFirst");
        EngineLoop.Step();
        Assert.Equal("loading", EngineLoop.LoadedScene);
        Assert.Equal("MenuScene", GlobalLevelData.Instance.m_nextScene);
        Assert.Equal(0, (int)PUBGDataMag.Instance.TotalDieNum);
    }

}

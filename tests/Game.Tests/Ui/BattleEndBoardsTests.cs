using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// Boards at the end of a fight. Endless (SucessBoardManager2): it slides in 578 to the left, shows the endless
// score, head kills, best combo, the diamonds and one row per item dropped (no VIP row without VIP), shows its
// title effect at 0.5 s and at 1.5 s pays the diamonds and the dropped items, then enables its buttons. PVP
// (SucessBoardPvpManager): it shows the gold dropped and the fight time (mm:ss), counts one PVP play, and at 1.5 s
// pays the gold dropped, then enables "exit". PVE (PveEndBoard): it shows the won or lost half and two seconds
// later gives way to the PVE victory board.
public class BattleEndBoardsTests
{
    static void Drops(int diamonds, int gold)
    {
        ItemManager.instance.initItems();
        VipManage.GetInstance().SetIsBuyVip(false);
        DropItemDataManger.Instance.ClearItemNum();
        DropItemDataManger.Instance.AddDropItemNumByType(DropItemDataManger.EN_DropItemType.e_diamond, diamonds);
        DropItemDataManger.Instance.AddDropRealItemNumByType(99999, gold);
    }

    [Fact]
    public void EndlessBoardShowsScoreAndDropsThenPaysThem()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        Drops(3, 40);
        GlobalLevelData.Instance.SetScrollLevelCount(0);
        new GameObject("Endless").AddComponent<EndlessCalculation>();
        vp_GlobalEvent<int>.Send(EventName.SETSCORE, 1234);
        GameObject row = Resources.Load("common/SucDropItem") as GameObject;
        Build(row, "icon:Image", "iconbg:Image", "name:Text", "num:Text");
        int diamonds = (int)PlayerDataManager.GetInstance().Diamonds;
        int items = ItemManager.instance.getItemNumById(99999);

        GameObject go = Build(new GameObject("SucessBoard"), "endCounts/allCount:Text", "endCounts/headCount:Text",
            "endCounts/comboMax:Text", "endCounts/vipPercent:Text", "passImg/goldImg/coin_value:Text",
            "passImg/diamondImg/diamond_value:Text", "passImg/goldImg/goldPercent/vipValue:Text",
            "passImg/diamondImg/dimondPercent/vipValue:Text", "ok:Button", "repeat:Button", "sucess_ScrollP/sucess_ScrollZ", "Amin");
        go.AddComponent<AudioSource>();
        go.transform.Find("Amin").gameObject.SetActive(false);
        go.AddComponent<SucessBoardManager2>();
        EngineLoop.Step();

        Assert.Equal("1234", Text(go.transform, "endCounts/allCount"));
        Assert.Equal("要害消灭 : 0", Text(go.transform, "endCounts/headCount"));
        Assert.Equal("0", Text(go.transform, "passImg/goldImg/coin_value"));
        Assert.Equal("3", Text(go.transform, "passImg/diamondImg/diamond_value"));
        Assert.False(Shown(go.transform, "endCounts/vipPercent"));
        Assert.False(Shown(go.transform, "passImg/goldImg/goldPercent"));
        Transform scroll = go.transform.Find("sucess_ScrollP/sucess_ScrollZ");
        Assert.Equal(1, scroll.childCount);
        Assert.Equal("40", scroll.GetChild(0).Find("num").GetComponent<Text>().text);
        Assert.Equal(new Vector2(100, 120), ((RectTransform)scroll).sizeDelta);

        EngineLoop.RunFrames(16);
        Assert.True(Shown(go.transform, "Amin"));
        Assert.Equal(-578f, ((RectTransform)go.transform).anchoredPosition3D.x, 2);
        Assert.Equal(diamonds, (int)PlayerDataManager.GetInstance().Diamonds);
        EngineLoop.RunFrames(30);
        Assert.Equal(diamonds + 3, (int)PlayerDataManager.GetInstance().Diamonds);
        Assert.Equal(items + 40, ItemManager.instance.getItemNumById(99999));
        Assert.True(go.transform.Find("ok").GetComponent<Button>().interactable);
        Assert.True(go.transform.Find("repeat").GetComponent<Button>().interactable);
    }

    [Fact]
    public void PvpBoardShowsGoldAndTimeThenPaysTheGold()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        Drops(0, 60);
        GameStatistics.setCostTime(125);
        new GameObject("Endless").AddComponent<EndlessCalculation>();
        PlayerData data = new GameObject("Player").AddComponent<PlayerData>();
        data.HeroData1 = new HeroData();
        vp_GlobalCallbackReturn<PlayerData> getData = () => data;
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, getData);
        int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
        try
        {
            GameObject go = Build(new GameObject("PvpSucess"), "endCounts/headCount:Text", "endCounts/comboMax:Text",
                "endCounts/goldImg/coin_value:Text", "endCounts/honorImg/honor_value:Text", "endCounts/Integral/IntegralNum:Text",
                "endCounts/time/UseTimeNum:Text", "endCounts/exp/ExpNum:Text", "endCounts/DeductedNotice:Text", "exit:Button");
            go.AddComponent<AudioSource>();
            go.AddComponent<SucessBoardPvpManager>();
            Button exit = go.transform.Find("exit").GetComponent<Button>();

            Assert.Equal("60", Text(go.transform, "endCounts/goldImg/coin_value"));
            Assert.Equal("02:05", Text(go.transform, "endCounts/time/UseTimeNum"));
            Assert.Equal("最大连续消灭 : 0", Text(go.transform, "endCounts/comboMax"));
            Assert.Equal(1, SaveManager.Instance.GetPlayCounts("maxPvp1"));
            Assert.False(exit.interactable);
            EngineLoop.RunFrames(50);
            Assert.Equal(gold + 60, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.True(exit.interactable);
        }
        finally
        {
            vp_GlobalEventReturn<PlayerData>.Unregister(EventName.GETPLAYERDATA, getData);
            GameStatistics.setCostTime(0);
        }
    }

    [Fact]
    public void PveEndBoardGivesWayToTheVictoryBoardAfterTwoSeconds()
    {
        EngineLoop.Reset();
        (Resources.Load("common/PveVictoryBoard") as GameObject).name = "PveVictoryBoard";
        GameObject go = Build(new GameObject("PveEnd"), "Success", "Fail");
        PveEndBoard board = go.AddComponent<PveEndBoard>();
        board.Init(false);
        Assert.False(Shown(board, "Success"));
        Assert.True(Shown(board, "Fail"));
        EngineLoop.RunFrames(55);
        Assert.True(go.activeSelf);
        Assert.Null(GameObject.Find("PveVictoryBoard(Clone)"));
        EngineLoop.RunFrames(10);
        Assert.False(go.activeSelf);
        Assert.NotNull(GameObject.Find("PveVictoryBoard(Clone)"));
    }
}

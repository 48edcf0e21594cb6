using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The Christmas (cat and dog) board (CatDogUI): it shows the saved score, the day's runs left, "ended" when the
// activity is not open, and one prize cell per exchange the server sent (read by CatDagMag). A player-data refresh
// clears its shop list, which is CatDagMag's own list, so the exchanges are gone and no cell is added again (as
// the game does). Help opens and closes; a time conflict disables "start"; a failed time ask leaves "start" working.
public class CatDogScreenTests
{
    static pvp.NewCollectActiveInfo.ExchangeInfo Exchange(int id, int gold, int cost)
    {
        var info = new pvp.NewCollectActiveInfo.ExchangeInfo { id = id };
        info.goods_list.Add(new pvp.GoodsInfo { id = 0, type = (int)GameDefine.EN_ObjectType.ObjectGold, num = gold });
        info.cost_element_list.Add(new pvp.GoodsInfo { id = 8200, type = (int)GameDefine.EN_ObjectType.ObjectItem, num = cost });
        return info;
    }

    // The board as the menu opens it, with the children it looks up and its prize cell.
    static CatDogUI Board()
    {
        GameObject go = Build(new GameObject("CatDogBoard"), "panel/background/ShutDown:Button", "panel/explain:Button",
            "panel/start:Button", "explainPanel/bg/back:Button", "panel/TimeInterval/TimeIntervalT:Text",
            "panel/tidemark/integralT :Text", "panel/start/count:Text", "explainPanel/bg/scrollrect/helpInfo:Text");
        GameObject cell = Scenes.Child(go, "panel/scroll/Grid/PrizeItem");
        foreach (string b in new[] { "ChangeBtn", "NotchangeBtn", "HaschangeBtn", "UnlockchangeBtn" })
        {
            Build(cell, b + ":Button");
        }
        Build(cell, "PrizeObjectImg:Image", "titleImg:Image", "titleImg/NameTxt:Text", "RequireImg/RequireMoonTxt:Text");
        cell.AddComponent<ChristmasPrizeItem>();
        cell.SetActive(false);
        return go.AddComponent<CatDogUI>();
    }

    // The board asks the time when it opens; when that ask fails (no server), "start" with no run left (a new save
    // has none before its first day's reset) still asks the time itself and shows the net error board.
    [Fact]
    public void StartAsksTheTimeAfterTheBoardsOwnAskFailed()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        GameServer.Stop();
        int failed = 0;
        Application.LogCallback log = (text, stack, type) =>
        {
            if (text.StartsWith("HTTPRequest") && text.Contains("failed"))
            {
                failed++;
            }
        };
        Application.logMessageReceived += log;
        try
        {
            CatDogUI board = Board();
            StepUntil(() => failed == 1);
            EngineLoop.Step();
            Press(board, "panel/start");
            StepUntil(() => GameObject.Find("NetErrorBoard(Clone)") != null);
            Assert.NotNull(GameObject.Find("NetErrorBoard(Clone)"));
        }
        finally
        {
            Application.logMessageReceived -= log;
            GoldenStatic.emptyRequest();
        }
    }

    [Fact]
    public void BoardListsExchangesAndARefreshEmptiesTheSharedList()
    {
        EngineLoop.Reset();
        SaveManager.Instance.SaveActiveId(20);
        SaveManager.Instance.SaveCatDogScore(70);
        SaveManager.Instance.SaveGoldenTimes(EN_MODETYPE.E_Golden5, 2);
        var collect = new pvp.NewCollectActiveInfo();
        collect.exchange_info_list.Add(Exchange(911, 5000, 40));
        collect.exchange_info_list.Add(Exchange(912, 9000, 90));
        typeof(CatDagMag).GetMethod("SetChristmas", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(CatDagMag.Internals, new object[] { collect });
        try
        {
            CatDogUI board = Board();
            GameObject go = board.gameObject;
            Transform grid = go.transform.Find("panel/scroll/Grid");

            Assert.Equal("我的积分:70", Text(board, "panel/tidemark/integralT "));
            Assert.Equal("今日剩余挑战次数：2", Text(board, "panel/start/count"));
            Assert.Equal("活动已结束", Text(board, "panel/TimeInterval/TimeIntervalT"));
            Assert.False(Shown(board, "explainPanel"));
            Assert.Equal(3, grid.childCount);
            Assert.Equal("5000金币", grid.GetChild(1).Find("titleImg/NameTxt").GetComponent<Text>().text);
            Assert.True(grid.GetChild(1).Find("ChangeBtn").gameObject.activeSelf);
            Assert.Equal("90积分", grid.GetChild(2).Find("RequireImg/RequireMoonTxt").GetComponent<Text>().text);
            Assert.True(grid.GetChild(2).Find("NotchangeBtn").gameObject.activeSelf);

            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
            Assert.Empty(CatDagMag.Internals.GetShopList());
            Assert.Equal(3, grid.childCount);

            Press(board, "panel/explain");
            Assert.True(Shown(board, "explainPanel"));
            Press(board, "explainPanel/bg/back");
            Assert.False(Shown(board, "explainPanel"));
            vp_GlobalEvent.Send(EventName.TIME_CONFLICT);
            Assert.False(go.transform.Find("panel/start").GetComponent<Button>().interactable);
            Object.DestroyImmediate(go);
        }
        finally
        {
            GoldenStatic.emptyRequest();
        }
    }
}

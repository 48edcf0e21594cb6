using System.Collections.Generic;
using pvp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Base robbing screens. The rob screen (BaseRob) lists at most five entries of the rob list and of the robbers
// (BaseRankItem rows), shows the free robs left (none: "0" and no refresh) and switches between the two lists.
// The rob success board (BaseRobSuccessBoard) shows the loot and credits its gold and diamonds; closing it calls
// back. The robbed notice (BaseRobbedNoticeBoard) lists, among the first five robberies, the finished ones the
// player lost (BaseRobbedNoticeItem: robber's name and what was lost); its close button removes the notice.
public class BaseRobTests
{
    static RobBaseInfo Rob(string name, int gold, int state = 0, int result = 1)
    {
        return new RobBaseInfo { name = name, gold = gold, diamond = gold / 10, honor = gold / 100, battle_state = state, battle_result = result };
    }

    [Fact]
    public void RobScreenListsFiveOfEachListAndSwitchesBetweenThem()
    {
        EngineLoop.Reset();
        PlayerDataManager.GetInstance().initPlayerData();
        List<RobBaseInfo> robList = new List<RobBaseInfo>();
        for (int i = 0; i < 6; i++)
        {
            robList.Add(Rob("target" + i, 100 * i));
        }
        BaseManager.Instance.RobListData = robList;
        BaseManager.Instance.RobberData = new List<RobBaseInfo> { Rob("robber", 500) };
        BaseManager.Instance.BaseRobNumber = 0;
        GameObject go = new GameObject("BaseRob");
        go.SetActive(false);
        Text count = Scenes.Child(go, "FreeRob/FreeRobCount").AddComponent<Text>();
        foreach (string name in new[] { "AttackButton", "DefenseButton", "RefreshButton" })
        {
            Scenes.Child(go, name).AddComponent<Image>();
            Scenes.Child(go, name).AddComponent<Button>();
            Scenes.Child(go, name + "/Text").AddComponent<Text>();
        }
        Transform attackGrid = Scenes.Child(go, "AttackScroll/grid").AddComponent<GridLayoutGroup>().transform;
        Transform defenseGrid = Scenes.Child(go, "DefenseScroll/grid").AddComponent<GridLayoutGroup>().transform;
        go.AddComponent<BaseRob>().RankItem = UiKit.BaseRankItem();
        go.SetActive(true);

        Assert.Equal(5, attackGrid.childCount);
        Assert.Equal("target4", attackGrid.GetChild(4).Find("Name").GetComponent<Text>().text);
        Assert.Equal(1, defenseGrid.childCount);
        Assert.Equal("500", defenseGrid.GetChild(0).Find("GoldNum").GetComponent<Text>().text);
        Assert.Equal("0", count.text);
        Assert.False(go.transform.Find("RefreshButton").GetComponent<Button>().interactable);

        go.transform.Find("DefenseButton").GetComponent<Button>().onClick.Invoke();
        Assert.True(defenseGrid.parent.gameObject.activeSelf);
        Assert.False(attackGrid.parent.gameObject.activeSelf);
        Assert.False(count.transform.parent.gameObject.activeSelf);
        go.transform.Find("AttackButton").GetComponent<Button>().onClick.Invoke();
        Assert.True(attackGrid.parent.gameObject.activeSelf);
        Assert.True(count.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void RobSuccessBoardCreditsTheLootAndCallsBackOnClose()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("board");
        Text gold = Scenes.Child(go, "BaseRobSuccess/GoldNum").AddComponent<Text>();
        Text diamond = Scenes.Child(go, "BaseRobSuccess/DiamondNum").AddComponent<Text>();
        Text honor = Scenes.Child(go, "BaseRobSuccess/HonorNum").AddComponent<Text>();
        Button close = Scenes.Child(go, "BaseRobSuccess/CloseButton").AddComponent<Button>();
        BaseRobSuccessBoard board = go.AddComponent<BaseRobSuccessBoard>();
        PlayerDataManager player = PlayerDataManager.GetInstance();
        int goldBefore = player.GoldMoney;
        int diamondsBefore = player.Diamonds;
        bool closed = false;

        board.SetData(Rob("target", 300), () => closed = true);
        Assert.Equal("300", gold.text);
        Assert.Equal("30", diamond.text);
        Assert.Equal("3", honor.text);
        Assert.Equal(goldBefore + 300, (int)player.GoldMoney);
        Assert.Equal(diamondsBefore + 30, (int)player.Diamonds);
        close.onClick.Invoke();
        Assert.True(closed);
        Assert.True(go == null);
    }

    [Fact]
    public void RobbedNoticeListsTheLostRobberiesAmongTheFirstFive()
    {
        EngineLoop.Reset();
        GameObject root = new GameObject("notice");
        GameObject go = Scenes.Child(root, "board");
        Transform grid = Scenes.Child(go, "ContentBG/ScrollRect/Grid").AddComponent<GridLayoutGroup>().transform;
        Button close = Scenes.Child(go, "CloseButton").AddComponent<Button>();
        GameObject item = new GameObject("NoticeItem");
        foreach (string text in new[] { "Name", "GoldLost", "DiamondLost", "HonorLost" })
        {
            Scenes.Child(item, text).AddComponent<Text>();
        }
        item.AddComponent<BaseRobbedNoticeItem>();
        go.AddComponent<BaseRobbedNoticeBoard>().Notice_Item = item;

        List<RobBaseInfo> robbed = new List<RobBaseInfo>
        {
            Rob("a", 100), Rob("fighting", 100, 1), Rob("defended", 100, 0, 0), Rob("b", 200), Rob("c", 300), Rob("late", 400),
        };
        vp_GlobalEvent<List<RobBaseInfo>>.Send(EventName.BASE_ROBBED_NOTICE, robbed);
        Assert.Equal(3, grid.childCount);
        Transform last = grid.GetChild(2);
        Assert.Equal("c", last.Find("Name").GetComponent<Text>().text);
        Assert.Equal("-300", last.Find("GoldLost").GetComponent<Text>().text);
        Assert.Equal("-30", last.Find("DiamondLost").GetComponent<Text>().text);
        Assert.Equal("-3", last.Find("HonorLost").GetComponent<Text>().text);
        close.onClick.Invoke();
        Assert.True(root == null);
    }
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Boss challenge: the game manager keeps the defence from boss_level, the result board shows what is left
// of it (a grid of ten bars), counts the win, and "again" goes back to the loading scene in boss mode.
public class BossChallengeTests
{
    static BossCLGSuccessMgr Board()
    {
        GameObject root = new GameObject("BossCLGSuccess");
        Scenes.Child(root, "Amin/resultSuccess").AddComponent<Image>();
        Scenes.Child(root, "Amin/resultFail").AddComponent<Image>();
        Scenes.Child(root, "DefenceIcon/Value").AddComponent<Text>();
        Scenes.Child(root, "ExitBtn").AddComponent<Button>();
        Scenes.Child(root, "AgainBtn").AddComponent<Button>();
        Scenes.Child(root, "blackground3/itemslot").AddComponent<ItemSlot>();
        for (int i = 0; i < 10; i++)
        {
            Scenes.Child(root, "DefenceIcon/bg/PowerGroup/" + i);
        }
        return root.AddComponent<BossCLGSuccessMgr>();
    }

    [Fact]
    public void WinShowsTheDefenceLeftAndAgainReloadsBossMode()
    {
        EngineLoop.Reset();
        new GameObject("BattleUI").AddComponent<BattleUIManager>();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_BossChallenge);
        GlobalLevelData.Instance.SetScrollLevelCount(0);
        BossCLGGameMgr.Instance.Initial();
        Assert.Equal(10, (int)BossCLGGameMgr.Instance.Max_DefenceValue);
        BossCLGGameMgr.Instance.Current_DefenceValue -= 3;

        BossCLGSuccessMgr board = Board();
        board.SetResult(true);
        Assert.Equal("7", board.transform.Find("DefenceIcon/Value").GetComponent<Text>().text);
        Transform grid = board.transform.Find("DefenceIcon/bg/PowerGroup");
        Assert.True(grid.GetChild(7).gameObject.activeSelf);
        Assert.False(grid.GetChild(8).gameObject.activeSelf);
        Assert.False(BattleUIManager.Instance.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("BCLGWin", 0));
        ItemSlot slot = Assert.Single(board.transform.Find("blackground3").GetComponentsInChildren<ItemSlot>());
        Assert.Equal(GameDefine.EN_ObjectType.ObjectDiamond, slot.m_info.objectType);
        Assert.Equal(10, (int)slot.m_info.objectNum);

        board.Again();
        EngineLoop.Step();
        Assert.Equal("loading", EngineLoop.LoadedScene);
        Assert.True(GlobalLevelData.Instance.IsBossCLG());
        BossCLGGameMgr.Instance.Dispose();
    }

    internal static GameObject Hall()
    {
        GameObject root = new GameObject("BossCLGUI");
        root.SetActive(false);
        foreach (string b in new[] { "Root/RankPanel/connectButton", "Root/NamePanel/RefreshButton", "Root/CreditButton",
            "Root/RuleButton", "Root/MercenaryButton", "Root/RankPanel/SingleStartBTN", "Root/RankPanel/btnbg/MultipleStartBTN",
            "Root/RuleInfoPanel/Background/closeButton" })
        {
            Scenes.Child(root, b).AddComponent<Button>();
        }
        foreach (string t in new[] { "Root/NamePanel/NameText", "Root/RuleInfoPanel/ruleDesc/scrollrect/Text", "Root/RuleInfoPanel/Text" })
        {
            Scenes.Child(root, t).AddComponent<Text>();
        }
        Scenes.Child(root, "Root/RankPanel/rankNeterror");
        Scenes.Child(root, "Root/RankPanel/RankScroll/grid/RankItem");
        root.AddComponent<BossCLGUI>();
        root.SetActive(true);
        return root;
    }

    [Fact]
    public void HallShowsTheRuleAndMultipleStartLoadsTheSecondBossLevel()
    {
        EngineLoop.Reset();
        GameObject hall = Hall();
        Transform rule = hall.transform.Find("Root/RuleInfoPanel");
        Assert.Equal("1.在限定时间内击败首领即可获胜\n2.首领血量降低后会进入狂暴状态\n3.挑战失败不会扣除次数", rule.Find("ruleDesc/scrollrect/Text").GetComponent<Text>().text);
        hall.transform.Find("Root/RuleButton").GetComponent<Button>().onClick.Invoke();
        Assert.True(rule.gameObject.activeSelf);
        rule.Find("Background/closeButton").GetComponent<Button>().onClick.Invoke();
        Assert.False(rule.gameObject.activeSelf);

        hall.transform.Find("Root/RankPanel/btnbg/MultipleStartBTN").GetComponent<Button>().onClick.Invoke();
        EngineLoop.RunFrames(5);
        Assert.Equal("loading", EngineLoop.LoadedScene);
        Assert.True(GlobalLevelData.Instance.IsBossCLG());
        Assert.Equal(1, (int)GlobalLevelData.Instance.GetScrollLevelCount());
    }

    [Fact]
    public void CreditShopGroupsGoodsByTypeAndKeepsTheCredit()
    {
        EngineLoop.Reset();
        CreditGoodsMgr shop = CreditGoodsMgr.Instance;
        shop.GetData();
        Assert.Equal("First aid kit", shop.GetListByType(2)[0].Name);
        Assert.Equal(1, shop.GetListByType(2)[0].SortID);
        Assert.Null(shop.GetListByType(9));
        Assert.Equal(3, shop.GetAllList().Count);
        shop.AddCredit(50);
        shop.AddCredit(-20);
        Assert.Equal(30, (int)shop.GetCreditNum());
    }
}

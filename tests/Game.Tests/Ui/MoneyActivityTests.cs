using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The money activities. Growth fund: after recharging 6 yuan the player joins for 1000 diamonds, then each
// growUp.txt row pays its diamonds once the player reaches its level, one row after another. Wealth plan: each
// WealthActivity.txt row invests its diamond cost and pays back a random amount in its range, until all are
// done. The money activity screen loads what both saved.
public class MoneyActivityTests
{
    static GameObject Template(string name, params string[] texts)
    {
        GameObject holder = new GameObject("prefabs");
        holder.SetActive(false);
        GameObject cell = Scenes.Child(holder, name);
        foreach (string t in texts)
        {
            Scenes.Child(cell, t).AddComponent<Text>();
        }
        return cell;
    }

    static GameObject Board(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        Scenes.Child(go, "growUpCanvas/moneyBoard/Scoll/Content").AddComponent<RectTransform>();
        Scenes.Child(go, "growUpCanvas/moneyBoard/btnImage/enter").AddComponent<Button>();
        Scenes.Child(go, "growUpCanvas/moneyBoard/btnImage/enter_gray").AddComponent<Button>();
        return go;
    }

    static bool Active(Transform t, string path)
    {
        return t.Find(path).gameObject.activeSelf;
    }

    [Fact]
    public void GrowthFundJoinsForDiamondsAndPaysEachLevelOnce()
    {
        EngineLoop.Reset();
        UiKit.GetBoard();
        GrowUpActivity.m_yet_join = 0;
        GrowUpActivity.m_reward_id = 0;
        for (int i = 0; i < GrowUpActivity.m_isGetReward.Length; i++)
        {
            GrowUpActivity.m_isGetReward[i] = 0;
        }
        MoneyActivityChange.m_rmb = 6;
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.DiamondsChange(1500 - (int)player.Diamonds);
        player.initPlayerData();
        player.m_playerData.hero_cur_level = 5;

        GameObject cell = Template("growUpCell", "number", "info");
        Scenes.Child(cell, "enter").AddComponent<Button>();
        Scenes.Child(cell, "enter_gray").AddComponent<Button>();
        Scenes.Child(cell, "enter_gray/enterTextImg_gray");
        Scenes.Child(cell, "enter_gray/enterTextImg_yes");
        cell.AddComponent<GrowUpCell>();
        GameObject go = Board("growUpActivity");
        Scenes.Child(go, "growUpCanvas/moneyBoard/btnImage/enter_gray/enterTextImg");
        Scenes.Child(go, "growUpCanvas/moneyBoard/btnImage/enter_gray/enterTextImg_yes");
        GrowUpActivity fund = go.AddComponent<GrowUpActivity>();
        fund.m_growUpCell = cell;
        go.SetActive(true);
        EngineLoop.Step();

        Transform content = go.transform.Find("growUpCanvas/moneyBoard/Scoll/Content");
        Assert.Equal(3, content.childCount);
        Transform first = content.GetChild(0);
        Transform second = content.GetChild(1);
        Assert.Equal("达到5级即可领取", first.Find("info").GetComponent<Text>().text);
        Assert.Equal("200钻石", second.Find("number").GetComponent<Text>().text);
        Assert.False(Active(first, "enter"));
        Assert.True(Active(go.transform, "growUpCanvas/moneyBoard/btnImage/enter"));

        fund.JoinBtn();
        Assert.Equal(500, (int)player.Diamonds);
        Assert.Equal(1, PlayerPrefs.GetInt("m_yet_join"));
        Assert.True(Active(go.transform, "growUpCanvas/moneyBoard/btnImage/enter_gray/enterTextImg_yes"));
        Assert.True(Active(first, "enter"));
        Assert.False(Active(second, "enter"));

        first.GetComponent<GrowUpCell>().GetReward();
        Assert.Equal(600, (int)player.Diamonds);
        Assert.Equal(1, GrowUpActivity.m_reward_id);
        Assert.False(Active(first, "enter"));
        Assert.True(Active(first, "enter_gray/enterTextImg_yes"));
        Assert.False(Active(second, "enter"));

        GrowUpActivity.m_yet_join = 0;
        GrowUpActivity.m_isGetReward[0] = 0;
        new GameObject("moneyActivity").AddComponent<MoneyActivityChange>();
        Assert.Equal(1, GrowUpActivity.m_yet_join);
        Assert.Equal(1, GrowUpActivity.m_isGetReward[0]);
    }

    [Fact]
    public void WealthPlanInvestsEachRowAndPaysBackUntilAllAreDone()
    {
        EngineLoop.Reset();
        UiKit.GetBoard();
        WealthChange.m_wealthIndex = 0;
        MoneyActivityChange.m_rmb = 6;
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.DiamondsChange(1400 - (int)player.Diamonds);

        GameObject cell = Template("wealthCell", "diamond2", "diamond4");
        GameObject go = Board("wealthActivity");
        foreach (string p in new[] { "btnImage/enter_gray/enterTextImg_gray", "btnImage/enter_gray/enterTextImg_yes",
            "over1", "over2", "getDiamondBG", "noLogBG", "needInvestBG" })
        {
            Scenes.Child(go, "growUpCanvas/moneyBoard/" + p);
        }
        foreach (string t in new[] { "shengyuBG/shengyu", "needConsumeBG/needConsume1", "needConsumeBG/needConsume2",
            "needInvestBG/needInvest", "getDiamondBG/getDiamond" })
        {
            Scenes.Child(go, "growUpCanvas/moneyBoard/" + t).AddComponent<Text>();
        }
        Scenes.Child(go, "growUpCanvas/moneyBoard/needConsumeBG").AddComponent<Image>();
        WealthChange wealth = go.AddComponent<WealthChange>();
        wealth.m_wealthCell = cell;
        go.SetActive(true);
        EngineLoop.Step();

        Transform board = go.transform.Find("growUpCanvas/moneyBoard");
        Assert.Equal("剩余钻石:1400", board.Find("shengyuBG/shengyu").GetComponent<Text>().text);
        Assert.Equal("6", board.Find("needConsumeBG/needConsume2").GetComponent<Text>().text);
        Assert.True(Active(board, "noLogBG"));
        Assert.True(Active(board, "btnImage/enter"));

        wealth.JoinWealth();
        EngineLoop.Step();
        Assert.Equal(1, WealthChange.m_wealthIndex);
        Assert.InRange((int)WealthChange.m_getDiamonds[0], 110, 300);
        Assert.Equal("300", board.Find("getDiamondBG/getDiamond").GetComponent<Text>().text);
        Assert.False(Active(board, "noLogBG"));
        Transform content = board.Find("Scoll/Content");
        Assert.Equal(1, content.childCount);
        Assert.Equal(WealthChange.m_getDiamonds[0].ToString(), content.GetChild(0).Find("diamond4").GetComponent<Text>().text);

        MoneyActivityChange.m_rmb = 98;
        wealth.JoinWealth();
        wealth.JoinWealth();
        Assert.Equal(3, WealthChange.m_wealthIndex);
        Assert.Equal(WealthChange.m_getDiamonds[0] + WealthChange.m_getDiamonds[1] + WealthChange.m_getDiamonds[2], (int)player.Diamonds);
        Assert.True(Active(board, "over1"));
        Assert.True(Active(board, "btnImage/enter_gray/enterTextImg_yes"));
        Assert.Equal(3, PlayerPrefs.GetInt("m_wealthIndex"));
    }
}

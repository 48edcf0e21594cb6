using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lucky-wheel activity screen: the server's turntable info shows the rule, the ticket count (item 7002), one
// wheel cell per jackpot and the draw button of the ticket state; drawing without a ticket opens the ticket gift
// (e_DiamondEnergy) and pauses the game.
public class TurnActTests
{
    [Fact]
    public void TurntableInfoFillsTheWheelAndDrawWithoutTicketOpensTheGift()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("TurnActCanvas");
        Scenes.Child(go, "Root/NumText").AddComponent<Text>();
        Scenes.Child(go, "Root/Rule/scrollrect/RuleText").AddComponent<Text>();
        foreach (string b in new[] { "AwardButtonHave", "AwardButtonNone" })
        {
            Scenes.Child(go, "Root/TurnTable/" + b).AddComponent<Image>();
            Scenes.Child(go, "Root/TurnTable/" + b).AddComponent<Button>();
        }
        Scenes.Child(go, "Root/TurnTable/AwardGrid").AddComponent<SnakeGrid>();
        GameObject cell = Scenes.Child(go, "Root/TurnTable/AwardGrid/TurnActItem");
        cell.AddComponent<Image>();
        Scenes.Child(cell, "NameText").AddComponent<Text>();
        Scenes.Child(cell, "NumText").AddComponent<Text>();
        Scenes.Child(cell, "IconImage").AddComponent<Image>();
        cell.AddComponent<TurnActItem>();
        go.AddComponent<TurnActUI>();

        ItemManager.instance.initItems();
        ItemManager.instance.SetItemNum(7002, 0);
        var info = new pvp.TurntableActiveInfo { rule = "one draw a day" };
        info.jockpots.Add(new pvp.JackpotGoodsInfo { goods_name = "gold", goods_num = 500, surplus_goods_num = 3 });
        info.jockpots.Add(new pvp.JackpotGoodsInfo { goods_name = "phone", is_limited = true, surplus_goods_num = 1 });
        vp_TargetEvent<pvp.TurntableActiveInfo>.Send(go.transform, EventName.REFRESH_TURN_ACT, info);

        Transform grid = go.transform.Find("Root/TurnTable/AwardGrid");
        Assert.Equal("0", go.transform.Find("Root/NumText").GetComponent<Text>().text);
        Assert.Equal("one draw a day", go.transform.Find("Root/Rule/scrollrect/RuleText").GetComponent<Text>().text);
        Assert.Equal(3, grid.childCount);
        Assert.Equal("gold", grid.GetChild(1).GetComponent<TurnActItem>().m_data.goods_name);
        Assert.Equal("phone", grid.GetChild(2).Find("NameText").GetComponent<Text>().text);
        Assert.Equal("剩余数量：1", grid.GetChild(2).Find("NumText").GetComponent<Text>().text);
        Assert.True(go.transform.Find("Root/TurnTable/AwardButtonNone").gameObject.activeSelf);
        Assert.False(go.transform.Find("Root/TurnTable/AwardButtonHave").gameObject.activeSelf);

        go.transform.Find("Root/TurnTable/AwardButtonNone").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(BuyManager.EN_KindType.e_DiamondEnergy, Object.FindObjectOfType<PresentModel>().m_kindType);
        Assert.Equal(0f, Time.timeScale);
        PauseGameManager.Instance().ResumeGame();

        // a refresh with a ticket in hand swaps the draw buttons and keeps the cells
        ItemManager.instance.SetItemNum(7002, 2);
        vp_TargetEvent<pvp.TurntableActiveInfo>.Send(go.transform, EventName.REFRESH_TURN_ACT, info);
        Assert.Equal("2", go.transform.Find("Root/NumText").GetComponent<Text>().text);
        Assert.Equal(3, grid.childCount);
        Assert.True(go.transform.Find("Root/TurnTable/AwardButtonHave").gameObject.activeSelf);
        Assert.False(go.transform.Find("Root/TurnTable/AwardButtonNone").gameObject.activeSelf);
    }
}

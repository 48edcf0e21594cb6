using System.Collections.Generic;
using pvp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The base (async PVP) screens: a rob-record row shows the rob button for the player's attacks (locked without
// rob chances) and, for defences, the defence success, the revenge button or the revenged mark; the finance panel
// shows its level, upgrade cost (red when honor is short) and each sector's speed, limit and fill, max level
// leaving only the max-collect button.
public class BaseRobFinanceTests
{
    static BaseRankItem Row(RobBaseInfo info, bool attack)
    {
        GameObject root = UiKit.Build(new GameObject("BaseRankItem"), "Name:Text", "CombatPower:Text", "HonorNum:Text", "GoldNum:Text",
            "DiamondNum:Text", "RevengeButton:Button", "RobButton:Button", "DefenseSuccess", "Revenged");
        foreach (string hidden in new[] { "RevengeButton", "RobButton", "DefenseSuccess", "Revenged" })
        {
            root.transform.Find(hidden).gameObject.SetActive(false);
        }
        var row = root.AddComponent<BaseRankItem>();
        row.RefreshData(info, attack);
        return row;
    }

    [Fact]
    public void RobRecordRowShowsTheActionOfItsResult()
    {
        EngineLoop.Reset();
        int robs = BaseManager.Instance.BaseRobNumber;
        BaseManager.Instance.BaseRobNumber = 0;
        var attack = Row(new RobBaseInfo { name = "foe", power = 1200, honor = 30, gold = 500, diamond = 2, battle_result = 1 }, true);
        Assert.Equal("foe", UiKit.Text(attack, "Name"));
        Assert.Equal("战斗力：1200", UiKit.Text(attack, "CombatPower"));
        Assert.Equal("500", UiKit.Text(attack, "GoldNum"));
        Assert.True(UiKit.Shown(attack, "RobButton"));
        Assert.False(attack.transform.Find("RobButton").GetComponent<Button>().interactable);
        var held = Row(new RobBaseInfo { name = "a", battle_result = 0 }, false);
        Assert.True(UiKit.Shown(held, "DefenseSuccess"));
        Assert.False(UiKit.Shown(held, "RevengeButton"));
        var lost = Row(new RobBaseInfo { name = "b", battle_result = 1 }, false);
        Assert.True(UiKit.Shown(lost, "RevengeButton"));
        Assert.False(UiKit.Shown(lost, "DefenseSuccess"));
        var avenged = Row(new RobBaseInfo { name = "c", battle_result = 1, battle_state = 1 }, false);
        Assert.True(UiKit.Shown(avenged, "Revenged"));
        Assert.False(UiKit.Shown(avenged, "RevengeButton"));
        BaseManager.Instance.BaseRobNumber = robs;
    }

    static BaseFinance Finance(int level, int cost, List<FinancialInfo> info)
    {
        GameObject root = UiKit.Build(Scenes.Child(new GameObject("BaseCanvas"), "Panel/Finance"), "Image/Level:Text", "UpgradeButton:Button",
            "UpgradeButton/UpgradeCost:Text", "CollectButton:Button", "MaxCollectButton:Button", "CloseButton:Button");
        root.transform.Find("MaxCollectButton").gameObject.SetActive(false);
        foreach (string sector in new[] { "CoinSector", "DiamondSector", "HonorSector" })
        {
            UiKit.Build(root, sector + "/CurLevel:Text", sector + "/NextLevel:Text", sector + "/BaseExpBoard/Exp:Text",
                sector + "/BaseExpBoard/BaseExp:Image").transform.Find(sector).gameObject.AddComponent<BaseFinanceItem>();
        }
        root.SetActive(false);
        var finance = root.AddComponent<BaseFinance>();
        finance.GetData(level, cost, info);
        root.SetActive(true);
        return finance;
    }

    [Fact]
    public void FinancePanelShowsTheSectorsAndMaxLevelOnlyCollects()
    {
        EngineLoop.Reset();
        CurrencyManager.Instance.Init(); // the honor of the new save, not another test's
        int cost = (int)CurrencyManager.Instance.Honor + 100;
        var info = new List<FinancialInfo>
        {
            new FinancialInfo { type = 1, cur_value = 50, cur_speed = 10, cur_max = 200, next_speed = 20, next_max = 400 },
            new FinancialInfo { type = 2, cur_value = 1, cur_speed = 1, cur_max = 4, next_speed = 2, next_max = 8 },
            new FinancialInfo { type = 3, cur_value = 30, cur_speed = 5, cur_max = 60 },
        };
        var finance = Finance(5, cost, info);
        Assert.Equal("等级.5", UiKit.Text(finance, "Image/Level"));
        Assert.Equal(cost.ToString(), UiKit.Text(finance, "UpgradeButton/UpgradeCost"));
        Assert.Equal(new Color(255, 0, 0), finance.transform.Find("UpgradeButton/UpgradeCost").GetComponent<Text>().color);
        Assert.Equal("当前：10黄金/小时，上限：200黄金", UiKit.Text(finance, "CoinSector/CurLevel"));
        Assert.Equal("下级：2钻石/小时，上限：8钻石", UiKit.Text(finance, "DiamondSector/NextLevel"));
        Assert.Equal("50/200", UiKit.Text(finance, "CoinSector/BaseExpBoard/Exp"));
        Assert.Equal(0.25f, finance.transform.Find("CoinSector/BaseExpBoard/BaseExp").GetComponent<Image>().fillAmount);
        Assert.False(UiKit.Shown(finance, "HonorSector/NextLevel"));
        Assert.True(UiKit.Shown(finance, "UpgradeButton"));
        Assert.False(UiKit.Shown(finance, "MaxCollectButton"));
        var max = Finance(10, 0, info);
        Assert.False(UiKit.Shown(max, "UpgradeButton"));
        Assert.False(UiKit.Shown(max, "CollectButton"));
        Assert.True(UiKit.Shown(max, "MaxCollectButton"));
        Assert.Equal(new Color(255, 255, 255), max.transform.Find("UpgradeButton/UpgradeCost").GetComponent<Text>().color);
    }
}

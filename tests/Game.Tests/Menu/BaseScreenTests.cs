using System.Collections.Generic;
using pvp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The PVP base screen becomes the current menu and shows the player's base from BaseManager: name, rank (+1), score,
// win records and rates, base level from its experience with that level's bonuses, each energy stone's level and
// bonus, the upgrade mark only for a stone whose material is enough, and the finance level with its notice while a
// sector holds income; the finance button opens the finance panel (energy buttons shift left) and its close shifts back.
public class BaseScreenTests
{
    [Fact]
    public void BaseScreenShowsTheBaseAndOpensTheFinancePanel()
    {
        EngineLoop.Reset();
        SaveManager.Instance.loadWeaponData();
        PlayerDataManager.GetInstance().initPlayerData();
        BaseManager manager = BaseManager.Instance;
        manager.PlayerInfo = new UserInfo { name = "boss", score = 120, rank = 6, win = 3, failed = 1, rob_max = 4, rob_base_max = 2 };
        var info = new BaseInfo { exp = 150 };
        info.stone_list.Add(new EnergyStone { id = 1, level = 1 });
        info.stone_list.Add(new EnergyStone { id = 2, level = 2 });
        info.stone_cost_list.Add(new EnergyStoneCost { id = 201, type = 4 });
        manager.BaseInfo = info;
        manager.RobListData = new List<RobBaseInfo>();
        manager.RobberData = new List<RobBaseInfo>();
        manager.BaseFinanceInfo = new BaseManager.BaseFinance { Level = 3, LevelUpCost = 100,
            FinancialInfo = new List<FinancialInfo> { new FinancialInfo { type = 1, cur_value = 0 }, new FinancialInfo { type = 2, cur_value = 5 } } };
        ItemManager.instance.initItems();
        ItemManager.instance.SetItemNum(201, 15);
        GameObject menu = new GameObject("MainCanvas");
        MainFunc.m_currentMenu = menu;

        const string b = "Panel/BasePanel/", n = b + "InfoPanel/NamePanel/", d = b + "InfoPanel/DataPanel/", r = "Panel/LogPanel/ReportPanel/";
        const string f = "Panel/FinancePanel/";
        BaseUI ui = UiKit.BaseScreen();
        GameObject root = ui.gameObject;
        root.SetActive(true);

        Assert.Same(root, MainFunc.m_currentMenu);
        Assert.False(menu.activeSelf);
        Assert.Equal("boss", UiKit.Text(ui, n + "Name"));
        Assert.Equal("7", UiKit.Text(ui, b + "DivisionPanel/Rank"));
        Assert.Equal("120", UiKit.Text(ui, b + "DivisionPanel/ScoreText"));
        Assert.Equal("进攻战绩：3胜1负", UiKit.Text(ui, r + "AttackWin"));
        Assert.Equal("胜率：75%", UiKit.Text(ui, r + "AttackWinRatio"));
        Assert.Equal("胜率：0%", UiKit.Text(ui, r + "DefenseWinRatio"));
        Assert.Equal("2", UiKit.Text(ui, n + "BaseLevel"));
        Assert.Equal("+10%", UiKit.Text(ui, d + "BaseAttackBonus"));
        Assert.Equal("+4%", UiKit.Text(ui, d + "EnergyDefenseBonus"));
        Assert.Equal("等级.1", UiKit.Text(ui, "Panel/AttackEnergyButton/Level"));
        Assert.Equal("等级.2", UiKit.Text(ui, "Panel/DefenseEnergyButton/Level"));
        Assert.True(UiKit.Shown(ui, "Panel/AttackEnergyButton/AttackCanUpgrade"));
        Assert.False(UiKit.Shown(ui, "Panel/DefenseEnergyButton/DefenseCanUpgrade"));
        Assert.Equal("LV.3", UiKit.Text(ui, "Panel/FinanceButton/LvText"));
        Assert.True(UiKit.Shown(ui, "Panel/FinanceButton/FinanceNotice"));
        Assert.Equal(3, (int)manager.BaseRobNumber);

        var attack = (RectTransform)root.transform.Find("Panel/AttackEnergyButton");
        float x = attack.anchoredPosition3D.x;
        UiKit.Press(ui, "Panel/FinanceButton");
        Assert.True(UiKit.Shown(ui, "Panel/FinancePanel"));
        Assert.False(UiKit.Shown(ui, "Panel/FinanceButton/FinanceNotice"));
        Assert.Equal(x - 67, attack.anchoredPosition3D.x);
        UiKit.Press(ui, f + "CloseButton");
        Assert.False(UiKit.Shown(ui, "Panel/FinancePanel"));
        Assert.Equal(x, attack.anchoredPosition3D.x);
        root.SetActive(false);
        Object.DestroyImmediate(root);
    }
}

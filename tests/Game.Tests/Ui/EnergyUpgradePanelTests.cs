using System.Collections.Generic;
using pvp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The base's energy-stone upgrade panel (BaseUpgrade): for the attack or defense stone it shows the name, the
// level, this and the next level's text (or "none"), and the material held against the cost (red when short);
// a stone at the top level (cost item -1) shows "max" instead of the material and the upgrade button.
public class EnergyUpgradePanelTests
{
    [Fact]
    public void PanelShowsTheStoneLevelCostAndMax()
    {
        EngineLoop.Reset();
        ItemManager.instance.initItems();
        var costs = new List<EnergyStoneCost> { new EnergyStoneCost { id = 201, type = 4 } };
        BaseManager.Instance.AttackEnergy = new BaseEnergyData();
        BaseManager.Instance.AttackEnergy.SetData(new EnergyStone { id = 1, level = 1 }, costs);
        BaseManager.Instance.DefenseEnergy = new BaseEnergyData();
        BaseManager.Instance.DefenseEnergy.SetData(new EnergyStone { id = 2, level = 3 }, costs);

        GameObject root = new GameObject("BaseUI");
        GameObject go = Build(Scenes.Child(root, "Panel/UpgradePanel"), "ItemImage/Name:Text", "ItemImage/Level:Text",
            "CurText:Text", "NextText:Text", "MaterialImage:Image", "MaterialImage/Num:Text", "MaterialImage/Name:Text",
            "MaterialImage/Image:Image", "UpgradeButton:Button", "CloseButton:Button", "MaxImage", "Text",
            "ItemImage/AttckImage", "ItemImage/DefenseImage");
        BaseUpgrade panel = go.AddComponent<BaseUpgrade>();
        Assert.Equal(BaseManager.EnergyType.AttackEnergy, BaseManager.Instance.BaseEnergyType);

        panel.RefreshEnergyStone(BaseManager.EnergyType.AttackEnergy);
        Assert.Equal("进攻能量器", Text(panel, "ItemImage/Name"));
        Assert.True(Shown(panel, "ItemImage/AttckImage"));
        Assert.False(Shown(panel, "ItemImage/DefenseImage"));
        Assert.Equal("等级.1", Text(panel, "ItemImage/Level"));
        Assert.Equal("当前：Attack +2%", Text(panel, "CurText"));
        Assert.Equal("下一级：Attack +4%", Text(panel, "NextText"));
        Assert.Equal("0/10", Text(panel, "MaterialImage/Num"));
        Assert.Equal(new Color(255, 0, 0), go.transform.Find("MaterialImage/Num").GetComponent<Text>().color);
        Assert.Equal("Upgrade part", Text(panel, "MaterialImage/Name"));
        Assert.False(Shown(panel, "MaxImage"));
        Assert.True(Shown(panel, "UpgradeButton"));

        panel.RefreshEnergyStone(BaseManager.EnergyType.DefenseEnergy);
        Assert.Equal("防御能量器", Text(panel, "ItemImage/Name"));
        Assert.True(Shown(panel, "ItemImage/DefenseImage"));
        Assert.Equal("等级.3", Text(panel, "ItemImage/Level"));
        Assert.Equal("下一级：无", Text(panel, "NextText"));
        Assert.True(Shown(panel, "MaxImage"));
        Assert.False(Shown(panel, "MaterialImage"));
        Assert.False(Shown(panel, "UpgradeButton"));
    }
}

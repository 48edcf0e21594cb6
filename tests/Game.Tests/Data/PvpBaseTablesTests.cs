using System.Collections.Generic;
using pvp;
using UnityEngine;
using Xunit;
using static GameDefine;

// The PVP base from its shipped tables: the base level is the last PVP_base_level row whose experience total
// (0, 100, 300, 600, 1000) is reached, level 5 from 1000 on, and the base bar shows the share of the way to the next
// total; an energy stone's upgrade (BaseEnergyData, as BaseUpgrade takes the server's answer) pays the upgrade parts
// its last level's row asks (10 of item 201) and then asks the new level's cost.
public class PvpBaseTablesTests
{
    [Fact]
    public void BaseLevelFollowsTheExperienceTotals()
    {
        Assert.Equal(1, PVP_PublicMethod.GetBaseLevel(0));
        Assert.Equal(1, PVP_PublicMethod.GetBaseLevel(99));
        Assert.Equal(2, PVP_PublicMethod.GetBaseLevel(100));
        Assert.Equal(5, PVP_PublicMethod.GetBaseLevel(1200));
        Assert.Equal(0.5f, BaseManager.Instance.ImageFillAmount(1, 50));
        Assert.Equal(0.25f, BaseManager.Instance.ImageFillAmount(2, 150));
    }

    [Fact]
    public void StoneUpgradePaysTheLastLevelsParts()
    {
        EngineLoop.Reset();
        ItemManager.instance.initItems();
        AddObjectManager.Instance.AddObjectByObjectInfo(new ObjectInfo { objectId = 201, objectType = EN_ObjectType.ObjectItem, objectNum = 15 }, 50);
        var costs = new List<EnergyStoneCost> { new EnergyStoneCost { id = 201, type = (int)EN_ObjectType.ObjectItem } };
        var stone = new BaseEnergyData();
        stone.SetData(new EnergyStone { id = (int)STONE_ID.STONE_ID_DEF, level = 1 }, costs);
        Assert.Equal("201", stone.EnergyID);
        Assert.Equal(10, stone.CostNum);
        Assert.Equal(15, stone.MaterialNum);

        stone.UpgradeRefresh(new EnergyStone { id = (int)STONE_ID.STONE_ID_DEF, level = 2 }, costs);
        Assert.Equal("202", stone.EnergyID);
        Assert.Equal(20, stone.CostNum);
        Assert.Equal(5, stone.MaterialNum);
        Assert.Equal(5, ItemManager.instance.getItemNumById(201));
    }
}

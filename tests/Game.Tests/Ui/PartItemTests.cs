using UnityEngine;
using Xunit;

// A weapon part cell shows the part's name and marks it upgradable while its level is under 40 and the player
// has its materials and gold; selecting and cancelling light and clear it.
public class PartItemTests
{
    [Fact]
    public void PartCellMarksAnAffordableUpgrade()
    {
        EngineLoop.Reset();
        if (ItemManager.instance.m_dicOther == null)
        {
            ItemManager.instance.initItems();
        }
        ItemManager.instance.SetItemNum(8037, 0);
        PlayerDataManager.GetInstance().MoneyChange(1000);
        GameObject root = UiKit.Build(new GameObject("UIPartItem"), "Text:Text", "iconImage:Image", "UpIdentify:Image", "selectImage:Image");
        var cell = root.AddComponent<UIPartItem>();
        var part = new ST_WEAPONPART { PartName = "Scope", Level = 3, NeedGold = 100, RequsetCount = 1,
            RequsetMaters = new[] { new ST_MATERS { m_id = 8037, m_count = 2 } } };
        cell.Refresh(part, part, EN_WEAPONPART.Barrel, "1_1");
        Assert.Equal("Scope", UiKit.Text(cell, "Text"));
        Assert.False(UiKit.Shown(cell, "UpIdentify"));
        ItemManager.instance.AddItem(8037, 2);
        cell.Refresh(part, part, EN_WEAPONPART.Barrel, "1_1");
        Assert.True(UiKit.Shown(cell, "UpIdentify"));
        part.Level = 40;
        cell.Refresh(part, part, EN_WEAPONPART.Barrel, "1_1");
        Assert.False(UiKit.Shown(cell, "UpIdentify"));
        cell.Select();
        Assert.True(UiKit.Shown(cell, "selectImage"));
        cell.Cancel();
        Assert.False(UiKit.Shown(cell, "selectImage"));
        ItemManager.instance.SetItemNum(8037, 0);
    }
}

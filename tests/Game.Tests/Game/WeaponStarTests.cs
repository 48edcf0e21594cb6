using UnityEngine;
using Xunit;

// A gun's star-up (WeaponStarManager): the star's stats and fighting power (CE) from wpn_star and wpn_CE; the
// star-up needs the materials of its cost row (wpn_rising) in the bag, spends them, and is paid in gold.
public class WeaponStarTests
{
    [Fact]
    public void StarUpNeedsTheCostMaterialsAndSpendsThemAndTheGold()
    {
        EngineLoop.Reset();
        ItemManager.instance.initItems();
        ST_WEAPON star = WeaponStarManager.Instance.GetWeaponData("1_1");
        Assert.Equal(100, (int)star.Attack);
        Assert.Equal(260, (int)star.CE);   // each stat x its wpn_CE of type 1
        Assert.False(WeaponStarManager.Instance.IsWeaponStarMax("1_1"));
        Assert.True(WeaponStarManager.Instance.IsWeaponStarMax("1_3"));

        int owned = ItemManager.instance.getItemNumById(201);
        if (owned > 0)
        {
            ItemManager.instance.AddItem(201, -owned);
        }
        Assert.False(WeaponStarManager.Instance.CheckUpStarMater("1_1"));   // cost 1: one upgrade part (item 201)
        ItemManager.instance.AddItem(201, 3);
        Assert.True(WeaponStarManager.Instance.CheckUpStarMater("1_1"));
        WeaponStarManager.Instance.CostStarMater("1_1");
        Assert.Equal(2, ItemManager.instance.getItemNumById(201));

        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.MoneyChange(-player.GoldMoney);
        Assert.False(WeaponStarManager.Instance.WeaponStarUpgrade("1_1"));
        player.MoneyChange(1005);
        Assert.True(WeaponStarManager.Instance.WeaponStarUpgrade("1_1"));
        Assert.Equal(5, (int)player.GoldMoney);
        ItemManager.instance.AddItem(201, owned - 2);
    }
}

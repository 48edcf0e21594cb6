using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// A weapon part at a level (WeaponPartManager) joins its tables: attack = the weapon type's share of the part
// (wpn_promote_allot) x the weapon's fire power (wpn_promote) x (level - 1), its bonus grows the same way (a magazine
// in whole bullets), its fighting power weighs both by wpn_CE, its upgrade price and materials come from
// wpn_promote_cost and cost. Part levels are kept per weapon (above 100 they count modulo 100) and saved.
public class WeaponPartTests
{
    [Fact]
    public void PartDataGrowsWithItsLevelAndLevelsAreKeptPerWeapon()
    {
        EngineLoop.Reset();
        WeaponPartManager parts = WeaponPartManager.Instance;
        ST_WEAPONPART barrel = parts.GetPartData("2_1", 1, 104);
        Assert.Equal(4, (int)barrel.Level);
        Assert.Equal(6, (int)barrel.Attack);
        Assert.Equal(4.5f, (float)barrel.Addition);
        Assert.Equal(12, (int)barrel.CE);
        Assert.Equal(0.5f, (float)barrel.Success);
        Assert.Equal(300, (int)barrel.NeedGold);
        Assert.Equal(10, (int)barrel.NeedDiamond);
        Assert.Equal(1, (int)barrel.RequsetCount);
        Assert.Equal(201, (int)barrel.RequsetMaters[0].m_id);
        Assert.Equal(1, (int)barrel.RequsetMaters[0].m_count);
        Assert.Equal(1f, (float)parts.GetPartData("1_1", 2, 2).Addition);

        ST_WEAPON weapon = parts.GetWeaponData("2_1", new ObscuredInt[] { 4, 4, 1, 1, 1, 1, 1 });
        Assert.Equal(8, (int)weapon.Attack);
        Assert.Equal(4.5f, (float)weapon.Penetrate);
        Assert.Equal(1f, (float)weapon.MagazineSize);
        Assert.Equal(18, (int)weapon.CE);

        WeaponDataManager.instance.weaponDataInitLocal();
        parts.SetWeaponPartLevel("2_1", EN_WEAPONPART.Barrel, 40);
        parts.SetWeaponPartLevel("2_1", EN_WEAPONPART.Grip, 105);
        Assert.Equal(40, parts.GetWeaponPartLevel("2_1", EN_WEAPONPART.Barrel));
        Assert.Equal(105, PlayerPrefs.GetInt("216"));
        Assert.Equal(45, parts.GetWeaponPartTotalLevel("2_1"));
        Assert.Equal(235, parts.GetALLPartCanUpCountByWeapon("2_1"));
        Assert.False(parts.IsAllPartAlReadyMax("2_1"));
        Assert.False(parts.CheckPartCanUpgrade(parts.GetPartData("2_1", 1, 40)));
    }
}

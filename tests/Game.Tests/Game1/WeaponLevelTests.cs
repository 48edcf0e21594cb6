using UnityEngine;
using Xunit;

// A gun's level-up (GunLevelManager): the stats a level adds, its fighting power (CE) and its price, from the weapon tables.
public class WeaponLevelTests
{
    [Fact]
    public void LevelAddsTheTablesStatsTimesTheLevelsGained()
    {
        EngineLoop.Reset();
        ST_GUNLEVEL level = GunLevelManager.Instance.GetGunLevelData("2", 3);
        Assert.Equal(2, GunLevelManager.Instance.GetWeaponType("2"));
        Assert.Equal(4, (int)level.Attack);
        Assert.Equal(5f, (float)level.Penetrate);
        Assert.Equal(5f, (float)level.Magazine_size);
        Assert.Equal(97, (int)level.CE);
        Assert.Equal(3, (int)level.NeedGold);
        Assert.Equal(3, (int)level.NeedDiamond);
        Assert.Equal(1, (int)level.RequsetCount);
        Assert.Equal(201, (int)level.RequsetMaters[0].m_id);

        Assert.Equal(0, (int)GunLevelManager.Instance.GetGunLevelData("2", 1).CE);
    }
}

using UnityEngine;
using Xunit;

// A gun's level-up (GunLevelManager): the stats a level adds, its fighting power (CE) and its price, from the weapon tables.
public class WeaponLevelTests
{
    [Fact]
    public void LevelAddsTheTablesStatsTimesTheLevelsGained()
    {
        EngineLoop.Reset();
        ST_GUNLEVEL level = GunLevelManager.Instance.GetGunLevelData("2_1", 3);
        Assert.Equal(2, GunLevelManager.Instance.GetWeaponType("2_1"));
        Assert.Equal(16, (int)level.Attack);
        Assert.Equal(3f, (float)level.Penetrate);
        Assert.Equal(1f, (float)level.Magazine_size);
        Assert.Equal(20, (int)level.CE);
        Assert.Equal(250, (int)level.NeedGold);
        Assert.Equal(8, (int)level.NeedDiamond);
        Assert.Equal(1, (int)level.RequsetCount);
        Assert.Equal(201, (int)level.RequsetMaters[0].m_id);
        Assert.True(GunLevelManager.Instance.GetGunLevelData("2_1", 0).RequsetCount <= 0);   // a new gun's first level is gold only
        Assert.Equal(0, (int)GunLevelManager.Instance.GetGunLevelData("2_1", 1).CE);
    }
}

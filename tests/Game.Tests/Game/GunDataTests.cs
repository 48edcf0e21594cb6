using Xunit;

// The player's guns: each new gun gets the next unique id, guns are found by id or
// weapon, copies are counted, and what is kept in the save comes back on the next start.
public class GunDataTests
{
    [Fact]
    public void GunsGetUniqueIdsAreCountedDeletedAndComeBackFromTheSave()
    {
        UnityEngine.EngineLoop.Reset();
        GunDataManager guns = GunDataManager.Instance;
        guns.InitData();
        GunData first = guns.AddGun(1101, 3);
        GunData second = guns.AddGun(1101, 4);
        guns.AddGun(1205, 1);
        Assert.Equal(first.UniqueID + 1, (int)second.UniqueID);
        Assert.Equal(2, guns.GetSameGun(1101));
        Assert.Same(second, guns.QueryGun(second.UniqueID));
        Assert.Same(first, guns.GetGunDataByWeaponID(1101));

        guns.DelGun(first.UniqueID);
        Assert.Equal(1, guns.GetSameGun(1101));
        guns.SetGunStar(second.UniqueID, 5);

        guns.InitData();
        Assert.Equal(2, guns.GetTotalGun());
        Assert.Null(guns.QueryGun(first.UniqueID));
        Assert.Equal(5, (int)guns.QueryGun(second.UniqueID).WeaponStar);
    }
}

using Xunit;

// The gun-debris store: each weapon of wpnConfig (types 1-3) has debris id "10"+weapon id; saved counts stay
// within 0..9999; a weapon the player already owns is given as its debris (id "5"+weapon id, total_num pieces).
public class DebrisStoreTests
{
    [Fact]
    public void DebrisCountsAreClampedAndSavedAndOwnedWeaponsBecomeDebris()
    {
        UnityEngine.EngineLoop.Reset();
        var store = WeapoCompositionData.Instance;
        store.DebrisDict = null;
        Assert.Equal(101, (int)store.GetDebrisID(1));
        Assert.True(store.DebrisDict.ContainsKey(101));
        Assert.False(store.DebrisDict.ContainsKey(999));
        store.save(101, 5);
        Assert.Equal(5, (int)store.GetDebris(101));
        Assert.Equal(5, SaveManager.Instance.GetDebris(101));
        store.save(101, -20);
        Assert.Equal(0, (int)store.GetDebris(101));
        store.save(101, 20000);
        Assert.Equal(9999, SaveManager.Instance.GetDebris(101));
        Assert.Equal(0, (int)store.GetDebris(999));
        Assert.False(store.AddDebris(999, 1, 76));

        GunDataManager.Instance.InitData();
        var asWeapon = store.WeaponsToDebris(2);
        Assert.Equal(GameDefine.EN_ObjectType.ObjectWeapen, asWeapon.objectType);
        Assert.Equal(1, (int)asWeapon.objectNum);
        GunDataManager.Instance.AddGun(2, 1);
        var asDebris = store.WeaponsToDebris(2);
        Assert.Equal(GameDefine.EN_ObjectType.ObjectItem, asDebris.objectType);
        Assert.Equal(52, asDebris.objectId);
        Assert.Equal(wpnConfig.Instance().getIntById("2", "total_num"), (int)asDebris.objectNum);
        store.DebrisDict = null;
    }
}

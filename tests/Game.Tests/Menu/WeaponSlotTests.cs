using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The main menu's weapon slot shows the worn gun of its type (name, fire power, one star per star level plus one)
// or, when the player has no gun of that type, the cover and the "no weapon" line.
public class WeaponSlotTests
{
    static MainWeaponData Slot(int index)
    {
        GameObject root = UiKit.Build(new GameObject("WeaponSlot"), "goodName:Text", "gunName:Text", "TextWpower2:Text", "goodIcon:Image",
            "lvText:Text", "PanelCover", "TextNoWeapon2:Text", "ImageStar/s0:Image", "ImageStar/s1:Image", "ImageStar/s2:Image", "ImageStar/s3:Image");
        root.SetActive(false);
        var slot = root.AddComponent<MainWeaponData>();
        slot.m_weaponIndexId = index;
        root.SetActive(true);
        return slot;
    }

    [Fact]
    public void SlotShowsTheWornGunOrTheEmptyCover()
    {
        EngineLoop.Reset();
        SaveManager.Instance.loadWeaponData();
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.initPlayerData();
        GunDataManager guns = GunDataManager.Instance;
        guns.InitData();
        GunData gun = guns.AddGun(2, 1);
        guns.UseGun(gun);
        var slot = Slot(1);
        Assert.Equal("AWM", UiKit.Text(slot, "gunName"));
        Assert.Equal(((int)(float)player.m_weaponData[1].Weapon_all_combat).ToString(), UiKit.Text(slot, "TextWpower2"));
        Assert.False(UiKit.Shown(slot, "PanelCover"));
        Image[] stars = slot.transform.Find("ImageStar").GetComponentsInChildren<Image>();
        Assert.Equal(new[] { true, true, false, false }, System.Array.ConvertAll(stars, s => s.enabled));
        player.P_weaponData[2].m_UniqueID = 0;
        var empty = Slot(2);
        Assert.True(UiKit.Shown(empty, "PanelCover"));
        Assert.Equal("暂时未拥有此类武器", UiKit.Text(empty, "TextNoWeapon2"));
        Assert.Equal("", UiKit.Text(empty, "gunName"));
        Assert.False(empty.transform.Find("goodIcon").GetComponent<Image>().enabled);
    }
}

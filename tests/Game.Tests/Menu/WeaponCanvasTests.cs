using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The weapon screen: a gun the player owns but does not wear shows its name, stars, level and the dress button;
// dressing wears it in its type's slot and shows "dressed". The main menu's weapon slot opens this screen (from
// the menu scene's weapon prefab) on the gun worn in that slot; its level-up button opens the same screen. On a gun
// the player does not own, the exchange button does nothing.
public class WeaponCanvasTests
{
    static void FreshGuns()
    {
        typeof(SkillDataManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        SaveManager.Instance.loadWeaponData();
        PlayerDataManager.GetInstance().initPlayerData();
        GunDataManager.Instance.InitData();
        PlayerDataManager.GetInstance().P_weaponData[0].m_UniqueID = 0;
        PlayerDataManager.GetInstance().P_weaponData[0].m_weaponID = 0;
    }

    [Fact]
    public void OwnedGunShowsAndDressingWearsIt()
    {
        EngineLoop.Reset();
        FreshGuns();
        new GameObject("gun");
        GunData gun = GunDataManager.Instance.AddGun(1101, 3);
        GameObject root = UiKit.WeaponCanvas(new GameObject("WeaponCanvas"));
        root.SetActive(true);
        var ui = root.GetComponent<WeaponCanvasUI>();
        ui.ShowGun(1, 1101);
        const string p = "weaponInfoPanel/";
        Assert.Equal("AK47", UiKit.Text(ui, p + "name/typeNameText"));
        Assert.Equal(3, System.Array.FindAll(root.transform.Find(p + "start").GetComponentsInChildren<Image>(true), s => s.gameObject.activeSelf).Length);
        Assert.Equal("等级." + WeaponDataManager.instance.GetParts(1101).m_gunLevel, UiKit.Text(ui, p + "level/weaponlevelText"));
        Assert.True(UiKit.Shown(ui, p + "dress/dressButton"));
        Assert.False(UiKit.Shown(ui, p + "dress/dressedImage"));
        Assert.False(UiKit.Shown(ui, p + "nohave/nohaveImage"));
        Assert.True(UiKit.Shown(ui, p + "gotoStarButton"));
        UiKit.Press(ui, p + "dress/dressButton");
        Assert.Equal((int)gun.UniqueID, (int)PlayerDataManager.GetInstance().P_weaponData[0].m_UniqueID);
        Assert.False(UiKit.Shown(ui, p + "dress/dressButton"));
        Assert.True(UiKit.Shown(ui, p + "dress/dressedImage"));
        root.SetActive(false);
        Object.DestroyImmediate(root);
    }

    [Fact]
    public void ExchangeOnAGunNotOwnedKeepsTheScreen()
    {
        EngineLoop.Reset();
        FreshGuns();
        new GameObject("gun");
        GameObject root = UiKit.WeaponCanvas(new GameObject("WeaponCanvas"));
        UiKit.WeaponExchange(root.transform.Find("weaponExchangePanel").gameObject);
        MainFunc.m_gunUi = new GameObject("GunCamera");
        root.SetActive(true);
        var ui = root.GetComponent<WeaponCanvasUI>();
        ui.ShowGun(1, 1101);
        const string p = "weaponInfoPanel/";
        Assert.True(UiKit.Shown(ui, p + "nohave/nohaveImage"));
        UiKit.Press(ui, p + "WeaponExchangeButton");
        Assert.True(UiKit.Shown(ui, "weaponInfoPanel"));
        root.SetActive(false);
        Object.DestroyImmediate(root);
    }

    [Fact]
    public void MenuWeaponSlotOpensTheWeaponScreenOnTheWornGun()
    {
        EngineLoop.Reset();
        FreshGuns();
        GunData gun = GunDataManager.Instance.AddGun(1101, 3);
        GunDataManager.Instance.UseGun(gun);
        GameObject slot = UiKit.MenuWeaponSlot();
        slot.GetComponent<MianWeaponSwitch>().OnPointerClick(null);
        GameObject screen = MainFunc.m_weponMenu;
        Assert.Same(screen, MainFunc.m_currentMenu);
        Assert.True(screen.activeSelf);
        Assert.True(MainFunc.m_gunUi.activeSelf);
        Assert.Equal("AK47", screen.transform.Find("weaponInfoPanel/name/typeNameText").GetComponent<Text>().text);
        Assert.True(screen.transform.Find("weaponInfoPanel/dress/dressedImage").gameObject.activeSelf);
        screen.SetActive(false);
        MainFunc.m_currentMenu = new GameObject("MainCanvas");
        slot.AddComponent<MainWeaponLevelUp>().m_index = 0;
        slot.GetComponent<MainWeaponLevelUp>().OnPointerClick(null);
        Assert.Same(screen, MainFunc.m_currentMenu);
        Assert.True(screen.activeSelf);
        screen.SetActive(false);
    }
}

using System.Reflection;
using UnityEngine;
using Xunit;

// The weapon screen on a gun the player lacks: a gun another shop sells (wpn_source, the shop's sign) shows that
// sign and no buy button; one with wpn_source -1 shows the price of the good that wpnConfig's wpn_shop_ID names in
// goods.txt, and its buy button buys that good: a new player, turning right from his worn rifle past the AK47 (the
// honor shop's), reaches the SCAR 1103, the welfare month card's gun (good 174, 30 paid through the SDK).
public class WeaponShopIdTests
{
    [Fact]
    public void ALackedGunShowsItsGoodsPriceAndBuysThatGood()
    {
        EngineLoop.Reset();
        typeof(PlayerDataManager).GetField("m_PlayerDatamanager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GunDataManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(BuyManager).GetField("m_buyManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        WeaponDataManager.instance.weaponDataInitLocal();
        PlayerDataManager.GetInstance().initDefaultData();
        GunDataManager.Instance.Compatible();
        UiKit.MenuWeaponSlot().GetComponent<MianWeaponSwitch>().OnPointerClick(null);
        WeaponCanvasUI screen = MainFunc.m_weponMenu.GetComponent<WeaponCanvasUI>();
        const string p = "weaponInfoPanel/";

        UiKit.Press(screen, p + "ButtonWpRight");
        Assert.Equal("AK47", UiKit.Text(screen, p + "name/typeNameText"));
        Assert.True(UiKit.Shown(screen, p + "special/sign"));
        Assert.False(UiKit.Shown(screen, p + "nohave/buyButton"));
        UiKit.Press(screen, p + "ButtonWpRight");
        Assert.Equal("SCAR", UiKit.Text(screen, p + "name/typeNameText"));
        Assert.True(UiKit.Shown(screen, p + "nohave/buyButton"));
        Assert.Equal("<color=#ffffff>30</color>", UiKit.Text(screen, p + "nohave/buyButton/diamond/numText"));
        UiKit.Press(screen, p + "nohave/buyButton");
        Assert.Equal(BuyManager.EN_KindType.e_WelfareMonthCard, BuyManager.GetInstance().CurBuyKindType);
        Assert.Equal(0, GunDataManager.Instance.GetSameGun(1103));   // the SDK stand-in answers unpaid
        screen.gameObject.SetActive(false);
    }
}

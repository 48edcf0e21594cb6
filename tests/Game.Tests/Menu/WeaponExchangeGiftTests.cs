using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Weapon offers: the exchange screen shows the owned gun against the best gun of its type (1106 for rifles) at the
// cost wpn_exchange gives for the owned star; the purchase ends unpaid until the SDK reports success, which unlocks
// the new gun and shows the success panel. The newcomer gift gives rifle 1103 from level 12, once.
public class WeaponExchangeGiftTests
{
    static void FreshGuns()
    {
        SaveManager.Instance.loadWeaponData();
        PlayerDataManager.GetInstance().initPlayerData();
        GunDataManager.Instance.InitData();
    }

    [Fact]
    public void ExchangeShowsBothGunsAndUnlocksTheNewOneOnlyWhenPaid()
    {
        EngineLoop.Reset();
        FreshGuns();
        GunData owned = GunDataManager.Instance.AddGun(1, 3);
        const string o = "ExchangePanel/OwnedWeapon/", e = "ExchangePanel/ExchangeableWeapon/";
        GameObject root = new GameObject("WeaponExchange");
        var ui = UiKit.WeaponExchange(root);
        ui.RefreshUI(owned);
        Assert.Equal("M4A1", UiKit.Text(ui, o + "Name"));
        Assert.Equal("HK416", UiKit.Text(ui, e + "Name"));
        Assert.Equal("HK416", UiKit.Text(ui, "SuccessPanel/Name"));
        Assert.Equal("30元", UiKit.Text(ui, "ExchangePanel/ExchangeButton/ExchangeText"));
        Transform stars = root.transform.Find(o + "Stars");
        Assert.Equal(new[] { true, true, true, false }, new[] { stars.GetChild(0).gameObject.activeSelf, stars.GetChild(1).gameObject.activeSelf,
            stars.GetChild(2).gameObject.activeSelf, stars.GetChild(3).gameObject.activeSelf });
        UiKit.Press(ui, "ExchangePanel/ExchangeButton");
        Assert.Equal(0, GunDataManager.Instance.GetSameGun(1106));
        Assert.False(UiKit.Shown(ui, "SuccessPanel"));
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.EN_KindType.e_FourStarExchange, EN_PAYSTATE.SUCCESS);
        Assert.False(UiKit.Shown(ui, "SuccessPanel"));
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.EN_KindType.e_ThreeStarExchange, EN_PAYSTATE.SUCCESS);
        Assert.True(UiKit.Shown(ui, "SuccessPanel"));
        Assert.False(UiKit.Shown(ui, "ExchangePanel"));
        Assert.Equal(1, GunDataManager.Instance.GetSameGun(1106));
        Assert.Equal(5, (int)GunDataManager.Instance.GetGunDataByWeaponID(1106).WeaponStar);
        Object.DestroyImmediate(root);
    }

    [Fact]
    public void NewcomerGiftGivesRifle1103FromLevelTwelveOnce()
    {
        EngineLoop.Reset();
        FreshGuns();
        HeroData hero = PlayerDataManager.GetInstance().m_playerData;
        int level = hero.hero_cur_level;
        hero.hero_cur_level = 11;
        GameObject root = UiKit.Build(new GameObject("NewPlayerGift"), "GetButton:Button", "WaitButton:Button", "CloseButton:Button",
            "IsHave/CloseButton:Button");
        root.SetActive(false);
        var panel = root.AddComponent<UINewPlayerGiftPanel>();
        root.SetActive(true);
        Assert.False(UiKit.Shown(panel, "GetButton"));
        Assert.True(UiKit.Shown(panel, "WaitButton"));
        Assert.False(UiKit.Shown(panel, "IsHave"));
        root.SetActive(false);
        hero.hero_cur_level = 12;
        root.SetActive(true);
        Assert.True(UiKit.Shown(panel, "GetButton"));
        Assert.False(UiKit.Shown(panel, "WaitButton"));
        bool tip = PushManager.IsPushWeaponTipWeapon;
        PushManager.IsPushWeaponTipWeapon = false;
        UiKit.Press(panel, "GetButton");
        PushManager.IsPushWeaponTipWeapon = tip;
        Assert.Equal(1, GunDataManager.Instance.GetSameGun(1103));
        Assert.Equal(4, (int)GunDataManager.Instance.GetGunDataByWeaponID(1103).WeaponStar);
        Assert.True(UiKit.Shown(panel, "IsHave"));
        Assert.False(UiKit.Shown(panel, "GetButton"));
        UiKit.Press(panel, "IsHave/CloseButton");
        Assert.False(root.activeSelf);
        hero.hero_cur_level = level;
    }
}

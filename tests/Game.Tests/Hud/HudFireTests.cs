using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The fire button (FireButtonPress) with the reload button (AddBulletButtonPress): the first press out of cover
// stands the player up; each later press fires one rifle round; an empty magazine asks for a reload
// (RELOADCLIP 0), the reload shows its progress for the weapon's reload time, blocks firing and refills the magazine.
// A sniper fires at most once per shot interval; its last round closes the scope 0.75 s later and asks the reload.
public class HudFireTests
{
    [Fact]
    public void PressesStandUpFireRoundsAndAnEmptyMagazineReloads()
    {
        EngineLoop.Reset();
        using HudKit hud = new HudKit();
        var fires = hud.Count(EventName.FIRE);
        var fireUps = hud.Count(EventName.FIREUP);
        List<bool> crouch = hud.Log<bool>(EventName.CROUCH);
        List<int> reloads = hud.Log<int>(EventName.RELOADCLIP);
        EngineLoop.Step();
        FireButtonPress fire = hud.Get<FireButtonPress>("fireButton");
        AddBulletButtonPress bullets = hud.Get<AddBulletButtonPress>("addBulletButton");
        Assert.Equal(30, (int)vp_GlobalEventReturn<ObscuredInt>.Send(EventName.GETCURRENTBULLET));
        Assert.Equal(0.3f, hud.Get<Image>("addBulletButton").color.a, 3);

        fire.OnPointerDown(null);
        fire.OnPointerUp(null);
        Assert.Equal(new[] { false }, crouch);
        Assert.Equal(0, fires());
        Assert.False(hud.Find("Crosshair/CrouchCrosshair/crossHairImage").activeSelf);
        Assert.True(hud.Find("Crosshair/FireCrosshair/CrosshairImage").activeSelf);
        Assert.Equal(1, fireUps());

        fire.OnPointerDown(null);
        fire.OnPointerUp(null);
        Assert.Equal(1, fires());
        Assert.Equal(29, (int)bullets.getCurrentBullet());
        Assert.Equal(1f, hud.Get<Image>("addBulletButton").color.a);
        for (int i = 0; i < 29; i++)
        {
            fire.OnPointerDown(null);
            fire.OnPointerUp(null);
        }
        Assert.Equal(30, fires());
        Assert.Equal(0, (int)bullets.getCurrentBullet());
        Assert.Equal(new[] { 0 }, reloads);

        vp_GlobalEvent<int>.Send(EventName.UIADDBULLET, 0);
        Assert.Equal(new[] { false, true }, crouch);
        Assert.True(hud.Find("addBulletEffect/addBulletEffectImage").activeSelf);
        fire.OnPointerDown(null);
        fire.OnPointerUp(null);
        Assert.Equal(30, fires());
        EngineLoop.RunFrames(30);
        Assert.InRange(hud.Get<Image>("addBulletEffect/addBulletEffectImage/addbullet_progress").fillAmount, 0.4f, 0.6f);
        EngineLoop.RunFrames(35);
        Assert.Equal(30, (int)bullets.getCurrentBullet());
        Assert.False(hud.Find("addBulletEffect/addBulletEffectImage").activeSelf);
        Assert.Equal(0f, hud.Get<Image>("addBulletEffect/addBulletEffectImage/addbullet_progress").fillAmount);
        fire.OnPointerDown(null);
        fire.OnPointerUp(null);
        Assert.Equal(31, fires());
    }

    [Fact]
    public void SniperWaitsForItsShotIntervalAndTheLastRoundClosesTheScope()
    {
        EngineLoop.Reset();
        using HudKit hud = new HudKit();
        var fires = hud.Count(EventName.FIRE);
        List<int> reloads = hud.Log<int>(EventName.RELOADCLIP);
        List<bool> scope = hud.Log<bool>(EventName.OPENSNIPEGLASS);
        List<bool> shown = hud.Log<bool>(EventName.SHOWPLAYER);
        EngineLoop.Step();
        hud.Get<CrouchButtonPress>("crouchButton").setCrouchStatus(false);
        hud.Get<ChangeWeapon>("wp_change").ClickChangeButton(1);
        vp_GlobalEvent.Send(EventName.UICHANGEWEAPON);
        hud.Data.WeaponData = PlayerDataManager.GetInstance().m_weaponData[1];
        vp_GlobalEvent.Send(EventName.CHANGEWEAPONFINISH);
        FireButtonPress fire = hud.Get<FireButtonPress>("fireButton");
        AddBulletButtonPress bullets = hud.Get<AddBulletButtonPress>("addBulletButton");

        fire.OnPointerDown(null);
        fire.OnPointerDown(null);
        Assert.Equal(1, fires());
        Assert.Equal(4, (int)bullets.getCurrentBullet());
        for (int i = 0; i < 4; i++)
        {
            EngineLoop.RunFrames(31);
            fire.OnPointerDown(null);
        }
        Assert.Equal(5, fires());
        Assert.Equal(0, (int)bullets.getCurrentBullet());
        Assert.Empty(reloads);
        Assert.True(hud.Find("Crosshair/snipeCrossHair/snipeCrossHairImage").activeSelf);

        EngineLoop.RunFrames(23);
        Assert.False(hud.Find("Crosshair/snipeCrossHair/snipeCrossHairImage").activeSelf);
        Assert.True(hud.Find("Crosshair/CrouchCrosshair/crossHairImage").activeSelf);
        Assert.Equal(new[] { true, false }, scope);
        Assert.Equal(new[] { true }, shown);
        Assert.Equal(new[] { 0 }, reloads);
    }
}

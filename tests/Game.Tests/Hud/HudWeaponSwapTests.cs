using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The weapon panel (ChangeWeapon) with the crouch button (CrouchButtonPress): a press asks to swap to the next
// weapon held (SWAPWEAPON); the swap shows that weapon's rounds, turns a standing player's crosshair into the sniper
// scope, and the reload button keeps each weapon's rounds apart; taking cover (UICROUCH) closes the scope.
public class HudWeaponSwapTests
{
    [Fact]
    public void SwapToTheSniperShowsItsRoundsAndScopeAndKeepsTheCarbineRounds()
    {
        EngineLoop.Reset();
        using HudKit hud = new HudKit();
        List<int> swaps = hud.Log<int>(EventName.SWAPWEAPON);
        List<bool> scope = hud.Log<bool>(EventName.OPENSNIPEGLASS);
        List<bool> crouch = hud.Log<bool>(EventName.CROUCH);
        EngineLoop.Step();
        ChangeWeapon panel = hud.Get<ChangeWeapon>("wp_change");
        CrouchButtonPress cover = hud.Get<CrouchButtonPress>("crouchButton");
        AddBulletButtonPress bullets = hud.Get<AddBulletButtonPress>("addBulletButton");
        Text rounds = hud.Get<Text>("wp_change/reloadbulletNum");
        Assert.Equal("30/30", rounds.text);
        Assert.True(cover.getCrouchStatus());
        cover.OnPointerClick(null);
        Assert.Empty(crouch);

        cover.setCrouchStatus(false);
        Assert.Equal(1f, hud.Get<Image>("crouchButton").color.a);
        bullets.setCurrentBullet(2);
        panel.ClickChangeButton(1);
        Assert.Equal(new[] { 1 }, swaps);
        vp_GlobalEvent.Send(EventName.UICHANGEWEAPON);
        Assert.Equal("5/5", rounds.text);
        Assert.Equal(ChangeWeapon.EN_WeaponTakeType.e_Snipe, panel.GetCurWeaponType());
        Assert.True(hud.Find("Crosshair/snipeCrossHair/snipeCrossHairImage").activeSelf);
        Assert.False(hud.Find("Crosshair/FireCrosshair/CrosshairImage").activeSelf);
        Assert.Equal(new[] { true }, scope);
        hud.Data.WeaponData = PlayerDataManager.GetInstance().m_weaponData[1];
        vp_GlobalEvent.Send(EventName.CHANGEWEAPONFINISH);
        Assert.Equal(5, (int)bullets.getCurrentBullet());

        cover.OnPointerClick(null);
        Assert.Equal(new[] { true }, crouch);
        vp_GlobalEvent.Send(EventName.UICROUCH);
        Assert.True(cover.getCrouchStatus());
        Assert.False(hud.Find("Crosshair/snipeCrossHair/snipeCrossHairImage").activeSelf);
        Assert.True(hud.Find("Crosshair/CrouchCrosshair/crossHairImage").activeSelf);
        Assert.Equal(new[] { true, false }, scope);

        EngineLoop.RunFrames(10);
        panel.ClickChangeButton(1);
        Assert.Equal(new[] { 1, 0 }, swaps);
        vp_GlobalEvent.Send(EventName.UICHANGEWEAPON);
        hud.Data.WeaponData = PlayerDataManager.GetInstance().m_weaponData[0];
        vp_GlobalEvent.Send(EventName.CHANGEWEAPONFINISH);
        Assert.Equal(ChangeWeapon.EN_WeaponTakeType.e_Carbine, panel.GetCurWeaponType());
        Assert.Equal(2, (int)bullets.getCurrentBullet());
    }
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The "move to the right cover" button (RightDirectionButtonPress): shown by the RIGHTBUTTON message, a press asks
// the player to move right (RIGHTMOVE); once in cover on that side (RUNSIDE 2) it dims and asks nothing; the move
// itself (UIRIGHTMOVE) dims both cover buttons and puts the player in cover with the cover crosshair.
public class HudCoverMoveTests
{
    [Fact]
    public void RightPressMovesUntilThePlayerIsInCoverOnThatSide()
    {
        EngineLoop.Reset();
        using HudKit hud = new HudKit();
        var moves = hud.Count(EventName.RIGHTMOVE);
        LeftDirectionButtonPress left = hud.Find("leftDirection").AddComponent<LeftDirectionButtonPress>();
        RightDirectionButtonPress right = hud.Find("rightDirection").AddComponent<RightDirectionButtonPress>();
        EngineLoop.Step();
        Image image = hud.Get<Image>("rightDirection");
        Assert.False(right.isEnabled());
        right.OnPointerDown(null);
        Assert.Equal(0, moves());

        vp_GlobalEvent<bool>.Send(EventName.RIGHTBUTTON, true);
        Assert.Equal(1f, image.color.a);
        right.OnPointerDown(null);
        Assert.Equal(1, moves());
        vp_GlobalEvent<int>.Send(EventName.RUNSIDE, 2);
        Assert.Equal(0.3f, image.color.a, 3);
        right.OnPointerDown(null);
        Assert.Equal(1, moves());
        vp_GlobalEvent<int>.Send(EventName.RUNSIDE, 0);
        Assert.True(right.isEnabled());

        hud.Get<CrouchButtonPress>("crouchButton").setCrouchStatus(false);
        hud.Find("Crosshair/CrouchCrosshair/crossHairImage").SetActive(false);
        left.setButtonStatus(true);
        vp_GlobalEvent.Send(EventName.UIRIGHTMOVE);
        Assert.False(right.isEnabled());
        Assert.False(left.isEnabled());
        Assert.True(hud.Get<CrouchButtonPress>("crouchButton").getCrouchStatus());
        Assert.True(hud.Find("Crosshair/CrouchCrosshair/crossHairImage").activeSelf);
        Assert.False(hud.Find("Crosshair/FireCrosshair/CrosshairImage").activeSelf);
    }
}

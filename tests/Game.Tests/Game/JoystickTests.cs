using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The battle joystick marks the play scene, shows its crosshairs, takes a sniper-check handler on the sniper
// crosshair while the game checks for enemies in the scope and drops it when done, and hides its image on demand.
public class JoystickTests
{
    [Fact]
    public void SniperCheckAddsAndDropsTheScopeHandlerAndTheImageHides()
    {
        EngineLoop.Reset();
        GameObject ui = new GameObject("JoystickUI");
        GameObject fire = Scenes.Child(ui, "Crosshair/FireCrosshair");
        fire.SetActive(false);
        Scenes.Child(ui, "Crosshair/CrouchCrosshair");
        GameObject snipe = Scenes.Child(ui, "Crosshair/snipeCrossHair");
        Scenes.Child(snipe, "snipeCrossHairImage").AddComponent<Image>().gameObject.SetActive(false);
        Image image = Scenes.Child(ui, "joystickImage").AddComponent<Image>();
        Joystick joystick = ui.AddComponent<Joystick>();
        EngineLoop.Step();
        Assert.Equal("PlayScene_", GlobalLevelData.Instance.m_curScene);
        Assert.True(fire.activeSelf);

        vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_CHECKENEMYISINSNAPER, null);
        Assert.True(snipe.GetComponent<SnipeCrossHandle>() != null);
        EngineLoop.Step();
        vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_CHECKDONE, null);
        EngineLoop.Step();
        Assert.True(snipe.GetComponent<SnipeCrossHandle>() == null);

        joystick.SetButtonStatus(false);
        Assert.Equal(0f, image.color.a);
        joystick.SetButtonStatus(true);
        Assert.Equal(1f, image.color.a);
    }
}

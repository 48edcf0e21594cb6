using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The firing crosshair (FireCrosshairEffect): a shot spreads its four arms for half a shot interval at the weapon's
// spread speed, kept near (1 - accuracy) * para_2 / 2 while firing, then they close back at the recovery speed;
// a hit on an enemy shows the hit marker while the crosshair spreads.
public class HudCrosshairTests
{
    [Fact]
    public void AShotSpreadsTheArmsAndTheyCloseBack()
    {
        EngineLoop.Reset();
        using HudKit hud = new HudKit(false);
        GameObject fire = hud.Find("Crosshair/FireCrosshair");
        Vector3[] rest =
        {
            new Vector3(1.8f, 0, -413.6f), new Vector3(2.4f, 0, -413.6f),
            new Vector3(2.1f, 0.3f, -413.6f), new Vector3(2.1f, -0.3f, -413.6f)
        };
        string[] arms = { "Left", "Right", "Up", "Down" };
        for (int i = 0; i < 4; i++) fire.transform.Find("CrosshairImage/crossFire" + arms[i]).position = rest[i];
        FireCrosshairEffect effect = fire.AddComponent<FireCrosshairEffect>();
        EngineLoop.Step();
        Transform up = fire.transform.Find("CrosshairImage/crossFireUp");
        GameObject hit = fire.transform.Find("CrossFireHit").gameObject;
        Assert.Equal(0f, vp_GlobalEventReturn<float>.Send(EventName.GETCROSSHAIRDISTANCE), 4);

        effect.FireEffect();
        vp_GlobalEvent.Send(EventName.PLAYER_GUN_ENEMY);
        Assert.True(hit.activeSelf);
        EngineLoop.Step();
        float spread = vp_GlobalEventReturn<float>.Send(EventName.GETCROSSHAIRDISTANCE);
        Assert.InRange(spread, 0.01f, 0.2f);
        Assert.Equal(0.3f + spread, up.position.y, 4);
        for (int i = 0; i < 20; i++) { effect.FireEffect(); EngineLoop.Step(); }
        Assert.InRange(vp_GlobalEventReturn<float>.Send(EventName.GETCROSSHAIRDISTANCE), 0.45f, 0.6f);

        EngineLoop.RunFrames(3);
        Assert.False(hit.activeSelf);
        EngineLoop.RunFrames(30);
        Assert.InRange(vp_GlobalEventReturn<float>.Send(EventName.GETCROSSHAIRDISTANCE), -0.08f, 0.001f);
        Assert.InRange(up.position.y, 0.22f, 0.3001f);
    }
}

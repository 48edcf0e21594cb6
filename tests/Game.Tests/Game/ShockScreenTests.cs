using UnityEngine;
using Xunit;

// Screen shakes (ShockScreenCtrl) under the main camera's CameraEffect: a shake started by id and strength (big, mid,
// small) turns its shake object on at the next update; a stronger one takes over a weaker one, not the reverse; a
// shake ends when removed by its id (the one it took over from comes back) or after 2.5 s.
public class ShockScreenTests
{
    [Fact]
    public void StrongerShakesTakeOverAndShakesEndAfterTheirTime()
    {
        EngineLoop.Reset();
        GameObject camera = new GameObject("Main Camera");
        GameObject big = Scenes.Child(camera, "CameraEffect/BigShake");
        GameObject mid = Scenes.Child(camera, "CameraEffect/MidShake");
        GameObject small = Scenes.Child(camera, "CameraEffect/SmallShake");
        big.SetActive(false);
        mid.SetActive(false);
        small.SetActive(false);
        ShockScreenCtrl shock = ShockScreenCtrl.Instance;
        for (int i = 0; i < 3; i++)
        {
            shock.AddShock((uint)(900 + i), i);
            shock.RemoveShock((uint)(900 + i));
        }

        shock.AddShock(1, 1);
        shock.Update();
        Assert.True(mid.activeSelf);
        shock.AddShock(2, 2);
        shock.Update();
        Assert.False(small.activeSelf);
        shock.AddShock(3, 0);
        shock.Update();
        Assert.True(big.activeSelf);

        shock.RemoveShock(3);
        Assert.False(big.activeSelf);
        mid.SetActive(false);
        shock.Update();
        Assert.True(mid.activeSelf);
        EngineLoop.RunFrames(80);
        shock.Update();
        Assert.False(mid.activeSelf);
    }
}

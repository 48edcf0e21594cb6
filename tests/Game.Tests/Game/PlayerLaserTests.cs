using UnityEngine;
using Xunit;

// The gun's laser (PlayerLaser on its LineRenderer) shines for a moment (0.2 - 0.35 s) at the start and after each
// shot, drawn at its thin width and, as nothing blocks it, 200 m far; then it goes out.
public class PlayerLaserTests
{
    [Fact]
    public void LaserShinesBrieflyAfterEachShot()
    {
        EngineLoop.Reset();
        GameObject gun = new GameObject("laser");
        LineRenderer line = gun.AddComponent<LineRenderer>();
        PlayerLaser laser = gun.AddComponent<PlayerLaser>();
        EngineLoop.Step();
        Assert.True(line.enabled);
        Assert.Equal(new Vector3(0f, 0f, 200f), line.GetPosition(1));
        Assert.Equal(0.008f, line.startWidth);
        EngineLoop.RunFrames(11);
        Assert.False(line.enabled);

        EngineLoop.RunFrames(30);
        laser.Shoot(true);
        EngineLoop.RunFrames(5);
        Assert.True(line.enabled);
        EngineLoop.RunFrames(6);
        Assert.False(line.enabled);
    }
}

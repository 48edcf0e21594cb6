using UnityEngine;
using Xunit;

// The subway level's train light (SubwayLight): it sweeps across the track at 13 m/s from x -44 to 44 and starts
// over; it is lit (mesh, collider and warning flash on) only on the passes after the 1st, 3rd, 5th, 7th, 11th,
// 15th, 16th and 20th sweep, and dark on the others.
public class SubwayLightTests
{
    [Fact]
    public void LightSweepsAndIsLitOnlyOnItsScheduledPasses()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GameObject light = new GameObject("subwayLight");
        light.transform.localPosition = new Vector3(-44f, -3.4f, 6.4f);
        MeshRenderer mesh = light.AddComponent<MeshRenderer>();
        BoxCollider box = light.AddComponent<BoxCollider>();
        GameObject flash = Scenes.Child(light, "ef_baojing_shanshuo");
        Scenes.Child(light, "Canvas/HitHeavyImg");
        light.AddComponent<SubwayLight>();
        bool Lit() => mesh.enabled && box.enabled && flash.activeSelf;

        Assert.False(mesh.enabled || box.enabled || flash.activeSelf);
        EngineLoop.RunFrames(100);   // 3.3 s: 43 m along the first sweep
        Assert.Equal(-0.67f, light.transform.localPosition.x, 1);
        Assert.False(Lit());
        EngineLoop.RunFrames(200);   // second sweep (88 m take 6.8 s)
        Assert.True(Lit());
        EngineLoop.RunFrames(200);   // third
        Assert.False(mesh.enabled || box.enabled || flash.activeSelf);
        EngineLoop.RunFrames(200);   // fourth
        Assert.True(Lit());
    }
}

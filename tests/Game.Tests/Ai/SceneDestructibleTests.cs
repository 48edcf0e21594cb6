using UnityEngine;
using Xunit;

// A breakable scene object: the level gives its health by message, every hit takes the attack (+0..4) off it, and at
// zero it hides its renderers, drops its collider and reports itself destroyed; later hits change nothing.
public class SceneDestructibleTests
{
    [Fact]
    public void HitsWearItDownAndTheLastOneHidesIt()
    {
        EngineLoop.Reset();
        GameObject crate = new GameObject("crate");
        Collider collider = crate.AddComponent<BoxCollider>();
        Renderer[] renderers = { crate.AddComponent<MeshRenderer>(), Scenes.Child(crate, "lid").AddComponent<MeshRenderer>() };
        crate.AddComponent<SceneDestructible>();
        int destroyed = 0;
        vp_TargetEvent<GameDefine.MessageType, object>.Register(crate, "TargetMessageType", (type, arg) =>
        {
            if (type == GameDefine.MessageType.MSG_DESTORYSCENEOBJ && (string)arg == "1")
            {
                destroyed++;
            }
        });
        vp_TargetEvent<GameDefine.MessageType, object>.Send(crate, "TargetMessageType", GameDefine.MessageType.MSG_INITSCENEOBJDATA, 12f);
        EngineLoop.RunFrames(1);
        DamageInfo Hit() => new DamageInfo(null, DamageInfo.DamageType.EnemyExplosion, crate.transform, 6f);

        vp_TargetEvent<DamageInfo>.Send(crate, EventName.DAMAGE, Hit());
        Assert.All(renderers, r => Assert.True(r.enabled));
        Assert.True(collider.enabled);
        Assert.Equal(0, destroyed);

        vp_TargetEvent<DamageInfo>.Send(crate, EventName.DAMAGE, Hit());
        Assert.All(renderers, r => Assert.False(r.enabled));
        Assert.False(collider.enabled);
        Assert.Equal(1, destroyed);

        vp_TargetEvent<DamageInfo>.Send(crate, EventName.DAMAGE, Hit());
        Assert.Equal(1, destroyed);
    }
}

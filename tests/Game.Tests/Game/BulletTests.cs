using UnityEngine;
using Xunit;

// A split bullet waits until its skill's damage data comes (to it alone), then flies forward with its trail on and
// is gone past a hundred metres; the "split destroy" message removes the ones still waiting.
public class BulletTests
{
    static SkillSplitBullet Bullet(string name)
    {
        GameObject go = new GameObject(name);
        Scenes.Child(go, "ef_fenliedan_tuowei");
        return go.AddComponent<SkillSplitBullet>();
    }

    [Fact]
    public void SplitBulletFliesOnItsDataAndIsRemovedPastItsRange()
    {
        EngineLoop.Reset();
        SkillSplitBullet fired = Bullet("fired");
        SkillSplitBullet waiting = Bullet("waiting");
        GameObject trail = fired.transform.Find("ef_fenliedan_tuowei").gameObject;
        EngineLoop.Step();
        Assert.False(trail.activeSelf);

        vp_TargetEvent<GameDefine.MessageType, object>.Send(fired.gameObject, "TargetMessageType", GameDefine.MessageType.MSG_INITDAMAGEDATA, new SkillInfo());
        Assert.True(trail.activeSelf);
        EngineLoop.RunFrames(10);
        Assert.Equal(7.5f, fired.transform.position.z, 3);
        Assert.Equal(Vector3.zero, waiting.transform.position);
        EngineLoop.RunFrames(130);
        Assert.True(fired == null);
        Assert.True(waiting != null);

        vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_SPLITDESTORY, null);
        EngineLoop.Step();
        Assert.True(waiting == null);
    }
}

using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;
using static GameDefine;

// The split shot (SkillSplit): half a second after its skill data it moves to the releasing muzzle, then for 5 s
// fires a fan of six skill bullets (SKILLBULLET) at every 0.15 s passed (each 5 frames here: 30 fans), spread 5
// degrees apart around the sight direction, and is gone; "split destroy" ends it at once.
public class SkillSplitTests
{
    static Transform[] Bullets()
    {
        return PoolManager.Pools["MyGame"].transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name.StartsWith(ResoucesLoading.SKILLBULLET)).ToArray();
    }

    [Fact]
    public void SplitShotFiresFansOfSixBulletsForFiveSeconds()
    {
        EngineLoop.Reset();
        AiKit.Pools(ResoucesLoading.SKILLBULLET);
        vp_GlobalEventReturn<Vector3>.Register(EventName.GETSIGHTPOINT, () => new Vector3(1f, 0f, 10f));
        Transform muzzle = new GameObject("muzzle").transform;
        muzzle.position = new Vector3(1f, 0f, 0f);
        SkillInfo skill = new SkillInfo(1, 2);
        skill.m_ReleaseTransform = muzzle;
        GameObject split = new GameObject("split");
        split.AddComponent<SkillSplit>();
        EngineLoop.Step();

        vp_TargetEvent<MessageType, object>.Send(split, "TargetMessageType", MessageType.MSG_CREAFESKILLEFFECT, skill);
        EngineLoop.RunFrames(14);
        Assert.Empty(Bullets());
        EngineLoop.RunFrames(7);
        Transform[] fan = Bullets();
        Assert.Equal(6, fan.Length);
        Assert.Equal(muzzle.position, split.transform.position);
        Assert.All(fan, b => Assert.Equal(muzzle.position, b.position));
        float[] yaws = fan.Select(b => Mathf.DeltaAngle(0f, b.eulerAngles.y)).OrderBy(y => y).ToArray();
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(5f, yaws[i + 1] - yaws[i], 2);
        }
        EngineLoop.RunFrames(140);
        Assert.True(split != null);
        EngineLoop.RunFrames(10);
        Assert.True(split == null);
        Assert.Equal(180, Bullets().Length);

        GameObject other = new GameObject("split");
        other.AddComponent<SkillSplit>();
        EngineLoop.Step();
        vp_GlobalEvent<MessageType, object>.Send("GlobalMessageType", MessageType.MSG_SPLITDESTORY, null);
        EngineLoop.Step();
        Assert.True(other == null);
    }
}

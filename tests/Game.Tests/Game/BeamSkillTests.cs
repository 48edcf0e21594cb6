using UnityEngine;
using Xunit;
using static GameDefine;

// Beam skills: the laser (SkillLaserEffect) and the blood-sucking beam (BloodSukingEffect), given their skill, sit
// on the gun's muzzle and keep their lines stretched to the sight point as it moves, for the skill's duration; the
// "break skill" message ends them at once.
public class BeamSkillTests
{
    static LineRenderer Beam<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        LineRenderer line = Scenes.Child(go, "line").AddComponent<LineRenderer>();
        go.AddComponent<T>();
        return line;
    }

    static void Give(LineRenderer beam)
    {
        vp_TargetEvent<MessageType, object>.Send(beam.transform.parent.gameObject, "TargetMessageType", MessageType.MSG_CREAFESKILLEFFECT, new SkillInfo(1, 2));
    }

    [Fact]
    public void BeamsFollowTheSightPointUntilTheirTimeOrABreak()
    {
        EngineLoop.Reset();
        Vector3 sight = new Vector3(0f, 0f, 10f);
        vp_GlobalEventReturn<Vector3>.Register(EventName.GETSIGHTPOINT, () => sight);
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        PlayerData data = player.AddComponent<PlayerData>();
        data.m_GunFirePoint = new GameObject("muzzle").AddComponent<MuzzleFireOwer>();
        data.m_GunFirePoint.transform.position = new Vector3(0f, 0f, 2f);
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);
        LineRenderer laser = Beam<SkillLaserEffect>("laser");
        LineRenderer sucker = Beam<BloodSukingEffect>("sucker");
        EngineLoop.Step();

        Give(laser);
        Give(sucker);
        Assert.Same(data.m_GunFirePoint.transform, laser.transform.parent.parent);
        Assert.Equal(new Vector3(0f, 0f, 2f), sucker.transform.parent.position);
        EngineLoop.Step();
        Assert.Equal(new Vector3(0f, 8f, 0f), laser.GetPosition(1));
        Assert.Equal(new Vector3(0f, 8f, 0f), sucker.GetPosition(1));
        sight = new Vector3(0f, 0f, 6f);
        EngineLoop.Step();
        Assert.Equal(new Vector3(0f, 4f, 0f), laser.GetPosition(1));
        Assert.Equal(new Vector3(0f, 4f, 0f), sucker.GetPosition(1));
        EngineLoop.RunFrames(100);
        Assert.True(laser != null && sucker != null);
        EngineLoop.RunFrames(5);
        Assert.True(laser == null && sucker == null);

        LineRenderer broken = Beam<SkillLaserEffect>("laser");
        EngineLoop.Step();
        Give(broken);
        vp_GlobalEvent<MessageType, object>.Send("GlobalMessageType", MessageType.MSG_BREAKSKILL, null);
        EngineLoop.Step();
        Assert.True(broken == null);
    }
}

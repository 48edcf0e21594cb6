using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameDefine;

// The big-skill actions as the ActionManager runs them from the crouch: the avatar call plays "AvatarDown", fires the
// skill and stops the gun until its animation end crouches again; the skill release plays "SkillRelease", tells the
// skill to go 0.25 s later, and a forced crouch breaks it off (the skill is told to stop).
public class BigSkillActionTests
{
    [Fact]
    public void AvatarCallAndSkillReleaseRunUntilTheCrouchComesBack()
    {
        EngineLoop.Reset();
        ActionManager manager = ActionKit.Police(out Animator animator, out RoleController role);
        EngineLoop.RunFrames(1);
        ActionKit.Send(ActionEvent.Event_Crouch);
        int skills = 0;
        vp_GlobalCallback onSkill = () => skills++;
        vp_GlobalEvent.Register("SkillAct", onSkill);
        ActionKit.Send(ActionEvent.Event_AvatarSkill);
        vp_GlobalEvent.Unregister("SkillAct", onSkill);
        Assert.Equal((int)RoleActionType.E_AvatarSkill, animator.GetInteger("State"));
        Assert.True(ActionKit.Playing(animator, "AvatarDown"));
        Assert.Equal(1, skills);
        manager.gameObject.SendMessage("AniAvatarCallEnd");
        EngineLoop.RunFrames(1);
        Assert.Equal((int)RoleActionType.E_CrouchRight, animator.GetInteger("State"));

        int released = 0;
        vp_GlobalCallback onRelease = () => released++;
        vp_GlobalEvent.Register("SkillReleaseMSG", onRelease);
        List<MessageType> messages = new List<MessageType>();
        vp_GlobalCallback<MessageType, object> onMessage = (m, a) => messages.Add(m);
        vp_GlobalEvent<MessageType, object>.Register("GlobalMessageType", onMessage);
        ActionKit.Send(ActionEvent.Event_SkillRelease);
        Assert.Equal((int)RoleActionType.E_SkillRelease, animator.GetInteger("State"));
        Assert.True(ActionKit.Playing(animator, "SkillRelease"));
        Assert.Equal(0, released);
        EngineLoop.RunFrames(8);
        Assert.Equal(1, released);
        ActionKit.Send(ActionEvent.Event_ForceCrouch);
        vp_GlobalEvent.Unregister("SkillReleaseMSG", onRelease);
        vp_GlobalEvent<MessageType, object>.Unregister("GlobalMessageType", onMessage);
        Assert.Equal((int)RoleActionType.E_CrouchRight, animator.GetInteger("State"));
        Assert.Contains(MessageType.MSG_BREAKSKILL, messages);
    }

    // A released skill with no other action after it ends by itself when its time is up: the forced crouch comes back
    // and the skill is told to stop.
    [Fact]
    public void TheSkillReleaseEndsInTheCrouchWhenItsTimeIsUp()
    {
        EngineLoop.Reset();
        ActionManager manager = ActionKit.Police(out Animator animator, out RoleController role);
        EngineLoop.RunFrames(1);
        ActionKit.Send(ActionEvent.Event_Crouch);
        List<MessageType> messages = new List<MessageType>();
        vp_GlobalCallback<MessageType, object> onMessage = (m, a) => messages.Add(m);
        vp_GlobalEvent<MessageType, object>.Register("GlobalMessageType", onMessage);
        ActionKit.Send(ActionEvent.Event_SkillRelease);
        Assert.Equal((int)RoleActionType.E_SkillRelease, animator.GetInteger("State"));
        EngineLoop.RunFrames(150);
        vp_GlobalEvent<MessageType, object>.Unregister("GlobalMessageType", onMessage);
        Assert.Equal((int)RoleActionType.E_CrouchRight, animator.GetInteger("State"));
        Assert.Contains(MessageType.MSG_BREAKSKILL, messages);
    }
}

using UnityEngine;
using Xunit;
using static GameDefine;

// A role's animation states (RoleBehave): crouching and firing set the body state (crouch to the right while not
// running left, back to idle when standing up or ceasing fire); a reload sets the upper-body state for 0.15 s only;
// the end of a grenade or rocket throw tells the role (by its id) to crouch again.
public class RoleBehaveTests
{
    [Fact]
    public void RoleStatesFollowItsActions()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("role");
        Animator animator = go.AddComponent<Animator>();
        RoleBehave role = go.AddComponent<RoleBehave>();
        role.m_RoleID = 3;
        EngineLoop.Step();
        int crouched = -1;
        vp_GlobalEvent<ActionEvent, int>.Register(EventName.ACTIONEVENT, (action, id) => crouched = action == ActionEvent.Event_Crouch ? id : -1);

        role.RoleCrouch();
        Assert.Equal((int)RoleActionType.E_CrouchRight, role.GetRoleState());
        role.RoleCrouch(false);
        Assert.Equal((int)RoleActionType.E_Idle, role.GetRoleState());
        role.RoleFire(true);
        Assert.Equal((int)RoleActionType.E_Fire, role.GetRoleState());
        role.RoleReload();
        Assert.Equal((int)RoleActionType.E_Reload, animator.GetInteger("UpState"));
        EngineLoop.RunFrames(3);
        Assert.Equal((int)RoleActionType.E_Reload, animator.GetInteger("UpState"));
        EngineLoop.RunFrames(3);
        Assert.Equal(0, animator.GetInteger("UpState"));
        Assert.Equal((int)RoleActionType.E_Fire, role.GetRoleState());
        go.SendMessage("AniEventRPGFireEnd");
        Assert.Equal(3, crouched);
    }
}

using UnityEngine;
using Xunit;
using static GameDefine;

// Fire and reload as the ActionManager runs them on the player: a fire event moves the lower body from idle to the
// fire state and shoots through the camera's gun (an idle event brings idle back); a reload event plays the reload on
// the upper body for 1 s (2 s when the reload count stays above zero), tells the HUD the clip type, then resets the
// reload count and hands back to the upper-body idle.
public class FireReloadTests
{
    [Fact]
    public void FireAndReloadRunTheirStatesAndReloadReturnsToUpIdle()
    {
        EngineLoop.Reset();
        ActionKit.Police(out Animator animator, out RoleController role);
        EngineLoop.RunFrames(1);
        Assert.True(ActionKit.Playing(animator, "StandingAim"));
        Assert.Equal((int)RoleActionType.E_UpIdle, animator.GetInteger("UpState"));

        ActionKit.Send(ActionEvent.Event_Fire);
        Assert.Equal((int)RoleActionType.E_Fire, animator.GetInteger("State"));
        Assert.True(ActionKit.Playing(animator, "FireTree"));
        Assert.Equal(1, GameObject.Find("Main Camera").GetComponent<Shoot>().m_shootCount);
        ActionKit.Send(ActionEvent.Event_Idle);
        Assert.Equal((int)RoleActionType.E_Idle, animator.GetInteger("State"));

        int clip = -1;
        vp_GlobalCallback<int> onClip = t => clip = t;
        vp_GlobalEvent<int>.Register(EventName.UIADDBULLET, onClip);
        role.m_ReloadType = 2;
        role.m_ReloadCount = 0f;
        role.m_PlayerData.WeaponData.Weapon_reload_speed = 1.5f;
        vp_GlobalEvent<ActionEvent, int>.Send(EventName.UPACTIONEVENT, ActionEvent.Event_Reload, ActionKit.Role);
        EngineLoop.RunFrames(1);
        vp_GlobalEvent<int>.Unregister(EventName.UIADDBULLET, onClip);
        Assert.Equal((int)RoleActionType.E_ReloadLeft, animator.GetInteger("UpState"));
        Assert.Equal(-3f, role.m_ReloadCount);
        Assert.Equal(2, clip);
        EngineLoop.RunFrames(25);
        Assert.Equal((int)RoleActionType.E_ReloadLeft, animator.GetInteger("UpState"));
        EngineLoop.RunFrames(10);
        Assert.Equal((int)RoleActionType.E_UpIdle, animator.GetInteger("UpState"));
        Assert.Equal(1.5f, role.m_ReloadCount);
    }
}

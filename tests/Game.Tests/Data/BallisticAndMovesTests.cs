using System.Reflection;
using UnityEngine;
using Xunit;
using static GameDefine;

// The player's gun and moves from the shipped tables, on the player as ActionKit joins it: the camera's Shoot, set
// again from an M79 the player holds after a skill (its wpnConfig Ballistic_ID 2), posts wpn_ballistic row 2's flight; and the
// StateTranslate moves of a fight from cover: the fire button's stand-up (CROUCH false) ends the crouch in idle so
// that fire takes, a crouch event while firing crouches, and a death while firing breaks the fire and plays "Dead".
public class BallisticAndMovesTests
{
    [Fact]
    public void AnM79PostsItsBallisticRow()
    {
        EngineLoop.Reset();
        typeof(GunDataManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ActionKit.Police(out Animator animator, out RoleController role);
        EngineLoop.RunFrames(1);
        WeaponDataManager.instance.weaponDataInitLocal();
        role.m_PlayerData.WeaponData.LoadDataById(GunDataManager.Instance.AddGun(4101, 1).UniqueID);
        HeroBallisticData posted = null;
        vp_GlobalCallback<HeroBallisticData> onPost = b => posted = b;
        vp_GlobalEvent<HeroBallisticData>.Register(EventName.POSTBALLISTIC_ID, onPost);
        vp_GlobalEvent<MessageType, object>.Send("GlobalMessageType", MessageType.MSG_SKILLCHANGERECOVER, null);
        vp_GlobalEvent<HeroBallisticData>.Unregister(EventName.POSTBALLISTIC_ID, onPost);
        Assert.NotNull(posted);
        Assert.Equal(20f, posted.InitialSpeed);
        Assert.Equal(1.2f, posted.FlyTime);
        Assert.Equal(8f, posted.SpeedG);
        Assert.Equal(9.8f, posted.GravitySpeed);
    }

    [Fact]
    public void StandUpToFireCrouchAgainAndDieWhileFiring()
    {
        EngineLoop.Reset();
        ActionKit.Police(out Animator animator, out RoleController role);
        EngineLoop.RunFrames(1);
        ActionKit.Send(ActionEvent.Event_Crouch);
        int crouch = animator.GetInteger("State");
        vp_GlobalEvent<bool>.Send(EventName.CROUCH, false);
        EngineLoop.RunFrames(1);
        Assert.Equal((int)RoleActionType.E_Idle, animator.GetInteger("State"));
        ActionKit.Send(ActionEvent.Event_Fire);
        Assert.Equal((int)RoleActionType.E_Fire, animator.GetInteger("State"));

        ActionKit.Send(ActionEvent.Event_Crouch);
        Assert.Equal(crouch, animator.GetInteger("State"));
        vp_GlobalEvent<bool>.Send(EventName.CROUCH, false);
        EngineLoop.RunFrames(1);
        ActionKit.Send(ActionEvent.Event_Fire);
        ActionKit.Send(ActionEvent.Event_Dead);
        Assert.Equal((int)RoleActionType.E_Dead, animator.GetInteger("State"));
        Assert.True(ActionKit.Playing(animator, "Dead"));
        Assert.Equal(E_GameState.E_Dead, PlayerDataManager.GetInstance().m_gameState);
        PlayerDataManager.GetInstance().m_gameState = E_GameState.E_GamePlay;
    }
}

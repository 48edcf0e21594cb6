using UnityEngine;
using Xunit;
using static GameDefine;

// Death, rebirth and victory through the ActionManager: a dead player plays "Dead", the game state turns dead and
// fire is given up; fire events are rejected while dead; a reborn ends the death with the resurgence (god mode for
// 3 s, back to the crouch at its cover); a victory breaks the crouch, plays "victory" and ends the game, after which
// no action event is taken.
public class DeadVictoryTests
{
    [Fact]
    public void DeathRejectsFireRebornCrouchesAndVictoryEndsTheGame()
    {
        EngineLoop.Reset();
        ActionKit.Police(out Animator animator, out RoleController role);
        EngineLoop.RunFrames(1);
        ActionKit.Send(ActionEvent.Event_Crouch);
        int giveUp = 0;
        vp_GlobalCallback onGiveUp = () => giveUp++;
        vp_GlobalEvent.Register(EventName.GIVEUPFIRE, onGiveUp);
        ActionKit.Send(ActionEvent.Event_Dead);
        vp_GlobalEvent.Unregister(EventName.GIVEUPFIRE, onGiveUp);
        Assert.Equal((int)RoleActionType.E_Dead, animator.GetInteger("State"));
        Assert.True(ActionKit.Playing(animator, "Dead"));
        Assert.Equal(E_GameState.E_Dead, PlayerDataManager.GetInstance().m_gameState);
        Assert.Equal(1, giveUp);

        ActionKit.Send(ActionEvent.Event_Fire);
        Assert.Equal((int)RoleActionType.E_Dead, animator.GetInteger("State"));

        ActionKit.Send(ActionEvent.Event_Reborn);
        Assert.Equal(E_GameState.E_God, PlayerDataManager.GetInstance().m_gameState);
        Assert.Equal((int)RoleActionType.E_CrouchRight, animator.GetInteger("State"));
        EngineLoop.RunFrames(95);
        Assert.Equal(E_GameState.E_GamePlay, PlayerDataManager.GetInstance().m_gameState);

        ActionKit.Send(ActionEvent.Event_Victory);
        Assert.Equal((int)RoleActionType.E_Vectory, animator.GetInteger("State"));
        Assert.True(ActionKit.Playing(animator, "victory"));
        Assert.True(PlayerDataManager.GetInstance().m_IsGameOver);
        Assert.True(role.m_IsGameOver);
        ActionKit.Send(ActionEvent.Event_Fire);
        Assert.Equal((int)RoleActionType.E_Vectory, animator.GetInteger("State"));
        PlayerDataManager.GetInstance().m_IsGameOver = false;
    }
}

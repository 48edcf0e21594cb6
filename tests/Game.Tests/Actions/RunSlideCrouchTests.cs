using UnityEngine;
using Xunit;
using static GameDefine;

// Moving between covers as the ActionManager runs it: the level start sends the scene run to the first cover; on
// arrival the player slides in (to the side of its run) and crouches behind it; a move to the right from the crouch
// runs right to the next cover, and the crouch ends by giving fire back 0.2 s later.
public class RunSlideCrouchTests
{
    [Fact]
    public void SceneRunSlidesIntoTheFirstCoverAndARightMoveRunsToTheNext()
    {
        EngineLoop.Reset();
        ActionKit.Police(out Animator animator, out RoleController role);
        SceneCover first = new GameObject("cover1").AddComponent<SceneCover>();
        first.m_tag = 1;
        first.transform.position = new Vector3(0f, 0f, 10f);
        SceneCover second = new GameObject("cover2").AddComponent<SceneCover>();
        second.m_tag = 2;
        second.transform.position = new Vector3(8f, 0f, 10f);
        role.m_coversManager.AddSceneCover(2, second, EnemyModel.E_TEAM.Player);
        role.m_coversManager.AddSceneCover(1, first, EnemyModel.E_TEAM.Player);
        EngineLoop.RunFrames(1);
        int arrived = 0;
        vp_GlobalCallback onArrive = () => arrived++;
        vp_GlobalEvent.Register(EventName.PLAYARRIVE, onArrive);

        role.RunToFirstCover();
        EngineLoop.RunFrames(2);
        Assert.Equal((int)RoleActionType.E_SceneRun, animator.GetInteger("State"));
        Assert.True(ActionKit.Playing(animator, "SceneRun"));
        Assert.True(role.IsRunToTarget);
        Assert.Equal(-0.35f, role.m_PlayerData.m_TargetPos.x, 3);
        Assert.Equal(10.75f, role.m_PlayerData.m_TargetPos.z, 3);
        EngineLoop.RunFrames(5);
        Assert.Equal(0, arrived);

        role.transform.position = role.m_PlayerData.m_TargetPos;
        EngineLoop.RunFrames(1);
        Assert.Equal((int)RoleActionType.E_SlideLeft, animator.GetInteger("State"));
        Assert.True(ActionKit.Playing(animator, "CrouchLeftSlide"));
        EngineLoop.RunFrames(2);
        Assert.Equal((int)RoleActionType.E_CrouchLeft, animator.GetInteger("State"));
        Assert.Equal(1, arrived);
        Assert.False(role.m_IsCanFire);

        vp_GlobalEvent.Send(EventName.RIGHTMOVE);
        EngineLoop.RunFrames(1);
        vp_GlobalEvent.Unregister(EventName.PLAYARRIVE, onArrive);
        Assert.Equal((int)RoleActionType.E_RunRight, animator.GetInteger("State"));
        Assert.True(ActionKit.Playing(animator, "RunRight"));
        Assert.Equal(7.65f, role.m_PlayerData.m_TargetPos.x, 3);
        EngineLoop.RunFrames(7);
        Assert.True(role.m_IsCanFire);
    }
}

using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

// The shield king's attacks: the axe flies for the distance to the player's head over the skill's speed, the crack
// runs from the king to the skill's distance past the player, the king jumps along an arc of the skill's time, and
// the camera is turned to its landing place once; the axe warning aims at the player's head unless a target is set.
// (The jump eases out, as DOTween's default ease: the top of the arc is reached at about 0.3 of the time.)
public class KingShieldAttackTaskTests
{
    const string Enemy = "BehaviorDesigner.Runtime.Tasks.Enemy.";

    static EnemyModel Foe(Vector3 at)
    {
        EnemyModel foe = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "foe");
        foe.RobotData.m_team = EnemyModel.E_TEAM.Player;
        foe.transform.position = at;
        return foe;
    }

    [Fact]
    public void AxeTimeIsTheDistanceToTheHeadOverTheSkillSpeedSetOnce()
    {
        EngineLoop.Reset();
        Foe(new Vector3(6f, 0f, 0f));
        EnemyModel king = TaskEnemyKit.Enemy("king");
        BehaviorTree tree = king.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_axeTime", 0f);
        Task axe = AiKit.New(Enemy + "SetAxeTimeBegin").With("m_skillId", "10103").With("m_param", "param_3");
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, axe));
        float end = (float)AiKit.Var(tree, "m_axeTime");
        Assert.Equal(Time.time + 4f, end, 4);
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, axe.LastStatus);
        Assert.Equal(end, AiKit.Var(tree, "m_axeTime"));
    }

    [Fact]
    public void CrackRunsFromTheKingToTheSkillDistancePastThePlayer()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        EnemyModel foe = Foe(new Vector3(6f, 0f, 0f));
        foe.transform.forward = Vector3.right;
        EnemyModel king = TaskEnemyKit.Enemy("king");
        king.transform.position = new Vector3(0f, 0f, 2f);
        BehaviorTree tree = king.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_curSkillId", "10301");
        tree.SetVariableValue("m_to", Vector3.zero);
        tree.SetVariableValue("m_from", Vector3.zero);
        Task warn = AiKit.New(Enemy + "SetCrackWarn").With("m_effId", "warn").With("m_delay", 1f);
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, warn));
        Assert.True(Vector3.Distance(new Vector3(13f, 0f, 0f), (Vector3)AiKit.Var(tree, "m_to")) < 1e-4f);
        Assert.Equal(new Vector3(0f, 0f, 2f), AiKit.Var(tree, "m_from"));
    }

    [Fact]
    public void JumpFollowsAnArcAsHighAsTheShareOfTheDistanceAndLandsAfterTheSkillTime()
    {
        EngineLoop.Reset();
        EnemyModel king = TaskEnemyKit.Enemy("king");
        BehaviorTree tree = king.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_curSkillId", "10103");
        tree.SetVariableValue("m_to", new Vector3(8f, 0f, 0f));
        tree.SetVariableValue("m_from", Vector3.zero);
        Task jump = AiKit.New(Enemy + "JumpToTarget").With("m_bToTar", true).With("m_high", 0.5f);
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, jump));
        tree.DisableBehavior();
        Assert.True(king.Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.jump2"));

        EngineLoop.RunFrames(12);
        Assert.True(king.transform.position.y > 3.5f);
        Assert.InRange(king.transform.position.x, 3f, 5f);
        EngineLoop.RunFrames(35);
        Assert.Equal(new Vector3(8f, 0f, 0f), king.transform.position);
    }

    [Fact]
    public void FovTurnsTheCameraToTheTargetOnceAndTheOtherWayEndsIt()
    {
        EngineLoop.Reset();
        List<Vector3> begun = new List<Vector3>();
        int ended = 0;
        vp_GlobalCallback<Vector3> onBegin = v => begun.Add(v);
        vp_GlobalCallback onEnd = () => ended++;
        vp_GlobalEvent<Vector3>.Register(EventName.CAMERA_FEATURE_BEGIN, onBegin);
        vp_GlobalEvent.Register(EventName.CAMERA_FEATURE_END, onEnd);
        EnemyModel king = TaskEnemyKit.Enemy("king");
        BehaviorTree tree = king.GetComponent<BehaviorTree>();
        Vector3 landing = new Vector3(1f, 0f, 9f);
        tree.SetVariableValue("m_target", landing);
        Task toTarget = AiKit.New(Enemy + "SendFovToCam").With("m_fovTo", true);
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, toTarget, 3));
        Task back = AiKit.New(Enemy + "SendFovToCam").With("m_fovTo", false);
        BehaviorTree other = TaskEnemyKit.Enemy("king2").GetComponent<BehaviorTree>();
        other.SetVariableValue("m_target", landing);
        Assert.Equal(TaskStatus.Success, AiKit.Run(other, back, 2));
        vp_GlobalEvent<Vector3>.Unregister(EventName.CAMERA_FEATURE_BEGIN, onBegin);
        vp_GlobalEvent.Unregister(EventName.CAMERA_FEATURE_END, onEnd);
        Assert.Equal(new[] { landing }, begun.ToArray());
        Assert.Equal(1, ended);
    }

    [Fact]
    public void TargetWarnTakesThePlayersHeadOnlyWhenNoTargetIsSet()
    {
        EngineLoop.Reset();
        EnemyModel foe = Foe(new Vector3(3f, 0f, 7f));
        foe.HitPoint.transform.localPosition = new Vector3(0f, 1.6f, 0f);
        EnemyModel king = AiKit.Enemy(1, "king");
        BehaviorTree tree = king.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_target", Vector3.zero);
        Task warn = AiKit.New(Enemy + "SetTargetWarn");
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, warn));
        Assert.Equal(new Vector3(3f, 1.6f, 7f), AiKit.Var(tree, "m_target"));
        foe.transform.position = new Vector3(-5f, 0f, 0f);
        EngineLoop.Step();
        Assert.Equal(new Vector3(3f, 1.6f, 7f), AiKit.Var(tree, "m_target"));
    }
}

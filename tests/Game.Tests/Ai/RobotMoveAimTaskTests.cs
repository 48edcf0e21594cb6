using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The Zenvalor robot tasks of the pvp/pve robots: a robot picks the next free cover beside its own, runs there by its
// nav agent and turns to the closest enemy of the other side to aim at its head (or aims its RPG).
public class RobotMoveAimTaskTests
{
    [Fact]
    public void NextTargetLeavesItsCoverForTheFreeNeighbourAndStandsBehindIt()
    {
        EngineLoop.Reset();
        CoversManager covers = AiKit.Covers(2);
        EnemyModel robot = TaskEnemyKit.Enemy("robot");
        robot.ID = "r1";
        robot.RobotData.m_team = EnemyModel.E_TEAM.Enemy;
        robot.RobotData.m_grenadeCount = 1;
        robot.RobotData.m_rpgCount = 1;
        Vector3 old = covers.UseCoverSubPos(0, EnemyModel.E_TEAM.Enemy, "r1", robot);
        List<Vector3> taken = new List<Vector3> { old };
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = taken });
        BehaviorTree tree = robot.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_currentCoverIndex", 0);
        tree.SetVariableValue("m_PreTarget", -1);
        tree.SetVariableValue("m_nextTarget", old);

        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, new AcRobotNextTarget()));
        Vector3 place = new Vector3(-0.35f, 0f, 10.8f);
        Assert.Equal(1, AiKit.Var(tree, "m_currentCoverIndex"));
        Assert.Equal(0, AiKit.Var(tree, "m_PreTarget"));
        Assert.Equal(place, AiKit.Var(tree, "m_nextTarget"));
        Assert.Equal(place, robot.NextTarget);
        Assert.Equal(place, robot.RobotData.m_nextPos);
        Assert.Equal(new[] { place }, taken.ToArray());
        Assert.Empty(covers.GetCoverByIndex(EnemyModel.E_TEAM.Enemy, 0).GetOwners());
        Assert.Equal(new[] { "r1" }, covers.GetCoverByIndex(EnemyModel.E_TEAM.Enemy, 1).GetOwners().ToArray());
    }

    [Fact]
    public void RunningGoesByTheNavAgentUntilWithinAMetreThenSnapsToTheTarget()
    {
        EngineLoop.Reset();
        EnemyModel robot = TaskEnemyKit.Enemy("robot");
        robot.Loaded = true;
        robot.EnemyDead = false;
        robot.Enemy_speed = 3f;
        robot.guideId = "7";
        BehaviorTree tree = robot.GetComponent<BehaviorTree>();
        Vector3 target = new Vector3(0f, 0f, 10f);
        tree.SetVariableValue("m_nextTarget", target);
        tree.SetVariableValue("m_spawn", true);
        List<string> arrived = new List<string>();
        vp_GlobalCallback<string, string> onGuide = (kind, id) => arrived.Add(kind + ":" + id);
        vp_GlobalEvent<string, string>.Register("GuideSystemEventName", onGuide);
        NavMeshAgent agent = robot.GetComponent<NavMeshAgent>();

        Task run = new AcRobotRunning();
        Assert.Equal(TaskStatus.Failure, AiKit.Run(tree, run));
        Assert.True(agent.enabled);
        Assert.Equal(target, agent.destination);
        Assert.Equal(3f, agent.speed);
        Assert.Empty(arrived);

        robot.transform.position = new Vector3(0.5f, 0f, 9.5f);
        EngineLoop.Step();
        vp_GlobalEvent<string, string>.Unregister("GuideSystemEventName", onGuide);
        Assert.Equal(TaskStatus.Success, run.LastStatus);
        Assert.Equal(target, robot.transform.position);
        Assert.False(agent.enabled);
        Assert.False((bool)AiKit.Var(tree, "m_spawn"));
        Assert.Equal(new[] { "EnemyArrive:7" }, arrived.ToArray());
    }

    [Fact]
    public void AimTurnsToTheHeadOfTheNearestFoeAndRpgAimPlaysTheRpgPose()
    {
        EngineLoop.Reset();
        SaveManager.Instance.SetBoxHp(false);
        EnemyModel foe = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "foe");
        foe.RobotData.m_team = EnemyModel.E_TEAM.Player;
        foe.transform.position = new Vector3(10f, 0f, 0f);
        EnemyModel robot = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "robot");
        robot.RobotData.m_team = EnemyModel.E_TEAM.Enemy;
        AiKit.Declare(robot, "m_aimTarget", new SharedTransform());
        AiKit.SetVar(robot, "m_r_aim", 5f);

        Assert.Equal(TaskStatus.Success, AiKit.Run(robot, new AcRobotAim()));
        Assert.Same(foe.HitPoint.transform, AiKit.Var(robot, "m_aimTarget"));
        Assert.True(robot.transform.forward.x > 0.99f);
        Assert.True(robot.Animator.GetCurrentAnimatorStateInfo(0).IsName("BaseLayer.StandingAim"));
        Assert.InRange((float)AiKit.Var(robot, "m_r_aim"), -0.3f, 0.3f);

        EnemyModel rpg = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "rpg");
        AiKit.SetVar(rpg, "m_r_aim", 5f);
        Assert.Equal(TaskStatus.Success, AiKit.Run(rpg, new AcRobotRpgAim()));
        Assert.True(rpg.Animator.GetCurrentAnimatorStateInfo(0).IsName("BaseLayer.aim_stand_RPG_right"));
        Assert.InRange((float)AiKit.Var(rpg, "m_r_aim"), -0.3f, 0.3f);
    }
}

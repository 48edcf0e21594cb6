using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// A robot's start in its tree: counters reset from its weapon and robot data, one place per cover of its attack list,
// and its first run goes to a free place behind the cover the level gives it (0.8 m behind), shared with the others.
public class RobotSetTargetTests
{
    [Fact]
    public void RobotStartsWithFullCountersAndRunsBehindItsLevelCover()
    {
        EngineLoop.Reset();
        AiKit.Covers(3);
        List<Vector3> taken = new List<Vector3>();
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = taken });
        EnemyModel robot = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "robot");
        robot.ID = "robot";
        robot.WeaponData = new WeaponData();
        robot.RobotData.m_team = EnemyModel.E_TEAM.Enemy;
        robot.RobotData.m_grenadeCount = 2;
        robot.RobotData.m_rpgCount = 1;
        robot.attack_pos = new[] { "1", "2" };
        robot.SceneRun_CoverID = "1";
        robot.Loaded = true;
        AiKit.Declare(robot, "m_allTarget", new SharedVec3List { Value = new List<Vector3>() });
        AiKit.Declare(robot, "m_allTargetDic", new SharedDicVec3 { Value = new Dictionary<Vector3, Blindage>() });
        AiKit.Declare(robot, "m_currentCoverIndex", new SharedInt { Value = 2 });
        AiKit.SetVar(robot, "m_dead", true);

        Assert.Equal(TaskStatus.Success, AiKit.Run(robot, new AcRobotSetTarget()));
        robot.GetComponent<BehaviorTree>().DisableBehavior();
        Assert.Equal(1, AiKit.Var(robot, "m_currentCoverIndex"));
        Assert.Equal(2, AiKit.Var(robot, "m_grenadeCount"));
        Assert.Equal(1, AiKit.Var(robot, "m_rpgCount"));
        Assert.Equal(false, AiKit.Var(robot, "m_dead"));
        Assert.Equal(2, ((Dictionary<Vector3, Blindage>)AiKit.Var(robot, "m_allTargetDic")).Count);
        Vector3 next = (Vector3)AiKit.Var(robot, "m_nextTarget");
        Assert.Equal(new Vector3(-0.35f, 0f, 10.8f), next);
        Assert.Equal(next, robot.NextTarget);
        Assert.Equal(next, robot.RobotData.m_nextPos);
        Assert.Equal(new[] { next }, taken.ToArray());
    }
}

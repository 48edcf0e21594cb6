using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The robot tasks of Manager/BehaviourTree/Tasks/Robot, each run in the robot's tree.
public class RobotTaskTests
{
    [Fact]
    public void AcSetVariableAndIsVariableTrueShareAFlag()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT);
        AiKit.SetVar(e, "m_canThrow", false);
        Task check = new IsVariableTrue { m_variable = "m_canThrow" };
        Assert.Equal(TaskStatus.Failure, AiKit.Run(e, check));
        AiKit.Run(e, new AcSetVariable { m_variable = "m_canThrow", m_active = true });
        Assert.True((bool)AiKit.Var(e, "m_canThrow"));
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, check.LastStatus);
    }

    [Fact]
    public void CompareSharedAmountComparesWithTheShareOfTheOther()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT);
        Task larger = new CompareSharedAmount { variable = 5, compareTo = 10, percent = 0.4f, isLarger = true };
        Task notLarger = new CompareSharedAmount { variable = 3, compareTo = 10, percent = 0.4f, isLarger = true };
        Task smaller = new CompareSharedAmount { variable = 5, compareTo = 10, percent = 0f, isLarger = false };
        e.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().AddTask(larger);
        e.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().AddTask(notLarger);
        Assert.Equal(TaskStatus.Success, AiKit.Run(e, smaller));
        Assert.Equal(TaskStatus.Success, larger.LastStatus);
        Assert.Equal(TaskStatus.Failure, notLarger.LastStatus);
    }

    [Fact]
    public void IsRobotFirstBornFollowsTheRobotData()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT);
        Task task = new IsRobotFirstBorn();
        Assert.Equal(TaskStatus.Success, AiKit.Run(e, task));
        e.RobotData.m_firstSpawn = false;
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, task.LastStatus);
    }
}

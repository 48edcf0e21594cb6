using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// Walking between points: the Bust tasks, IsLastPoint and the zombie's target and attack choice.
public class WalkTaskTests
{
    [Fact]
    public void BustWalksItsBlindagePointsToTheLast()
    {
        EngineLoop.Reset();
        new GameObject("blindage_1").transform.position = new Vector3(1f, 0f, 0f);
        new GameObject("blindage_2").transform.position = new Vector3(2f, 0f, 0f);
        EnemyModel bust = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BUST);
        bust.attack_pos = new[] { "1", "2" };
        bust.Enemy_speed = 2f;
        AiKit.SetVar(bust, "m_allTarget", new List<Vector3>());
        AiKit.SetVar(bust, "m_lastTarget", Vector3.one);
        Task init = new PointInit();
        Assert.Equal(TaskStatus.Running, AiKit.Run(bust, init));
        bust.Loaded = true;
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, init.LastStatus);
        Assert.Equal(new Vector3(2f, 0f, 0f), AiKit.Var(bust, "m_lastTarget"));


        EnemyModel walker = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BUST, "walker");
        walker.Enemy_speed = 2f;
        AiKit.SetVar(walker, "m_allTarget", new List<Vector3> { Vector3.right, 2f * Vector3.right });
        AiKit.SetVar(walker, "m_nextTarget", Vector3.right);
        AiKit.SetVar(walker, "m_lastTarget", 2f * Vector3.right);
        Task last = new IsLastPoint();
        walker.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().AddTask(last);
        Assert.Equal(TaskStatus.Success, AiKit.Run(walker, new SetNextPoint()));
        Assert.Equal(TaskStatus.Failure, last.LastStatus);
        Assert.Equal(2f * Vector3.right, walker.NextTarget);
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, last.LastStatus);
        Assert.Equal(TaskStatus.Success, AiKit.Run(walker, new MoveToPoint()));
        Assert.Equal(2f * Vector3.right, walker.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(2f, walker.GetComponent<NavMeshAgent>().speed);
    }

    [Fact]
    public void ZombieMovesToTheChosenBlindagePoint()
    {
        EngineLoop.Reset();
        EnemyModel zombie = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_NM1);
        List<Vector3> points = new List<Vector3>();
        for (int i = 0; i < 6; i++)
        {
            points.Add(new Vector3(i, 0f, 0f));
        }
        AiKit.SetVar(zombie, "m_allBlindageTarget", points);
        AiKit.SetVar(zombie, "m_nextTargetIndex", 1);
        AiKit.SetVar(zombie, "m_blindCount", 3);
        AiKit.SetVar(zombie, "m_nextTarget", Vector3.zero);
        Assert.Equal(TaskStatus.Success, AiKit.Run(zombie, new SetMoveNextTarget()));
        Assert.InRange(((Vector3)AiKit.Var(zombie, "m_nextTarget")).x, 3f, 5f);
        Assert.Equal(TaskStatus.Success, AiKit.Run(zombie, new ZombieAcMove()));
        Assert.Equal(AiKit.Var(zombie, "m_nextTarget"), zombie.GetComponent<NavMeshAgent>().destination);
    }

    [Fact]
    public void ZombieAttackIndexAndSkillStateAreChosenAndChecked()
    {
        EngineLoop.Reset();
        EnemyModel zombie = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS1);
        AiKit.SetVar(zombie, "m_attactId", 0);
        AiKit.Run(zombie, new SetAttactIndex());
        Assert.InRange((int)AiKit.Var(zombie, "m_attactId"), 1, 2);
        EnemyModel other = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS1, "other");
        AiKit.SetVar(other, "m_attactId", 2);
        other.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().AddTask(new IsAttactIndex().With("m_index", 1));
        Assert.Equal(TaskStatus.Success, AiKit.Run(other, new IsAttactIndex().With("m_index", 2)));
        Assert.Equal(TaskStatus.Failure, other.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().Tasks[0].LastStatus);

        AiKit.SetVar(zombie, "m_curSkillId", "1");
        AiKit.Run(zombie, new SetStateBySkillID());
        Assert.Equal((int)zombie.GetSkillFloatValue("1", "skill_type"), AiKit.Var(zombie, "m_aiState"));
    }
}

using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The enemy conditionals of Enemy/BehaviorNew/Conditionals, each run in the enemy's tree.
public class EnemyConditionalTests
{
    [Fact]
    public void IsAiStateAndIsActSteteCompareTheTreeState()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy();
        AiKit.SetVar(e, "m_aiState", 2);
        AiKit.SetVar(e, "m_ActType", 1);
        Task same = new IsAiState().With("m_status", 2);
        Task other = new IsAiState().With("m_status", 3);
        Task act = new IsActStete().With("m_ActStatus", (GameDefine.AIActType)1);
        e.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().AddTask(same);
        e.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().AddTask(other);
        Assert.Equal(TaskStatus.Success, AiKit.Run(e, act));
        Assert.Equal(TaskStatus.Success, same.LastStatus);
        Assert.Equal(TaskStatus.Failure, other.LastStatus);
    }

    [Fact]
    public void IsAiAlwaysAimFailsOnlyForSnipers()
    {
        EngineLoop.Reset();
        Assert.Equal(TaskStatus.Failure, AiKit.Run(AiKit.Enemy(3, "sniper"), new IsAiAlwaysAim()));
        Assert.Equal(TaskStatus.Success, AiKit.Run(AiKit.Enemy(1, "normal"), new IsAiAlwaysAim()));
    }

    [Fact]
    public void IsAiLoadedFollowsTheModel()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy();
        Task task = new IsAiLoaded();
        Assert.Equal(TaskStatus.Failure, AiKit.Run(e, task));
        e.Loaded = true;
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, task.LastStatus);
    }

    [Fact]
    public void IsAiArrivedMarksThePeopleArrivedNearTheDestination()
    {
        EngineLoop.Reset();
        int arrived = 0;
        vp_GlobalEvent.Register(EventName.PEOPLE_ARRIVED, () => arrived++);
        EnemyModel e = AiKit.Enemy(8);
        e.GetComponent<NavMeshAgent>().SetDestination(new Vector3(5f, 0f, 0f));
        Task task = new IsAiArrived();
        Assert.Equal(TaskStatus.Failure, AiKit.Run(e, task));
        e.GetComponent<NavMeshAgent>().SetDestination(new Vector3(0.3f, 0f, 0f));
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, task.LastStatus);
        Assert.True((bool)e.IsArrived);
        Assert.Equal(1, arrived);
    }

    [Fact]
    public void IsArriveDestinationUsesItsDetectDistance()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy();
        e.GetComponent<NavMeshAgent>().SetDestination(new Vector3(2f, 0f, 0f));
        Assert.Equal(TaskStatus.Failure, AiKit.Run(e, AiKit.New("IsArriveDestination")));
        EnemyModel far = AiKit.Enemy(1, "far");
        far.GetComponent<NavMeshAgent>().SetDestination(new Vector3(2f, 0f, 0f));
        Assert.Equal(TaskStatus.Success, AiKit.Run(far, AiKit.New("IsArriveDestination").With("m_DetectDis", 3f)));
    }

    [Fact]
    public void IsAiNeedChangeWhenTheMagazineIsNotFull()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy();
        e.WeaponData = new WeaponData { Weapon_magazine_size = 30 };
        AiKit.SetVar(e, "m_currentBulletCount", 12);
        Task task = new IsAiNeedChange();
        Assert.Equal(TaskStatus.Success, AiKit.Run(e, task));
        AiKit.SetVar(e, "m_currentBulletCount", 30);
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, task.LastStatus);
    }

    [Fact]
    public void IsAiRandomComparesWithTheEnemyAiTable()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy();
        float limit = e.GetAiFloatValue("aim_crouch");
        AiKit.SetVar(e, "m_aiRandom", limit - 0.1f);
        Task task = new IsAiRandom().With("m_aiRandom", "aim_crouch");
        Assert.Equal(TaskStatus.Success, AiKit.Run(e, task));
        AiKit.SetVar(e, "m_aiRandom", limit + 0.1f);
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, task.LastStatus);
    }

    [Fact]
    public void AiTimeConditionalsCompareWithTheClock()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy();
        AiKit.SetVar(e, "m_aiTime", 1000f);
        AiKit.SetVar(e, "m_aniTime", -1f);
        Task over = new IsAiTimeOver();
        Task zero = new IsAiTimeZero();
        Task before = new IsAiTimeOverBefore().With("before", 1000.5f);
        Task ani = new IsAniTimeOver();
        BehaviorDesigner.Runtime.BehaviorTree tree = e.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>();
        tree.AddTask(over);
        tree.AddTask(zero);
        tree.AddTask(before);
        AiKit.Run(e, ani);
        Assert.Equal(TaskStatus.Failure, over.LastStatus);
        Assert.Equal(TaskStatus.Failure, zero.LastStatus);
        Assert.Equal(TaskStatus.Success, before.LastStatus);
        Assert.Equal(TaskStatus.Success, ani.LastStatus);
        AiKit.SetVar(e, "m_aiTime", 0.01f);
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, over.LastStatus);
        Assert.Equal(0f, (float)AiKit.Var(e, "m_aiTime"));
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, zero.LastStatus);
    }

    [Fact]
    public void IsBloodBelowValueComparesTheHealthShare()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy();
        e.enemy_HP = 200f;
        e.Enemy_CurrentHp = 50f;
        Task task = new IsBloodBelowValue { target = 0.3f };
        Assert.Equal(TaskStatus.Success, AiKit.Run(e, task));
        e.Enemy_CurrentHp = 100f;
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, task.LastStatus);
    }
}

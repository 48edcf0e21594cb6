using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The BossShooter tasks, each run in the boss's tree.
public class BossShooterTaskTests
{
    [Fact]
    public void CheckSkillIdAndGetSkillParamReadTheSkillTable()
    {
        EngineLoop.Reset();
        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER);
        float type = boss.GetSkillFloatValue("10103", "skill_type");
        Task same = new CheckSkillID { m_skillStr = "10103", m_skillType = type };
        Task other = new CheckSkillID { m_skillStr = "10103", m_skillType = type + 1f };
        boss.GetComponent<BehaviorTree>().AddTask(other);
        Assert.Equal(TaskStatus.Success, AiKit.Run(boss, same));
        Assert.Equal(TaskStatus.Failure, other.LastStatus);

        AiKit.SetVar(boss, "m_param", 0f);
        SharedFloat target = (SharedFloat)boss.GetComponent<BehaviorTree>().GetVariable("m_param");
        Task param = new GetSkillParam().With("m_skillId", (SharedString)"10103").With("m_param", "param_3").With("m_targetParam", target);
        Assert.Equal(TaskStatus.Success, AiKit.Run(boss, param));
        Assert.Equal(boss.GetSkillFloatValue("10103", "param_3"), (float)AiKit.Var(boss, "m_param"));
    }

    [Fact]
    public void MoveToPointByTypeFlashesOrWalks()
    {
        EngineLoop.Reset();
        EnemyModel flash = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER, "flash");
        AiKit.SetVar(flash, "m_nextTarget", new Vector3(3f, 0f, 4f));
        AiKit.Run(flash, new MoveToPointByType { m_moveType = MoveToPointByType.MoveType.T_Flash });
        Assert.Equal(new Vector3(3f, 0f, 4f), flash.transform.position);
        Assert.False(flash.GetComponent<NavMeshAgent>().enabled);

        EnemyModel walk = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER, "walk");
        walk.Enemy_speed = 1.5f;
        AiKit.SetVar(walk, "m_nextTarget", new Vector3(3f, 0f, 4f));
        Assert.Equal(TaskStatus.Success, AiKit.Run(walk, new MoveToPointByType { m_moveType = MoveToPointByType.MoveType.T_Move }));
        Assert.Equal(Vector3.zero, walk.transform.position);
        Assert.Equal(new Vector3(3f, 0f, 4f), walk.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(1.5f, walk.GetComponent<NavMeshAgent>().speed);
    }

    [Fact]
    public void ResetBossShooterDataClearsTheBossState()
    {
        EngineLoop.Reset();
        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER);
        AiKit.SetVar(boss, "m_aiState", 3);
        AiKit.SetVar(boss, "m_AttackMove", true);
        Assert.Equal(TaskStatus.Success, AiKit.Run(boss, AiKit.New("ResetBossShooterData")));
        Assert.Equal(0, AiKit.Var(boss, "m_aiState"));
        Assert.Equal(false, AiKit.Var(boss, "m_AttackMove"));
    }

    [Fact]
    public void SetRoleVisibleHidesTheBossWhenTheShooterModelIsShown()
    {
        EngineLoop.Reset();
        new GameObject("m007_sqs").AddComponent<SkinnedMeshRenderer>();
        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER);
        AiKit.Run(boss, new SetRoleVisible { IsShowRole = false });
        Assert.Equal(-1000f, boss.transform.position.y);
    }
}

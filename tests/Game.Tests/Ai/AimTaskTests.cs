using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// Aiming: the enemy picks its target through GameModeManager and turns to it; the BaoJun boss looks and walks.
public class AimTaskTests
{
    static EnemyModel Ally(Vector3 at)
    {
        EnemyModel ally = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "ally");
        ally.RobotData.m_team = EnemyModel.E_TEAM.Player;
        ally.transform.position = at;
        Scenes.Child(ally.gameObject, "head").transform.localPosition = new Vector3(0f, 1.6f, 0f);
        return ally;
    }

    [Fact]
    public void AcAimOtherTargetsTheHeadOfTheOtherSideAndRobotsFailWithoutOne()
    {
        EngineLoop.Reset();
        EnemyModel ally = Ally(new Vector3(10f, 0f, 0f));
        EnemyModel e = AiKit.Enemy();
        AiKit.Declare(e, "m_aimTarget", new SharedTransform());
        Assert.Equal(TaskStatus.Success, AiKit.Run(e, new AcAimOther()));
        Assert.Same(ally.HitPoint.transform, AiKit.Var(e, "m_aimTarget"));
        Assert.True(e.transform.forward.x > 0.9f);

        EnemyModel robot = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "robot");
        robot.RobotData.m_team = EnemyModel.E_TEAM.Player;
        AiKit.Declare(robot, "m_aimTarget", new SharedTransform());
        Assert.Equal(TaskStatus.Failure, AiKit.Run(robot, new AcAimOther()));
    }

    [Fact]
    public void AcAimRandomAndAcAimStandardSetTheAimPoint()
    {
        EngineLoop.Reset();
        EnemyModel ally = Ally(new Vector3(0f, 0f, 6f));
        EnemyModel random = AiKit.Enemy(1, "random");
        AiKit.Declare(random, "m_aimTarget", new SharedTransform());
        AiKit.SetVar(random, "m_AimTargetV", Vector3.zero);
        Assert.Equal(TaskStatus.Success, AiKit.Run(random, new AcAimRandom()));
        Assert.Same(ally.transform, AiKit.Var(random, "m_aimTarget"));
        Assert.Equal(ally.transform.position + new Vector3(0f, 0.1f, 0f), AiKit.Var(random, "m_AimTargetV"));

        EnemyModel standard = AiKit.Enemy(1, "standard");
        AiKit.Declare(standard, "m_aimTarget", new SharedTransform());
        AiKit.SetVar(standard, "m_AimTargetV", Vector3.zero);
        AiKit.Run(standard, new AcAimStandard());
        Assert.Equal(ally.HitPoint.transform.position, AiKit.Var(standard, "m_AimTargetV"));
    }

    [Fact]
    public void AcAimRpgTargetTurnsToTheRpgTarget()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.RPG);
        AiKit.SetVar(e, "m_rpg_target", new Vector3(-4f, 0f, 0f));
        Assert.Equal(TaskStatus.Success, AiKit.Run(e, new AcAimRpgTarget()));
        Assert.True(e.transform.forward.x < -0.9f);
    }

    [Fact]
    public void BaoJunLooksAtItsTargetAndWalksWithTheSideAnimation()
    {
        EngineLoop.Reset();
        Transform target = new GameObject("target").transform;
        target.position = new Vector3(0f, 0f, -5f);
        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BaoJun);
        AiKit.Declare(boss, "m_aimTarget", (SharedTransform)target);
        AiKit.SetVar(boss, "m_nextTarget", new Vector3(5f, 0f, 0f));
        AiKit.Run(boss, new ACBaojunLook());
        Assert.True(boss.Animator.transform.forward.z < -0.9f);
        AiKit.Run(boss, new ACBaojunWalk { m_AnimName1 = "Base Layer.WalkRight", m_AnimName2 = "Base Layer.WalkLeft" });
        Assert.True(boss.Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.WalkLeft"));

        EnemyModel other = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BaoJun, "other");
        AiKit.Declare(other, "m_aimTarget", (SharedTransform)target);
        Assert.Equal(TaskStatus.Success, AiKit.Run(other, new ACBodyRecover()));
        Assert.True(other.Animator.transform.forward.z < -0.9f);
    }
}

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// Tasks that read the enemy's EnemyModel: its weapon (magazine, fire rate), its AI gap times, its flight target.
public class EnemyWeaponTaskTests
{
    public static EnemyModel Enemy(string name = "enemy")
    {
        GameObject go = new GameObject(name);
        Scenes.Child(go, "model").AddComponent<Animator>();
        Scenes.Child(go, "head").AddComponent<HitPoint>();
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<BehaviorTree>();
        EnemyModel model = go.AddComponent<EnemyModel>();
        model.RobotData = new RobotData();
        model.WeaponData = new WeaponData();
        return model;
    }

    static BehaviorTree Tree(EnemyModel enemy)
    {
        return enemy.GetComponent<BehaviorTree>();
    }

    [Fact]
    public void ReloadTasksFillTheMagazineTheWeaponHolds()
    {
        EngineLoop.Reset();
        EnemyModel enemy = Enemy();
        enemy.WeaponData = AiKit.Gun("1");
        Tree(enemy).SetVariableValue("m_currentBulletCount", 0);
        Task set = AiKit.New("BehaviorDesigner.Runtime.Tasks.Enemy.SetWeaponProperty");
        Assert.Equal(TaskStatus.Success, AiKit.Run(Tree(enemy), set));
        Assert.Equal(30, AiKit.Var(Tree(enemy), "m_currentBulletCount"));

        EnemyModel other = Enemy("other");
        other.WeaponData = AiKit.Gun("3");
        Assert.Equal(TaskStatus.Success, AiKit.Run(Tree(other), new AcChangeOver()));
        Assert.Equal(5, AiKit.Var(Tree(other), "m_currentBulletCount"));
    }

    // An enemy set up from its enemy.txt row takes its gun (wpn_all_ID) and its AI gap limits (enemyAI_ID's row of
    // enemyAI.txt): the rifleman (row 1, gun 1001 firing 8 a second, AI 1) waits 3-5 s between position changes.
    [Fact]
    public void AttackTimeFollowsTheFireRateAndTheCdTimeTheAiRowsGap()
    {
        EngineLoop.Reset();
        EnemyModel shooter = Enemy("shooter");
        shooter.SetData("1");
        Tree(shooter).SetVariableValue("m_aniTime", 0f);
        Tree(shooter).SetVariableValue("m_cdTime", 0f);
        Tree(shooter).AddTask(new SetAttackTimeBegin());
        Tree(shooter).AddTask(new SetCdTimeBegin());

        EngineLoop.Step();
        float now = Time.time;
        Assert.Equal(now + 0.125f, (float)AiKit.Var(Tree(shooter), "m_aniTime"), 4);
        Assert.InRange((float)AiKit.Var(Tree(shooter), "m_cdTime"), now + 3f, now + 5f);
    }

    [Fact]
    public void FlyingEnemyArrivesWithinHalfAMeterOfItsNextTarget()
    {
        EngineLoop.Reset();
        EnemyModel uav = Enemy("uav");
        Tree(uav).SetVariableValue("m_nextTarget", new Vector3(0f, 0f, 0.3f));
        Assert.Equal(TaskStatus.Success, AiKit.Run(Tree(uav), new IsFlyAiArrived()));
        Assert.True(uav.IsArrived);

        EnemyModel far = Enemy("far");
        Tree(far).SetVariableValue("m_nextTarget", new Vector3(0f, 0f, 2f));
        Assert.Equal(TaskStatus.Failure, AiKit.Run(Tree(far), new IsFlyAiArrived()));
        Assert.False(far.IsArrived);
    }
}

using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The shooter enemy's action tasks (VP_Protected): it walks by its nav agent to a stand point no other enemy has taken,
// aims standing or crouched by its enemyAI shares, plays a light or heavy hit that holds its AI for a while, reloads
// in its stance, and at its end reports the win or removes itself.
public class EnemyMoveAimActionTests
{
    [Fact]
    public void MoveToNextPicksAStandPointNoOtherEnemyHasAndMoveWalksThere()
    {
        EngineLoop.Reset();
        Vector3 a = new Vector3(1f, 0f, 0f), b = new Vector3(2f, 0f, 0f), c = new Vector3(3f, 0f, 0f);
        List<Vector3> taken = new List<Vector3> { a, b };
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = taken });
        EnemyModel enemy = TaskEnemyKit.Enemy();
        enemy.Enemy_speed = 4f;
        BehaviorTree tree = enemy.GetComponent<BehaviorTree>();
        tree.SetVariable("m_allTarget", new SharedVec3List { Value = new List<Vector3> { a, b, c } });
        tree.SetVariableValue("m_nextTarget", a);
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, new AcMoveToNext()));
        tree.DisableBehavior();
        Assert.Equal(c, AiKit.Var(tree, "m_nextTarget"));
        Assert.Equal(c, enemy.NextTarget);
        Assert.Equal(new[] { b, c }, taken.ToArray());

        EnemyModel walker = TaskEnemyKit.Enemy("walker");
        walker.Enemy_speed = 4f;
        AiKit.SetVar(walker, "m_nextTarget", c);
        NavMeshAgent agent = walker.GetComponent<NavMeshAgent>();
        agent.enabled = false;
        Assert.Equal(TaskStatus.Success, AiKit.Run(walker, new AcMove()));
        Assert.True(agent.enabled);
        Assert.Equal(c, agent.destination);
        Assert.Equal(4f, agent.speed);
        AiKit.Run(walker, new AcPlayMachiWalk());
        Assert.Equal(1f, agent.speed);
    }

    [Fact]
    public void AimCrouchesByTheAimShareOrWhenFiringFromAnEmptyPointByTheShotShare()
    {
        EngineLoop.Reset();
        Vector3 point = new Vector3(0f, 0f, 5f);
        EnemyModel enemy = TaskEnemyKit.Enemy();
        enemy.aim_crouch = 1f;
        enemy.shot_crouch = 0f;
        BehaviorTree tree = enemy.GetComponent<BehaviorTree>();
        Dictionary<Vector3, Blindage> points = new Dictionary<Vector3, Blindage>
        {
            { point, new Blindage { layer = Layers.Empty } }
        };
        tree.SetVariable("m_allTargetDic", (SharedDicVec3)points);
        tree.SetVariableValue("m_nextTarget", point);
        tree.SetVariableValue("m_stand", -1);
        Task aim = new AcPlayAim();
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, aim));
        Assert.Equal(1, AiKit.Var(tree, "m_stand"));
        enemy.aim_crouch = 0f;
        EngineLoop.Step();
        Assert.Equal(0, AiKit.Var(tree, "m_stand"));

        Task fire = new AcPlayAim { fire = true };
        EnemyModel shooter = TaskEnemyKit.Enemy("shooter");
        shooter.shot_crouch = 1f;
        BehaviorTree shooterTree = shooter.GetComponent<BehaviorTree>();
        shooterTree.SetVariable("m_allTargetDic", (SharedDicVec3)points);
        shooterTree.SetVariableValue("m_nextTarget", point);
        AiKit.Run(shooterTree, fire);
        Assert.Equal(1, AiKit.Var(shooterTree, "m_stand"));
        shooterTree.SetVariableValue("m_nextTarget", new Vector3(9f, 0f, 9f));
        EngineLoop.Step();
        Assert.Equal(0, AiKit.Var(shooterTree, "m_stand"));
    }

    [Fact]
    public void HitHoldsTheAiLongerWhenHeavyAndReloadFollowsTheStance()
    {
        EngineLoop.Reset();
        EnemyModel enemy = TaskEnemyKit.Enemy();
        BehaviorTree tree = enemy.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_hit", 1);
        tree.SetVariableValue("m_aiTime", 0f);
        Task hit = new AcPlayHit();
        AiKit.Run(tree, hit);
        Assert.Equal(Time.time + 1.1f, (float)AiKit.Var(tree, "m_aiTime"), 4);
        Assert.True(enemy.Animator.GetCurrentAnimatorStateInfo(0).IsName("DownMask2.heavy6"));
        tree.SetVariableValue("m_hit", 0);
        EngineLoop.Step();
        Assert.Equal(Time.time + 0.4f, (float)AiKit.Var(tree, "m_aiTime"), 4);
        Assert.True(enemy.Animator.GetCurrentAnimatorStateInfo(0).IsName("DownMask2.light5"));

        EnemyModel loader = TaskEnemyKit.Enemy("loader");
        BehaviorTree loaderTree = loader.GetComponent<BehaviorTree>();
        loaderTree.SetVariableValue("m_stand", 1);
        Assert.Equal(TaskStatus.Success, AiKit.Run(loaderTree, new AcChangeBullet()));
        Assert.True(loader.Animator.GetCurrentAnimatorStateInfo(0).IsName("DownMask2.CrouchReload"));
        loaderTree.SetVariableValue("m_stand", 0);
        EngineLoop.Step();
        Assert.True(loader.Animator.GetCurrentAnimatorStateInfo(0).IsName("DownMask2.StandReload"));
    }

    [Fact]
    public void GameSuccessIsReportedASecondLaterAndDestroyHidesTheEnemyAfterFour()
    {
        EngineLoop.Reset();
        List<EnemyModel> won = new List<EnemyModel>();
        vp_GlobalCallback<EnemyModel> onWin = m => won.Add(m);
        vp_GlobalEvent<EnemyModel>.Register(EventName.GAMESUCESS_MODE, onWin);
        EnemyModel boss = TaskEnemyKit.Enemy("boss");
        AiKit.Run(boss, new AcGameSucess());
        boss.GetComponent<BehaviorTree>().DisableBehavior();
        EngineLoop.RunFrames(25);
        Assert.Empty(won);
        EngineLoop.RunFrames(10);
        vp_GlobalEvent<EnemyModel>.Unregister(EventName.GAMESUCESS_MODE, onWin);
        Assert.Equal(new[] { boss }, won.ToArray());

        EnemyModel dead = TaskEnemyKit.Enemy("dead");
        dead.enemy_type = 1;
        AiKit.Run(dead, new AcDestroy());
        dead.GetComponent<BehaviorTree>().DisableBehavior();
        EngineLoop.RunFrames(100);
        Assert.True(dead.gameObject.activeSelf);
        EngineLoop.RunFrames(25);
        Assert.False(dead.gameObject.activeSelf);
        Assert.Equal(Vector3.one * -255f, dead.transform.position);
    }
}

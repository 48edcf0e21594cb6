using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// Tasks that act on the enemy object and what it carries: its agent, its effects, itself.
public class EnemyObjectTaskTests
{
    [Fact]
    public void MoveSpeedSetsTheAgentSpeedAndZeroLeavesIt()
    {
        EngineLoop.Reset();
        BehaviorTree tree = AiKit.Tree();
        NavMeshAgent agent = tree.gameObject.AddComponent<NavMeshAgent>();
        agent.speed = 3.5f;
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, new AcMoveSpeed().With("AgentSpeed", 0f)));
        Assert.Equal(3.5f, agent.speed);
        AiKit.Run(tree, new AcMoveSpeed().With("AgentSpeed", 6f));
        Assert.Equal(6f, agent.speed);
    }

    [Fact]
    public void EffectAndObjectRemovalDestroyWhatTheySay()
    {
        EngineLoop.Reset();
        BehaviorTree spider = AiKit.Tree("spider");
        GameObject effect = new GameObject("ef_Spider_dici");
        spider.SetVariableValue("curEffectGo", effect);
        Task del = AiKit.New("BehaviorDesigner.Runtime.Tasks.AICMP_DelCurEffect");
        Assert.Equal(TaskStatus.Success, AiKit.Run(spider, del));
        Assert.True(effect == null);
        Assert.True(spider != null);

        BehaviorTree uav = AiKit.Tree("uav");
        AiKit.Run(uav, new RemoveObject());
        Assert.True(uav == null);
        Assert.Null(GameObject.Find("uav"));
    }

    [Fact]
    public void WorldEffectPlaysAfterItsDelayAtTheEnemyFacingItsYawAndGoesAway()
    {
        EngineLoop.Reset();
        BehaviorTree king = AiKit.Tree("king");
        king.transform.position = new Vector3(1f, 0f, 2f);
        king.transform.rotation = Quaternion.Euler(30f, 90f, 0f);
        Task play = AiKit.New("BehaviorDesigner.Runtime.Tasks.Enemy.PlayEffect")
            .With("m_effectName", "dust").With("m_destroy", 0.5f).With("m_bWorld", true).With("m_delayPlay", 0.1f);
        Assert.Equal(TaskStatus.Success, AiKit.Run(king, play));
        king.DisableBehavior();
        Assert.Null(GameObject.Find("ef_King_shieldatk555(Clone)"));

        EngineLoop.RunFrames(3);
        GameObject dust = GameObject.Find("ef_King_shieldatk555(Clone)");
        Assert.NotNull(dust);
        Assert.Equal(new Vector3(1f, 0f, 2f), dust.transform.position);
        Assert.Equal(90f, dust.transform.eulerAngles.y, 3);
        Assert.Equal(0f, dust.transform.eulerAngles.x, 3);

        EngineLoop.RunFrames(16);
        Assert.True(dust == null);
    }
}

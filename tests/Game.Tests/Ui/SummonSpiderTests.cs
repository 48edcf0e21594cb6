using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

// A summoned spider (SummonSpiderController): it wakes with 100 health on the enemy layer, its animator off and its
// ragdoll held, with drop and enemy-factor handlers added; dying marks its tree's AI state 4; its own death stops it,
// drops the ragdoll, frees its target spot from the shared list and removes the controller.
public class SummonSpiderTests
{
    [Fact]
    public void SpiderWakesHeldAndItsDeathFreesItsTargetSpot()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("Spider");
        go.AddComponent<SummonSpiderModel>();
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<BehaviorTree>();
        Animator animator = Scenes.Child(go, "model").AddComponent<Animator>();
        Rigidbody bone = Scenes.Child(go, "model/bone").AddComponent<Rigidbody>();
        SummonSpiderController spider = go.AddComponent<SummonSpiderController>();
        Assert.Equal(100f, spider.DataModel.enemy_HP);
        Assert.Equal(100f, spider.DataModel.Enemy_CurrentHp);
        Assert.Equal(Layers.Enemy, go.layer);
        Assert.False(animator.enabled);
        Assert.True(bone.isKinematic);
        Assert.NotNull(go.GetComponent<DropHand>());
        Assert.NotNull(go.GetComponent<EnemyFactor>());

        spider.Dead(0, null);
        Assert.Equal(4, (int)spider.BehaviorTree.GetVariable("m_aiState").GetValue());

        Vector3 spot = new Vector3(1f, 0f, 2f);
        Vector3 other = new Vector3(5f, 0f, 5f);
        var spots = new List<Vector3> { spot, other };
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = spots });
        spider.NextTarget = spot;
        spider.SelfDead();
        EngineLoop.Step();
        Assert.Equal(new[] { other }, spots);
        Assert.False(go.GetComponent<NavMeshAgent>().enabled);
        Assert.False(bone.isKinematic);
        Assert.True(go.GetComponent<SummonSpiderController>() == null);
    }
}

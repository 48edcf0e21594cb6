using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// Routes of moving enemies: a UAV gets its points 1.5 m behind the blindages named by its attack positions, starts at
// the last, flies to each in 5 s (slow start and end) and takes them in turn; an escaping enemy picks its next point
// from a part of its route by the kind of step; a hostage surrenders to its kidnapper and is free when it dies.
public class EnemyRouteTaskTests
{
    [Fact]
    public void UavStartsAtItsLastPointBehindTheBlindagesAndFliesThemInTurn()
    {
        EngineLoop.Reset();
        GameObject front = new GameObject("blindage_a");
        front.transform.position = new Vector3(0f, 3f, 10f);
        GameObject side = new GameObject("blindage_b");
        side.transform.position = new Vector3(6f, 3f, 10f);
        side.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        EnemyModel uav = TaskEnemyKit.Enemy("uav");
        uav.attack_pos = new[] { "a", "b" };
        uav.WeaponData = AiKit.Gun("1");
        BehaviorTree tree = uav.GetComponent<BehaviorTree>();
        List<Vector3> points = new List<Vector3> { Vector3.one };
        tree.SetVariable("m_allTarget", new SharedVec3List { Value = points });
        tree.SetVariableValue("m_nextTarget", Vector3.zero);
        tree.SetVariableValue("m_currentBulletCount", 0);
        tree.SetVariableValue("m_aiState", 5);
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, new FlyPointInit()));
        tree.DisableBehavior();
        Vector3 first = new Vector3(0f, 3f, 8.5f), last = new Vector3(4.5f, 3f, 10f);
        Assert.Equal(2, points.Count);
        Assert.True(Vector3.Distance(first, points[0]) < 1e-4f);
        Assert.True(Vector3.Distance(last, points[1]) < 1e-4f);
        Assert.Equal(points[1], AiKit.Var(tree, "m_nextTarget"));
        Assert.Equal(30, AiKit.Var(tree, "m_currentBulletCount"));
        Assert.Equal(0, AiKit.Var(tree, "m_aiState"));
        Assert.True(uav.Animator.enabled);

        BehaviorTree next = TaskEnemyKit.Enemy("next").GetComponent<BehaviorTree>();
        next.SetVariable("m_allTarget", new SharedVec3List { Value = points });
        next.SetVariableValue("m_nextTarget", points[1]);
        Task step = new SetFlyNextPoint();
        AiKit.Run(next, step);
        Assert.Equal(points[0], AiKit.Var(next, "m_nextTarget"));
        Assert.Equal(points[0], next.GetComponent<EnemyModel>().NextTarget);
        EngineLoop.Step();
        Assert.Equal(points[1], AiKit.Var(next, "m_nextTarget"));

        tree.EnableBehavior();
        AiKit.Run(tree, new FlyMoveToPoint());
        tree.DisableBehavior();
        EngineLoop.RunFrames(30);
        Assert.True(Vector3.Distance(uav.transform.position, Vector3.zero) < 0.3f);
        EngineLoop.RunFrames(121);
        Assert.True(Vector3.Distance(uav.transform.position, points[1]) < 1e-4f);
    }

    [Fact]
    public void EscapeStepsUpClampedOrLoopsWithinThePartOfTheRouteItUses()
    {
        EngineLoop.Reset();
        Vector3[] route = { new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 0f), new Vector3(3f, 0f, 0f) };
        EnemyModel runner = TaskEnemyKit.Enemy("runner");
        BehaviorTree tree = runner.GetComponent<BehaviorTree>();
        tree.SetVariable("m_allTarget", new SharedVec3List { Value = new List<Vector3>(route) });
        tree.SetVariableValue("m_nextTarget", route[1]);
        tree.SetVariableValue("NextPointDir", 1);
        Task up = new SetNextPointByType
        {
            m_PointContainerType = SetNextPointByType.PointContainerType.T_ExceptFL,
            m_nextPointType = SetNextPointByType.PointType.T_OrderUp
        };
        AiKit.Run(tree, up);
        Assert.Equal(route[2], AiKit.Var(tree, "m_nextTarget"));
        EngineLoop.Step();
        Assert.Equal(route[2], AiKit.Var(tree, "m_nextTarget"));
        tree.DisableBehavior();

        EnemyModel looper = TaskEnemyKit.Enemy("looper");
        BehaviorTree loopTree = looper.GetComponent<BehaviorTree>();
        loopTree.SetVariable("m_allTarget", new SharedVec3List { Value = new List<Vector3>(route) });
        loopTree.SetVariableValue("m_nextTarget", route[1]);
        loopTree.SetVariableValue("NextPointDir", 1);
        Task down = new SetNextPointByType
        {
            m_PointContainerType = SetNextPointByType.PointContainerType.T_ExceptFirst,
            m_nextPointType = SetNextPointByType.PointType.T_OrderLoopDown
        };
        AiKit.Run(loopTree, down);
        Assert.Equal(route[3], AiKit.Var(loopTree, "m_nextTarget"));
        Assert.Equal(route[3], looper.NextTarget);
        EngineLoop.Step();
        Assert.Equal(route[2], AiKit.Var(loopTree, "m_nextTarget"));
    }

    [Fact]
    public void HostageSurrendersToItsKidnapperAndIsFreedWhenItDies()
    {
        EngineLoop.Reset();
        EnemyModel kidnapper = TaskEnemyKit.Enemy("kidnapper");
        EnemyModel hostage = TaskEnemyKit.Enemy("hostage");
        BehaviorTree tree = hostage.GetComponent<BehaviorTree>();
        tree.SetVariableValue("KidnapGO", kidnapper.gameObject);
        tree.SetVariableValue("m_aiState", 0);
        AiKit.Run(tree, new SurrenderInit());
        tree.DisableBehavior();
        CountDownCtrl.Instance.DataDict["kidnapper"] = new CountDownData(5f);
        CountDownData countDown = CountDownCtrl.Instance.DataDict["kidnapper"];

        vp_TargetEvent<EnemyModel, int>.Send(hostage, EventName.WHOKIDNAP, kidnapper, 1);
        Assert.Equal(0, AiKit.Var(tree, "m_aiState"));
        vp_TargetEvent<EnemyModel, int>.Send(hostage, EventName.WHOKIDNAP, kidnapper, 2);
        Assert.Equal(2, AiKit.Var(tree, "m_aiState"));

        vp_TargetEvent.Send(kidnapper, EventName.ENEMYDEAD);
        Assert.Equal(3, AiKit.Var(tree, "m_aiState"));
        Assert.True(countDown.m_timeOver);
        Assert.False(CountDownCtrl.Instance.DataDict.ContainsKey("kidnapper"));
    }
}

using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The Zenvalor robot tasks: a robot runs to its own place behind a cover, turns its back to the cover it holds, and
// swaps between its gun and its RPG; it may leave for a farther cover only past covers that still have room.
public class RobotCoverWeaponTaskTests
{
    [Fact]
    public void RobotsRunToTheirOwnPlaceBehindTheCoverAndTheSharedTargetListFollows()
    {
        EngineLoop.Reset();
        AiKit.Covers(1);
        Vector3 old = new Vector3(1f, 1f, 1f);
        List<Vector3> targets = new List<Vector3> { old };
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = targets });

        EnemyModel a = TaskEnemyKit.Enemy("a");
        EnemyModel b = TaskEnemyKit.Enemy("b");
        foreach (EnemyModel robot in new[] { a, b })
        {
            robot.ID = robot.name;
            robot.RobotData.m_team = EnemyModel.E_TEAM.Enemy;
            BehaviorTree tree = robot.GetComponent<BehaviorTree>();
            tree.SetVariableValue("m_currentCoverIndex", 0);
            tree.SetVariableValue("m_nextTarget", robot == a ? old : Vector3.zero);
            tree.AddTask(new AcRobotRunToNext());
        }
        EngineLoop.Step();

        Vector3 placeA = new Vector3(-0.35f, 0f, 5.8f);
        Vector3 placeB = new Vector3(-1.05f, 0f, 5.8f);
        Assert.Equal(placeA, AiKit.Var(a.GetComponent<BehaviorTree>(), "m_nextTarget"));
        Assert.Equal(placeA, a.NextTarget);
        Assert.Equal(placeA, a.RobotData.m_nextPos);
        Assert.Equal(placeB, b.NextTarget);
        Assert.Equal(new[] { placeA, placeB }, targets.ToArray());
    }

    [Fact]
    public void RobotStaysAtItsCoverWhenACoverOnTheWayIsFull()
    {
        EngineLoop.Reset();
        CoversManager covers = AiKit.Covers(3);
        EnemyModel robot = TaskEnemyKit.Enemy("robot");
        robot.RobotData.m_team = EnemyModel.E_TEAM.Enemy;
        BehaviorTree tree = robot.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_PreTarget", 0);
        tree.SetVariableValue("m_currentCoverIndex", 2);
        Task canRun = new AcRobotCanRun();
        Assert.Equal(TaskStatus.Failure, AiKit.Run(tree, canRun));
        Assert.Equal(2, AiKit.Var(tree, "m_currentCoverIndex"));

        EnemyModel other = TaskEnemyKit.Enemy("other");
        foreach (string id in new[] { "p1", "p2", "p3", "p4" })
        {
            covers.UseCoverSubPos(1, EnemyModel.E_TEAM.Enemy, id, other);
        }
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, canRun.LastStatus);
        Assert.Equal(0, AiKit.Var(tree, "m_currentCoverIndex"));
    }

    [Fact]
    public void RobotTurnsAwayFromItsCoverAndFailsPastTheLastCover()
    {
        EngineLoop.Reset();
        GameObject root = new GameObject("CoversManager");
        root.AddComponent<Animator>();
        CoversManager covers = root.AddComponent<CoversManager>();
        SceneCover cover = new GameObject("cover1").AddComponent<SceneCover>();
        cover.m_tag = 1;
        cover.transform.localEulerAngles = new Vector3(0f, 30f, 0f);
        covers.AddSceneCover(cover.m_tag, cover, EnemyModel.E_TEAM.Enemy);
        EnemyModel robot = TaskEnemyKit.Enemy("robot");
        robot.RobotData.m_team = EnemyModel.E_TEAM.Enemy;
        BehaviorTree tree = robot.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_currentCoverIndex", 0);

        Task turn = new AcRobotRightDir();
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, turn));
        Assert.Equal(210f, robot.transform.localEulerAngles.y, 3);

        tree.SetVariableValue("m_currentCoverIndex", 1);
        robot.transform.localEulerAngles = Vector3.zero;
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, turn.LastStatus);
        Assert.Equal(0f, robot.transform.localEulerAngles.y, 3);
    }

    [Fact]
    public void ChangeRpgShowsOnlyTheChosenWeaponAndARevivingRobotFiresItsRocketOff()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        EnemyModel robot = TaskEnemyKit.Enemy("robot");
        GameObject hand = Scenes.Child(robot.gameObject, "model/rhand");
        hand.AddComponent<RightHand>();
        GameObject gun = Scenes.Child(hand, "gun");
        gun.AddComponent<RobotGun>();
        GameObject rpg = Scenes.Child(hand, "rpg");
        rpg.AddComponent<RPGGun>();
        rpg.SetActive(false);
        BehaviorTree tree = robot.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_reviving", false);

        Task toRpg = new AcRobotChangeRPG { m_changeRPG = true };
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, toRpg));
        Assert.False(gun.activeSelf);
        Assert.True(rpg.activeSelf);

        BehaviorTree other = TaskEnemyKit.Enemy("robot2").GetComponent<BehaviorTree>();
        GameObject hand2 = Scenes.Child(other.gameObject, "model/rhand");
        hand2.AddComponent<RightHand>();
        GameObject gun2 = Scenes.Child(hand2, "gun");
        gun2.AddComponent<RobotGun>();
        GameObject rpg2 = Scenes.Child(hand2, "rpg");
        rpg2.AddComponent<RPGGun>();
        other.SetVariableValue("m_reviving", true);
        int booms = 0;
        vp_GlobalCallback boom = () => booms++;
        vp_GlobalEvent.Register(EventName.GRENADERBOOM, boom);
        AiKit.Run(other, new AcRobotChangeRPG());
        vp_GlobalEvent.Unregister(EventName.GRENADERBOOM, boom);
        Assert.True(gun2.activeSelf);
        Assert.False(rpg2.activeSelf);
        Assert.Equal(1, booms);
    }
}

using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The enemy tree's timers: conditionals that wait for a time kept in a tree variable, and the actions that start
// or clear those times.
public class EnemyTimerTaskTests
{
    const string Enemy = "BehaviorDesigner.Runtime.Tasks.Enemy.";

    [Fact]
    public void CdAndSheetTimesFailUntilTheyPassAndThenClear()
    {
        EngineLoop.Reset();
        BehaviorTree tree = AiKit.Tree();
        tree.SetVariableValue("m_cdTime", 0.2f);
        tree.SetVariableValue("m_sheetTime", 0.2f);
        Task cd = new IsCdTimeOver();
        Task sheet = AiKit.New(Enemy + "IsSheetTimeOver");
        tree.AddTask(cd);
        tree.AddTask(sheet);

        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, cd.LastStatus);
        Assert.Equal(TaskStatus.Failure, sheet.LastStatus);

        EngineLoop.RunFrames(6);
        Assert.Equal(TaskStatus.Success, cd.LastStatus);
        Assert.Equal(TaskStatus.Success, sheet.LastStatus);
        Assert.Equal(0f, AiKit.Var(tree, "m_cdTime"));
        Assert.Equal(0f, AiKit.Var(tree, "m_sheetTime"));
    }

    [Fact]
    public void SkillCdSucceedsOnlyForASkillWhoseEndTimeHasPassed()
    {
        EngineLoop.Reset();
        BehaviorTree tree = AiKit.Tree();
        Dictionary<string, float> ends = new Dictionary<string, float> { { "101", 0.1f }, { "102", 5f } };
        tree.SetVariableValue("m_skillCdTime", ends);
        Task over = AiKit.New(Enemy + "IsSkillCdTimeOver").With("m_skillId", "101");
        Task waiting = AiKit.New(Enemy + "IsSkillCdTimeOver").With("m_skillId", "102");
        Task unknown = AiKit.New(Enemy + "IsSkillCdTimeOver").With("m_skillId", "103");
        tree.AddTask(over);
        tree.AddTask(waiting);
        tree.AddTask(unknown);

        EngineLoop.RunFrames(4);
        Assert.Equal(TaskStatus.Success, over.LastStatus);
        Assert.Equal(0f, ends["101"]);
        Assert.Equal(TaskStatus.Failure, waiting.LastStatus);
        Assert.Equal(5f, ends["102"]);
        Assert.Equal(TaskStatus.Failure, unknown.LastStatus);
    }

    [Fact]
    public void AnimationAndRandomTimersStartOnceFromTheCurrentTime()
    {
        EngineLoop.Reset();
        BehaviorTree tree = AiKit.Tree();
        tree.SetVariableValue("m_aniTime", 0f);
        tree.SetVariableValue("m_TimeCount", 0f);
        Task ani = new SetAniTimeBegin().With("m_aniTime", 2f);
        Task random = new SetRandomTime().With("m_lowTime", 1f).With("m_upperTime", 3f);
        tree.AddTask(ani);
        tree.AddTask(random);

        EngineLoop.Step();
        float now = Time.time;
        Assert.Equal(TaskStatus.Success, ani.LastStatus);
        Assert.Equal(TaskStatus.Success, random.LastStatus);
        Assert.Equal(now + 2f, (float)AiKit.Var(tree, "m_aniTime"), 4);
        float end = (float)AiKit.Var(tree, "m_TimeCount");
        Assert.InRange(end, now + 1f, now + 3f);

        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, ani.LastStatus);
        Assert.Equal(TaskStatus.Failure, random.LastStatus);
        Assert.Equal(end, (float)AiKit.Var(tree, "m_TimeCount"));
    }

    [Fact]
    public void KingDataResetsAndTheAxeEndsAfterItsTime()
    {
        EngineLoop.Reset();
        BehaviorTree king = AiKit.Tree("king");
        king.SetVariableValue("m_aiState", 3);
        king.SetVariableValue("m_axeTime", 4f);
        king.SetVariableValue("m_target", new Vector3(1f, 2f, 3f));
        Assert.Equal(TaskStatus.Success, AiKit.Run(king, AiKit.New(Enemy + "ResetKingData")));
        Assert.Equal(0, AiKit.Var(king, "m_aiState"));
        Assert.Equal(0f, AiKit.Var(king, "m_axeTime"));
        Assert.Equal(Vector3.zero, AiKit.Var(king, "m_target"));
        Assert.Equal(Quaternion.identity, AiKit.Var(king, "m_camRot"));

        BehaviorTree axe = AiKit.Tree("axe");
        axe.SetVariableValue("m_axeTime", 0.1f);
        axe.SetVariableValue("m_target", new Vector3(1f, 2f, 3f));
        Task end = AiKit.New(Enemy + "SetAxeEnd");
        Assert.Equal(TaskStatus.Failure, AiKit.Run(axe, end));
        Assert.Equal(new Vector3(1f, 2f, 3f), AiKit.Var(axe, "m_target"));
        EngineLoop.RunFrames(3);
        Assert.Equal(TaskStatus.Success, end.LastStatus);
        Assert.Equal(Vector3.zero, AiKit.Var(axe, "m_target"));
    }

    [Fact]
    public void FirstArrivalCountsOnlyOnceAndOnlyAtOneOfTheFirstThreePoints()
    {
        EngineLoop.Reset();
        List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.right, Vector3.forward, Vector3.one };
        BehaviorTree near = AiKit.Tree("near");
        near.SetVariableValue("m_allTarget", points);
        near.SetVariableValue("m_nextTarget", Vector3.right);
        near.SetVariableValue("m_firstArrive", false);
        Task first = new IsFirstArrived();
        Assert.Equal(TaskStatus.Success, AiKit.Run(near, first));
        Assert.Equal(true, AiKit.Var(near, "m_firstArrive"));
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, first.LastStatus);

        BehaviorTree far = AiKit.Tree("far");
        far.SetVariableValue("m_allTarget", points);
        far.SetVariableValue("m_nextTarget", Vector3.one);
        far.SetVariableValue("m_firstArrive", false);
        Assert.Equal(TaskStatus.Failure, AiKit.Run(far, new IsFirstArrived()));
    }
}

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

// The shield king's flight: its time comes from the current skill in boss_skill, and in the first level's guide
// the end of the flight ends the guide and stops the king; its state follows the type of its current skill.
public class KingShieldTaskTests
{
    const string Enemy = "BehaviorDesigner.Runtime.Tasks.Enemy.";

    [Fact]
    public void FlightLastsTheSkillTimeAndItsEndClosesTheGuide()
    {
        EngineLoop.Reset();
        EnemyModel king = TaskEnemyKit.Enemy("king");
        king.Loaded = true;
        BehaviorTree tree = king.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_curSkillId", "10103");
        tree.SetVariableValue("m_flyTim", 0f);
        tree.SetVariableValue("m_guidspecial", 2);
        int guideOver = 0;
        vp_GlobalCallback onOver = () => guideOver++;
        vp_GlobalEvent.Register(EventName.LEVEL1_GUID_OVER, onOver);
        Task begin = AiKit.New(Enemy + "SetFlyTimeBegin").With("m_param", "param_3");
        Task end = AiKit.New(Enemy + "IsFlyTimeEnd");
        tree.AddTask(begin);
        tree.AddTask(end);

        EngineLoop.Step();
        float landing = (float)AiKit.Var(tree, "m_flyTim");
        Assert.Equal(TaskStatus.Success, begin.LastStatus);
        Assert.Equal(Time.time + 1.5f, landing, 4);
        Assert.Equal(TaskStatus.Failure, end.LastStatus);

        while (Time.time <= landing)
        {
            EngineLoop.Step();
        }
        vp_GlobalEvent.Unregister(EventName.LEVEL1_GUID_OVER, onOver);
        Assert.Equal(TaskStatus.Success, end.LastStatus);
        Assert.Equal(0f, AiKit.Var(tree, "m_flyTim"));
        Assert.Equal(1, guideOver);
        Assert.False((bool)king.Loaded);
    }

    [Fact]
    public void KingStateFollowsTheSkillTypeOfItsCurrentSkill()
    {
        EngineLoop.Reset();
        EnemyModel king = TaskEnemyKit.Enemy("king");
        BehaviorTree tree = king.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_aiState", 0);
        tree.SetVariableValue("m_curSkillId", "10103");
        Task status = AiKit.New(Enemy + "SetKingSkillStatus").With("m_shieldState", 11)
            .With("m_axeState", 12).With("m_jumpState", 13).With("m_slashState", 14);
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, status));
        Assert.Equal(11, AiKit.Var(tree, "m_aiState"));

        tree.SetVariableValue("m_curSkillId", "1");
        EngineLoop.Step();
        Assert.Equal(12, AiKit.Var(tree, "m_aiState"));
        tree.SetVariableValue("m_curSkillId", "2");
        EngineLoop.Step();
        Assert.Equal(13, AiKit.Var(tree, "m_aiState"));

        tree.SetVariableValue("m_curSkillId", "999");
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, status.LastStatus);
        Assert.Equal(13, AiKit.Var(tree, "m_aiState"));
    }
}

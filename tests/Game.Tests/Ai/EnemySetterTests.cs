using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The state setters of Manager/BehaviourTree/Tasks, each run in the enemy's tree.
public class EnemySetterTests
{
    [Fact]
    public void SetAcAlertRaisesTheAlertOnce()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy();
        AiKit.SetVar(e, "m_alert", false);
        Task task = new SetAcAlert();
        Assert.Equal(TaskStatus.Success, AiKit.Run(e, task));
        Assert.True((bool)AiKit.Var(e, "m_alert"));
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, task.LastStatus);
    }

    [Fact]
    public void SetAiStateSetActStateAndSetAiRevertStateWriteTheState()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy();
        AiKit.SetVar(e, "m_ActType", 0);
        AiKit.SetVar(e, "m_aiTime", 5f);
        Assert.Equal(TaskStatus.Success, AiKit.Run(e, new SetAiState().With("m_status", 3)));
        Assert.Equal(3, AiKit.Var(e, "m_aiState"));
        Assert.Equal(0f, AiKit.Var(e, "m_aiTime"));
        AiKit.Run(e, new SetActState().With("m_ActStatus", GameDefine.AIActType.Act_Walk));
        Assert.Equal((int)GameDefine.AIActType.Act_Walk, AiKit.Var(e, "m_ActType"));

        EnemyModel r = AiKit.Enemy(1, "revert");
        AiKit.SetVar(r, "m_lastAiState", 4);
        AiKit.SetVar(r, "m_aiState", 1);
        Assert.Equal(TaskStatus.Success, AiKit.Run(r, new SetAiRevertState()));
        Assert.Equal(4, AiKit.Var(r, "m_aiState"));
    }

    [Fact]
    public void SetActorStatusMakesTheEnemyInvincible()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy();
        Assert.Equal(TaskStatus.Success, AiKit.Run(e, AiKit.New("SetActorStatus")));
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Invincible, e.State);
    }

    [Fact]
    public void SetAiRandomDrawsOnlyWhenZeroAndSetAiRandomZeroDrawsAgain()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy();
        AiKit.SetVar(e, "m_aiRandom", 0f);
        AiKit.Run(e, new SetAiRandom());
        float drawn = (float)AiKit.Var(e, "m_aiRandom");
        Assert.InRange(drawn, 0f, 1f);
        EngineLoop.Step();
        Assert.Equal(drawn, (float)AiKit.Var(e, "m_aiRandom"));

        EnemyModel z = AiKit.Enemy(1, "zero");
        AiKit.SetVar(z, "m_aiRandom", 5f);
        Assert.Equal(TaskStatus.Success, AiKit.Run(z, new SetAiRandomZero()));
        Assert.InRange((float)AiKit.Var(z, "m_aiRandom"), 0f, 1f);
    }

    [Fact]
    public void SetAiTimeBeginStartsTheTimerFromItsFieldOrTheTable()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy();
        AiKit.SetVar(e, "m_aiTime", 0f);
        Task task = new SetAiTimeBegin { m_aiTime = 4f };
        Assert.Equal(TaskStatus.Success, AiKit.Run(e, task));
        Assert.Equal(Time.time + 4f, (float)AiKit.Var(e, "m_aiTime"), 1);
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, task.LastStatus);

        EnemyModel t = AiKit.Enemy(1, "table");
        AiKit.SetVar(t, "m_aiTime", 0f);
        AiKit.Run(t, new SetAiTimeBegin().With("m_lowtime", "aim_lowerlimit").With("m_uppertime", "aim_upperlimit"));
        float at = (float)AiKit.Var(t, "m_aiTime") - Time.time;
        Assert.InRange(at, t.GetAiFloatValue("aim_lowerlimit") - 0.1f, t.GetAiFloatValue("aim_upperlimit") + 0.1f);
    }

    [Fact]
    public void SetAllSkillCdBeginStartsEachSkillCooldownFromTheSkillTable()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy();
        AiKit.SetVar(e, "m_lskillIds", new List<string> { "10103" });
        AiKit.SetVar(e, "m_skillCdTime", new Dictionary<string, float>());
        Assert.Equal(TaskStatus.Success, AiKit.Run(e, AiKit.New("SetAllSkillCdBegin").With("m_param", "param_3")));
        Dictionary<string, float> cd = (Dictionary<string, float>)AiKit.Var(e, "m_skillCdTime");
        Assert.Equal(Time.time + e.GetSkillFloatValue("10103", "param_3"), cd["10103"], 1);

        EnemyModel none = AiKit.Enemy(1, "none");
        AiKit.SetVar(none, "m_lskillIds", new List<string>());
        Assert.Equal(TaskStatus.Failure, AiKit.Run(none, AiKit.New("SetAllSkillCdBegin")));
    }
}

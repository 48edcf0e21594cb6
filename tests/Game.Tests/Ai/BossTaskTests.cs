using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// Helicopter, Cowboy and Fort tasks, each run in the boss's tree; targets come from GameModeManager.
public class BossTaskTests
{
    static EnemyModel Ally(Vector3 at)
    {
        EnemyModel ally = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "ally");
        ally.RobotData.m_team = EnemyModel.E_TEAM.Player;
        ally.transform.position = at;
        return ally;
    }

    [Fact]
    public void HelicopterAndFortAimAtTheHeadOfThePlayerSide()
    {
        EngineLoop.Reset();
        EnemyModel ally = Ally(new Vector3(10f, 0f, 0f));
        EnemyModel heli = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.HELICOPTER, "heli");
        Scenes.Child(heli.gameObject, "fort/up");
        Assert.Equal(TaskStatus.Success, AiKit.Run(heli, new HelicopterAimOther()));
        Assert.Equal(ally.HitPoint.transform.position, (Vector3)AiKit.Var(heli, "m_rpg_target"));
        Assert.True(heli.transform.forward.x > 0f);
        AiKit.SetVar(heli, "m_rpg_target", Vector3.zero);
        Assert.Equal(TaskStatus.Success, AiKit.Run(heli, new FortAimScript()));
        Assert.Equal(ally.HitPoint.transform.position, (Vector3)AiKit.Var(heli, "m_rpg_target"));
    }

    [Fact]
    public void SkillStatusTasksPickTheStateOfTheSkillType()
    {
        EngineLoop.Reset();
        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.HELICOPTER);
        AiKit.SetVar(boss, "m_curSkillId", "10103");
        AiKit.SetVar(boss, "m_aiState", 0);
        Assert.DoesNotContain(boss.GetSkillFloatValue("10103", "skill_type"), new[] { 7f, 8f, 9f, 20f, 21f, 22f });
        Assert.Equal(TaskStatus.Success, AiKit.Run(boss, new HelicopterSkillStatusScript().With("m_rpgState", 5)));
        Assert.Equal(11, AiKit.Var(boss, "m_aiState"));
        Assert.Equal(TaskStatus.Failure, AiKit.Run(boss, AiKit.New("SetCowBoySkillStatus").With("m_shootState", 5)));
    }

    [Fact]
    public void SetHelicopterTimeBeginStartsTheSkillTimerOnce()
    {
        EngineLoop.Reset();
        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.HELICOPTER);
        AiKit.SetVar(boss, "m_curSkillId", "10103");
        AiKit.SetVar(boss, "m_TimeCount", 0f);
        Task task = new SetHelicopterTimeBegin().With("m_param", (BehaviorDesigner.Runtime.SharedString)"param_3");
        Assert.Equal(TaskStatus.Success, AiKit.Run(boss, task));
        Assert.Equal(Time.time + boss.GetSkillFloatValue("10103", "param_3"), (float)AiKit.Var(boss, "m_TimeCount"), 1);
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, task.LastStatus);
    }

    [Fact]
    public void ResetCowBoyDataClearsTheBossState()
    {
        EngineLoop.Reset();
        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.COWBOY);
        AiKit.SetVar(boss, "m_aiState", 4);
        AiKit.SetVar(boss, "m_rpg_target", Vector3.one);
        Assert.Equal(TaskStatus.Success, AiKit.Run(boss, AiKit.New("ResetCowBoyData")));
        Assert.Equal(0, AiKit.Var(boss, "m_aiState"));
        Assert.Equal(Vector3.zero, AiKit.Var(boss, "m_rpg_target"));
    }

    [Fact]
    public void IsFortressFeatureShowsOnlyUntilSeen()
    {
        EngineLoop.Reset();
        EnemyModel fort = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.FORTRESS);
        Task task = new IsFortressFeature();
        Assert.Equal(TaskStatus.Success, AiKit.Run(fort, task));
        ObscuredPrefs.SetBool("IsFortressFeature", false);
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, task.LastStatus);
    }

    [Fact]
    public void HangPointEffectNeedsItsHangPoint()
    {
        EngineLoop.Reset();
        EnemyModel bare = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.COWBOY, "bare");
        Assert.Equal(TaskStatus.Failure, AiKit.Run(bare, AiKit.New("HangPointEffect")));
        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.COWBOY);
        Scenes.Child(boss.gameObject, "model/Bone001");
        Assert.Equal(TaskStatus.Success, AiKit.Run(boss, AiKit.New("HangPointEffect")));
    }
}

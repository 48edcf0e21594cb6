using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// Sheet values, the spider summon prefab, the Bust's final facing, the helicopter propeller and the camera checks.
public class MiscEnemyTaskTests
{
    [Fact]
    public void GetValueFromSheetReadsTheAiOrTheSkillTableAndWarnsOfTheHand()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        int warned = 0;
        vp_GlobalEvent.Register(EventName.ZOMBIEHAND, () => warned++);
        EnemyModel e = AiKit.Enemy();
        AiKit.SetVar(e, "m_AimTargetV", Vector3.zero);
        SharedFloat ai = new SharedFloat();
        Task fromAi = AiKit.New("GetValueFromSheet").With("m_sheetName", SheetName.EnemyAI).With("m_param1", "aim_move").With("m_sharedValue", ai);
        Assert.Equal(TaskStatus.Success, AiKit.Run(e, fromAi));
        Assert.Equal(e.GetAiFloatValue("aim_move"), ai.Value);
        Assert.Equal(1, warned);

        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS1, "boss");
        AiKit.SetVar(boss, "m_AimTargetV", Vector3.zero);
        SharedFloat skill = new SharedFloat();
        Task fromSkill = AiKit.New("GetValueFromSheet").With("m_sheetName", SheetName.Skill).With("m_param1", "skill_1").With("m_param2", "param_3").With("m_sharedValue", skill);
        AiKit.Run(boss, fromSkill);
        Assert.Equal(boss.GetSkillFloatValue(boss.GetAiStrValue("skill_1"), "param_3"), skill.Value);
    }

    [Fact]
    public void AcInitSummonManagerRegistersTheSpiderPrefab()
    {
        EngineLoop.Reset();
        SummonManager.Instance.Clear();
        Assert.Null(SummonManager.Instance.Summon("spider", Vector3.zero, Quaternion.identity));
        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.SPIDER);
        Assert.Equal(TaskStatus.Success, AiKit.Run(boss, new AcInitSummonManager()));
        GameObject spider = SummonManager.Instance.Summon("spider", new Vector3(1f, 0f, 2f), Quaternion.identity);
        Assert.Equal(new Vector3(1f, 0f, 2f), spider.transform.position);
    }

    [Fact]
    public void FixRotationTurnsLikeTheLastBlindage()
    {
        EngineLoop.Reset();
        new GameObject("blindage_7").transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        EnemyModel bust = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BUST);
        bust.attack_pos = new[] { "3", "7" };
        Assert.Equal(TaskStatus.Success, AiKit.Run(bust, new FixRotation()));
        Assert.Equal(90f, bust.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void HelicopterPropellerSpinsEveryFrame()
    {
        EngineLoop.Reset();
        Transform propeller = new GameObject("propeller").AddComponent<HelicopterPropeller>().transform;
        EngineLoop.Step();
        Quaternion first = propeller.rotation;
        EngineLoop.Step();
        Assert.Equal(1000f * Time.deltaTime, Quaternion.Angle(first, propeller.rotation), 1);
    }

    [Fact]
    public void BossShooterCameraAndPoseTasksPassOutsideTheStory()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Infinite);
        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER);
        Assert.Equal(TaskStatus.Success, AiKit.Run(boss, new AcCameraAct { m_ActionID = 1 }));
        Assert.Equal(TaskStatus.Success, AiKit.Run(boss, AiKit.New("IsCamMoveDone")));
        Assert.Equal(TaskStatus.Success, AiKit.Run(boss, new AcAimTime()));
        Assert.Equal(TaskStatus.Success, AiKit.Run(boss, new AcShowWeapon { m_IsShowGun = true }));
    }

    [Fact]
    public void HelicopterFlashFadesInHoldsForTheSkillDelayAndFadesOut()
    {
        EngineLoop.Reset();
        GameObject flash = new GameObject("flash");
        MeshRenderer renderer = flash.AddComponent<MeshRenderer>();
        HelicopterFlashAnimation anim = flash.AddComponent<HelicopterFlashAnimation>();
        EngineLoop.RunFrames(5);
        Assert.InRange(renderer.materials[0].color.a, 0.2f, 0.8f);
        EngineLoop.RunFrames(12);
        Assert.Equal(1f, renderer.materials[0].color.a);
        Assert.False(anim.enabled);
        float hold = boss_skill.Instance().getFloatById("10103", "param_3");
        EngineLoop.RunFrames((int)(hold * 30f) + 10);
        Assert.True(anim.enabled);
        Assert.True(renderer.materials[0].color.a < 1f);
    }
}


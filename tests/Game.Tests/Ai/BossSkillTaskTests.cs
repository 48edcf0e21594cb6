using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

// The behaviac-generated skill tasks of a boss enemy: they read its skills from enemyAI and their times from
// boss_skill, and keep the skill cool-downs in the tree's variables.
public class BossSkillTaskTests
{
    const string Enemy = "BehaviorDesigner.Runtime.Tasks.Enemy.";

    [Fact]
    public void SkillListAndCoolDownsComeFromTheEnemyAiAndBossSkillTables()
    {
        EngineLoop.Reset();
        EnemyModel boss = TaskEnemyKit.Enemy("boss");
        boss.enemyAI_ID = "15";
        BehaviorTree tree = boss.GetComponent<BehaviorTree>();
        Dictionary<string, float> cds = new Dictionary<string, float> { { "10301", 0f } };
        tree.SetVariableValue("m_skillCdTime", cds);
        tree.SetVariableValue("m_curSkillId", "10301");
        tree.SetVariableValue("m_sheetTime", 0f);
        Task ids = AiKit.New(Enemy + "SetSkillId").With("m_skillNum", 3);
        Task added = AiKit.New(Enemy + "SetSkillCdBegain").With("m_skillId", "10103").With("m_param", "param_3");
        Task cur = AiKit.New(Enemy + "SetCurSkillCdBegin").With("m_param", "param_2");
        Task sheet = AiKit.New(Enemy + "SetSheetTimeBegain").With("m_param", "param_5");
        tree.AddTask(ids);
        tree.AddTask(added);
        tree.AddTask(cur);
        tree.AddTask(sheet);

        EngineLoop.Step();
        float now = Time.time;
        Assert.Equal(TaskStatus.Success, ids.LastStatus);
        Assert.Equal(new[] { "10103", "10301" }, ((List<string>)AiKit.Var(tree, "m_lskillIds")).ToArray());
        Assert.Equal(now + boss.GetSkillFloatValue("10103", "param_3"), cds["10103"], 4);
        Assert.Equal(TaskStatus.Success, cur.LastStatus);
        Assert.Equal(now + boss.GetSkillFloatValue("10301", "param_2"), cds["10301"], 4);
        Assert.Equal(TaskStatus.Success, sheet.LastStatus);
        Assert.Equal(now + boss.GetSkillFloatValue("10301", "param_5"), (float)AiKit.Var(tree, "m_sheetTime"), 4);

        EngineLoop.Step();
        Assert.Equal(now + boss.GetSkillFloatValue("10103", "param_3"), cds["10103"], 4);
        Assert.Equal(TaskStatus.Failure, sheet.LastStatus);

        tree.SetVariableValue("m_curSkillId", "10302");
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, cur.LastStatus);
    }

    [Fact]
    public void OutsideBossChallengeTheFirstSkillWhoseCoolDownPassedIsChosen()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        EnemyModel boss = TaskEnemyKit.Enemy("boss");
        boss.enemy_HP = 100f;
        boss.Enemy_CurrentHp = 100f;
        BehaviorTree tree = boss.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_skillCdTime", new Dictionary<string, float> { { "1", 50f }, { "2", 0f } });
        tree.SetVariableValue("m_skillcondition1", new Dictionary<string, float>());
        tree.SetVariableValue("m_curSkillId", "");
        Task pick = AiKit.New(Enemy + "SetCurSkillId");
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, pick));
        Assert.Equal("2", AiKit.Var(tree, "m_curSkillId"));

        tree.SetVariableValue("m_skillCdTime", new Dictionary<string, float> { { "1", 50f } });
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, pick.LastStatus);
    }

    [Fact]
    public void ReloadTimeStartsFromTheWeaponReloadSpeedOnlyWhenNoneIsRunning()
    {
        EngineLoop.Reset();
        EnemyModel enemy = TaskEnemyKit.Enemy();
        enemy.WeaponData.Weapon_reload_speed = 1.25f;
        BehaviorTree tree = enemy.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_aiTime", 0f);
        Task reload = new BehaviorDesigner.Runtime.Tasks.Enemy.SetChangeBulletTime();
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, reload));
        float end = (float)AiKit.Var(tree, "m_aiTime");
        Assert.Equal(Time.time + 1.25f, end, 4);
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, reload.LastStatus);
        Assert.Equal(end, (float)AiKit.Var(tree, "m_aiTime"));
    }
}

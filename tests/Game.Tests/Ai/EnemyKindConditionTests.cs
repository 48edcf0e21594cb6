using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// Conditions on what an enemy is: the item of its enemy row (any item, 402 the RPG, 403 the life pack), the type of
// its current boss skill, the level being played, and whether its gun is a sniper rifle (weapon type 2).
public class EnemyKindConditionTests
{
    static TaskStatus Check(string enemyId, string task)
    {
        EnemyModel enemy = TaskEnemyKit.Enemy("enemy" + enemyId);
        enemy.enemy_ID = enemyId;
        return AiKit.Run(enemy, AiKit.New(task));
    }

    [Fact]
    public void ItemConditionsFollowTheItemOfTheEnemyRow()
    {
        EngineLoop.Reset();
        Assert.Equal(TaskStatus.Success, Check("1", "IsHaveItemId"));
        Assert.Equal(TaskStatus.Failure, Check("1", "IsHaveRpg"));
        Assert.Equal(TaskStatus.Failure, Check("1", "IsHaveLifeAdd"));
        Assert.Equal(TaskStatus.Success, Check("4", "IsHaveRpg"));
        Assert.Equal(TaskStatus.Failure, Check("4", "IsHaveLifeAdd"));
        Assert.Equal(TaskStatus.Success, Check("5", "IsHaveLifeAdd"));
        Assert.Equal(TaskStatus.Failure, Check("99", "IsHaveItemId"));
    }

    [Fact]
    public void SkillTypeLevelAndSniperConditionsCompareWithTheirSetting()
    {
        EngineLoop.Reset();
        EnemyModel boss = TaskEnemyKit.Enemy("boss");
        BehaviorTree tree = boss.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_curSkillId", "1");
        Task isType = AiKit.New("IsCurSkillIdType").With("m_skillType", 2f);
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, isType));
        tree.SetVariableValue("m_curSkillId", "2");
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, isType.LastStatus);

        GlobalLevelData.Instance.levelNum = 7;
        Assert.Equal(TaskStatus.Success, AiKit.Run(TaskEnemyKit.Enemy("a"), AiKit.New("IsLevelNum").With("m_levelNum", 7)));
        Assert.Equal(TaskStatus.Failure, AiKit.Run(TaskEnemyKit.Enemy("b"), AiKit.New("IsLevelNum").With("m_levelNum", 8)));

        EnemyModel sniper = TaskEnemyKit.Enemy("sniper");
        sniper.WeaponData.wpn_type = 2f;
        Task notSniper = new NotSniper();
        Assert.Equal(TaskStatus.Failure, AiKit.Run(sniper, notSniper));
        sniper.WeaponData.wpn_type = 1f;
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, notSniper.LastStatus);
    }
}

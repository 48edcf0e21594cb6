using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;
using DamageType = DamageInfo.DamageType;

// The throwing tasks: each takes a pooled grenade at its throw point, warns the player and lobs it at the tree's
// rpg target, where it goes off as its kind: the soldier's grenade, the helicopter's flash, the tank's smoke; a
// robot partner's grenade uses up one of its grenades and goes off as the robot's own.
public class GrenadeThrowTaskTests
{
    static EnemyModel Thrower(Vector3 target)
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        AiKit.Pools(ResoucesLoading.GRENADE_WARNING_RED);
        GameObject prefab = new GameObject(ResoucesLoading.ENEMYGRENADE);
        prefab.SetActive(false);
        prefab.AddComponent<AudioSource>();
        Scenes.Child(prefab, "core");
        Scenes.Child(prefab, "tail").AddComponent<GrenadesTail>();
        prefab.AddComponent<Grenades>();
        PathologicalGames.PoolManager.Pools["MyGame"].CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));

        EnemyModel enemy = AiKit.Enemy();
        enemy.gameObject.AddComponent<AudioSource>();
        enemy.Rhand = Scenes.Child(enemy.gameObject, "rhand").AddComponent<RightHand>();
        Scenes.Child(enemy.gameObject, "helicopter/zhongxin/Bone001/weapon_flash");
        Scenes.Child(enemy.gameObject, "smog").AddComponent<ShowPoint>();
        enemy.ItemData = new ItemUseData { Item_ID = "2" };
        AiKit.SetVar(enemy, "m_rpg_target", target);
        AiKit.SetVar(enemy, "m_rpg_target_index", 0);
        return enemy;
    }

    static GameObject ThrowOnce(EnemyModel enemy, string task)
    {
        Assert.Equal(TaskStatus.Success, AiKit.Run(enemy, AiKit.New(task)));
        enemy.GetComponent<BehaviorTree>().DisableBehavior();
        return GameObject.Find(ResoucesLoading.ENEMYGRENADE);
    }

    [Theory]
    [InlineData("AcThrowGrend", DamageType.EnemyExplosion)]
    [InlineData("HelicopterThrowFlash", DamageType.EnemyFlash)]
    [InlineData("TankThrowSmogBomb", DamageType.EnemySmog)]
    public void EnemyGrenadeWarnsAndGoesOffAtTheTargetAsItsKind(string task, DamageType kind)
    {
        Vector3 target = new Vector3(4f, 0f, 6f);
        EnemyModel enemy = Thrower(target);
        int alerts = 0;
        vp_GlobalEvent.Register(EventName.GRENDALERT, () => alerts++);
        GameObject grenade = ThrowOnce(enemy, task);
        List<DamageType> blasts = new List<DamageType>();
        Vector3 at = Vector3.zero;
        vp_TargetEvent<DamageType, ItemUseData>.Register(grenade, EventName.EXPLOSION_CREATE, (type, item) =>
        {
            blasts.Add(type);
            at = grenade.transform.position;
        });
        EngineLoop.RunFrames(110);
        Assert.Equal(1, alerts);
        Assert.Equal(new[] { kind }, blasts.ToArray());
        Assert.True(Vector3.Distance(target, at) < 1e-3f);
        Assert.False(grenade.activeSelf);
    }

    [Fact]
    public void RobotGrenadeUsesOneOfItsGrenadesAndGoesOffAsThePartners()
    {
        Vector3 target = new Vector3(-3f, 0f, 5f);
        EnemyModel robot = Thrower(target);
        ItemUseData item = new ItemUseData { Item_ID = "2" };
        robot.RobotData.m_items.Add(item);
        robot.RobotData.m_grenadeCount = 3;
        robot.AttackSource = robot;
        AiKit.SetVar(robot, "m_grenadeCount", 3);
        GameObject grenade = ThrowOnce(robot, "AcRobotThrowGrenade");
        Assert.Equal(2, AiKit.Var(robot, "m_grenadeCount"));
        Assert.Equal(2, (int)robot.RobotData.m_grenadeCount);
        int blasts = 0;
        vp_TargetEvent<DamageType, ItemUseData, object>.Register(grenade, EventName.ROBOT_EXPLOSION_CREATE, (type, used, source) =>
        {
            Assert.Equal(DamageType.PartnerExplosion, type);
            Assert.Same(item, used);
            Assert.Same(robot, source);
            Assert.True(Vector3.Distance(target, grenade.transform.position) < 1e-3f);
            blasts++;
        });
        EngineLoop.RunFrames(45);
        Assert.Equal(1, blasts);
    }
}

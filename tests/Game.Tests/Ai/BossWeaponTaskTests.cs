using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The BossShooter's weapons in its right hand: RPG and shrapnel gun made, fired and put away by its tasks.
public class BossWeaponTaskTests
{
    static EnemyModel Shooter(string name)
    {
        GameObject go = new GameObject(name);
        Scenes.Child(go, "model").AddComponent<Animator>();
        Scenes.Child(go, "model/hand").AddComponent<RightHand>();
        Scenes.Child(go, "head").AddComponent<HitPoint>();
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<BehaviorDesigner.Runtime.BehaviorTree>();
        EnemyModel model = go.AddComponent<EnemyModel>();
        model.enemy_type = (int)EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER;
        model.RobotData = new RobotData();
        model.RpgGun = new GameObject("rpg").AddComponent<RPGGun>();
        AiKit.SetVar(model, "m_rpg_target", new Vector3(0f, 0f, 10f));
        return model;
    }

    [Fact]
    public void RpgIsTakenFiredAndPutAway()
    {
        EngineLoop.Reset();
        EnemyModel taker = Shooter("taker");
        Assert.Equal(TaskStatus.Success, AiKit.Run(taker, new InitRPG()));
        Assert.Same(taker.Rhand.transform, taker.RpgGun.transform.parent);
        Assert.True(taker.RpgGun.gameObject.activeSelf);

        EnemyModel firer = Shooter("firer");
        AiKit.Run(firer, new FireRPG());
        Assert.True(firer.RpgGun.m_IsRPGFireOut);

        EnemyModel keeper = Shooter("keeper");
        AiKit.Run(keeper, new DestoryRPG());
        Assert.False(keeper.RpgGun.gameObject.activeSelf);
    }

    [Fact]
    public void ShrapnelGunIsMadeFiredAndPutAway()
    {
        EngineLoop.Reset();
        AiKit.Pools(ResoucesLoading.ROCKET_FIREEF, ResoucesLoading.SHRAPNEL_ENEMY);
        EnemyModel firer = Shooter("firer");
        firer.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().AddTask(new AcCreateShrapnelGun());
        Assert.Equal(TaskStatus.Success, AiKit.Run(firer, new AcFireShrapnel()));
        Assert.Same(firer.Rhand.transform, firer.ShrapnelGun.transform.parent);
        Assert.True(firer.ShrapnelGun.gameObject.activeSelf);
        Assert.True(firer.ShrapnelGun.m_IsShrapnelFireOut);

        EnemyModel keeper = Shooter("keeper");
        keeper.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().AddTask(new AcCreateShrapnelGun());
        AiKit.Run(keeper, new AcDestoryShrapnel());
        Assert.False(keeper.ShrapnelGun.gameObject.activeSelf);
        Assert.False(keeper.ShrapnelGun.m_IsShrapnelFireOut);
    }
}

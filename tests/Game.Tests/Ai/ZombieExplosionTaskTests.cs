using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The bomb zombie blows itself up: a bomb takes its place, it is reported dead and disappears from the battle.
public class ZombieExplosionTaskTests
{
    [Fact]
    public void BombZombieLeavesItsBombAndDies()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        AiKit.Pools(ResoucesLoading.ENEMYZOMBIEBOMB);
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = new List<Vector3>() });
        EnemyModel zombie = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOMB);
        zombie.transform.position = new Vector3(3f, 0f, 6f);
        zombie.Loaded = true;
        EnemyModel dead = null;
        vp_GlobalEvent<EnemyModel>.Register(EventName.ENEMYDEAD, e => dead = e);

        AiKit.Run(zombie, new AcZombieExplosion());
        Assert.Same(zombie, dead);
        Assert.False((bool)zombie.Loaded);
        Assert.False(zombie.gameObject.activeSelf);
        Assert.Equal(new Vector3(3f, 0f, 6f), GameObject.Find(ResoucesLoading.ENEMYZOMBIEBOMB).transform.position);
    }
}

using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

// The boss challenge's battle: its loading preloads the robots, the spawner places the challenge's actor robot
// (boss_level_all_1, actor_ID 35) at its spawn point, and the mode's scene setting then makes each challenge robot
// a kinematic body without gravity that takes debuff damage.
public class BossChallengeSceneTests
{
    [Fact]
    public void TheChallengesActorStandsAtItsPointAsAKinematicBodyTakingDebuffDamage()
    {
        BattleKit.Title("actor/robot/robot1", "actor/robot/robot2", "actor/robot/robot3", "actor/enemy/enemy13");
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_BossChallenge);
        Application.LoadLevel("loading");
        BattleKit.WaitForScene(GlobalLevelData.Instance.m_nextScene);
        BattleKit.Player();
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = new List<Vector3>() });
        EngineLoop.RunFrames(3);

        List<EnemyModel> robots = EnemyBornManager.Instance.GetBossCLGRobots();
        EnemyModel actor = Assert.Single(robots);
        Assert.Equal(35, actor.enemy_type);
        Assert.Equal(GameObject.Find("bornPoint/spawnPoint_1").transform.position, actor.transform.position);
        Rigidbody body = actor.GetComponent<Rigidbody>();
        Assert.True(body.isKinematic);
        Assert.False(body.useGravity);
        Assert.NotNull(actor.GetComponent<DebufDamage>());
    }
}

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// A new player's battle from the shipped tables: an enemy of the first wave takes the player (hero 301, alive with
// its table health) as its target through GameModeManager and turns to it with its tree's aim task.
public class EnemyAimTests
{
    [Fact]
    public void AFirstWaveEnemyAimsAtTheNewPlayer()
    {
        EnemyBornManager born = BattleKit.Entered(out PlayerData player);
        Transform head = Scenes.Child(player.gameObject, "head").AddComponent<HitPoint>().transform;
        player.transform.position = new Vector3(-6f, 0f, 0f);
        player.gameObject.SetActive(true);
        EnemyModel enemy = born.GetEnemy("6");
        AiKit.Declare(enemy, "m_aimTarget", new SharedTransform());

        AiKit.Run(enemy, new AcAimStandard(), Mathf.CeilToInt(0.5f / Time.deltaTime) + 1);
        Assert.Same(head, AiKit.Var(enemy, "m_aimTarget"));
        Assert.Equal(head.position, AiKit.Var(enemy, "m_AimTargetV"));
        Vector3 toPlayer = player.transform.position - enemy.transform.position;
        toPlayer.y = 0f;
        Assert.True(Vector3.Dot(enemy.transform.forward, toPlayer.normalized) > 0.99f);
    }
}

using UnityEngine;
using Xunit;

// An enemy warned that its cover is in danger (AIWarningHandler) switches its AI state to 2 after a delay between its
// AI's gap lower and upper limits (enemyAI row 1: 1.5 s).
public class AIWarningTests
{
    [Fact]
    public void WarnedEnemyLeavesItsCoverAfterItsGap()
    {
        EngineLoop.Reset();
        EnemyModel enemy = AiKit.Enemy();
        enemy.gameObject.layer = Layers.Enemy;
        AIWarningHandler handler = enemy.gameObject.AddComponent<AIWarningHandler>();
        AiKit.SetVar(enemy, "m_aiState", 0);
        EngineLoop.Step();

        handler.HandleCoverInDanger();
        EngineLoop.RunFrames(43);
        Assert.Equal(0, AiKit.Var(enemy, "m_aiState"));
        EngineLoop.RunFrames(3);
        Assert.Equal(2, AiKit.Var(enemy, "m_aiState"));
    }
}

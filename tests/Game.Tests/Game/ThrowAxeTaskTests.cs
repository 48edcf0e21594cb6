using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

// The shield king's axe throw (AcThrowAxe): with a target it swings ("atk"), throws an axe (KingShieldAxe) from its
// right hand facing as the king, and clears the target. The task hands (param_6, param_5, param_4) of its skill to
// AxeControl.ThrowAxe(target, radius, damage, time), so the flight lasts param_4; boss_skill's param_4 values are
// pairs ("3|4") that read as 0, so the axe is at the target in the same frame and goes back to the pool.
public class ThrowAxeTaskTests
{
    [Fact]
    public void AxeIsThrownFromTheRightHandToTheTargetAndTheTargetCleared()
    {
        EngineLoop.Reset();
        AiKit.Pools();
        GameObject prefab = new GameObject("KingShieldAxe");
        Scenes.Child(prefab, "core");
        prefab.SetActive(false);
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools["MyGame"];
        pool.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));
        EnemyModel king = TaskEnemyKit.Enemy("king");
        king.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        GameObject hand = Scenes.Child(king.gameObject, "model/rhand");
        king.Rhand = hand.AddComponent<RightHand>();
        AiKit.SetVar(king, "m_curSkillId", "2");
        AiKit.SetVar(king, "m_target", new Vector3(0f, 0f, 12f));
        Task task = AiKit.New("AcThrowAxe");

        Assert.Equal(TaskStatus.Success, AiKit.Run(king, task));
        Assert.True(king.Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.atk"));
        Assert.Equal(Vector3.zero, AiKit.Var(king, "m_target"));
        Transform axe = pool.transform.Find("KingShieldAxe");
        Assert.NotNull(axe.GetComponent("AxeControl"));
        Assert.True(Vector3.Distance(Vector3.right, axe.forward) < 0.001f);
        Assert.Equal(new Vector3(0f, 0f, 12f), axe.position);
        EngineLoop.RunFrames(2);
        Assert.False(axe.gameObject.activeSelf);

        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, task.LastStatus);
        Assert.Single(pool.GetComponentsInChildren<Transform>(true), t => t.name == "KingShieldAxe");
    }
}

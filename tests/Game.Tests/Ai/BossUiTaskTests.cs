using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

// The boss tree's fight-UI task: it finds the battle HUD once, keeps it in the tree, and shows or hides it with the
// boss UI.
public class BossUiTaskTests
{
    [Fact]
    public void FightUiHidesAndShowsTheHudAndTheBossUiTogether()
    {
        EngineLoop.Reset();
        GameObject root = new GameObject("BattleRoot");
        GameObject joy = Scenes.Child(root, "joyStickControl");
        Scenes.Child(joy, "EventMask").SetActive(false);
        Scenes.Child(joy, "fireButton");
        joy.AddComponent<BattleUIManager>();
        GameObject bossUi = Scenes.Child(root, "BossUI");
        bossUi.AddComponent<BossUIMgr>();
        BehaviorTree tree = TaskEnemyKit.Enemy("boss").GetComponent<BehaviorTree>();
        tree.SetVariable("m_sceneUI", new SharedGameObject());

        Task hide = AiKit.New("BehaviorDesigner.Runtime.Tasks.Enemy.SetFightUi").With("m_bVisible", false);
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, hide));
        Assert.False(joy.activeSelf);
        Assert.False(bossUi.activeSelf);
        Assert.Same(joy, AiKit.Var(tree, "m_sceneUI"));

        BehaviorTree later = TaskEnemyKit.Enemy("boss2").GetComponent<BehaviorTree>();
        later.SetVariable("m_sceneUI", new SharedGameObject());
        later.SetVariableValue("m_sceneUI", joy);
        Task show = AiKit.New("BehaviorDesigner.Runtime.Tasks.Enemy.SetFightUi").With("m_bVisible", true);
        Assert.Equal(TaskStatus.Success, AiKit.Run(later, show));
        Assert.True(joy.activeSelf);
        Assert.True(bossUi.activeSelf);
    }
}

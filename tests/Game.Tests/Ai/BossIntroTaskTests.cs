using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A boss's entrance: its tree fills the boss blood bar with the boss's health and name, shows the "BossWarn" banner
// over the battle UI for its delay and makes the player crouch; the king waits until loaded.
public class BossIntroTaskTests
{
    const string Enemy = "BehaviorDesigner.Runtime.Tasks.Enemy.";

    static GameObject BattleUi()
    {
        GameObject root = new GameObject("BattleRoot");
        Scenes.Child(root, "joyStickControl").AddComponent<BattleUIManager>();
        GameObject blood = Scenes.Child(root, "BossUI/BossBlood");
        Scenes.Child(blood, "Back");
        foreach (string color in new[] { "Red", "Org", "Yel", "Green" })
        {
            Scenes.Child(blood, color).AddComponent<Slider>();
        }
        Scenes.Child(blood, "SliderCount").AddComponent<Text>();
        Scenes.Child(blood, "BossName").AddComponent<Text>();
        blood.transform.parent.gameObject.AddComponent<BossUIMgr>();
        return root;
    }

    [Fact]
    public void BossInitFillsTheBloodBarShowsTheWarningForItsDelayAndCrouchesThePlayer()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        GameObject root = BattleUi();
        EnemyModel boss = TaskEnemyKit.Enemy("boss");
        boss.enemy_HP = 300f;
        boss.enemy_name = "King";
        boss.enemy_type = 14;
        GameObject rpg = new GameObject("rpg");
        GameObject rocket = Scenes.Child(rpg, "rocket");
        boss.RpgGun = rpg.AddComponent<RPGGun>();
        List<bool> crouch = new List<bool>();
        vp_GlobalCallback<bool> onCrouch = c => crouch.Add(c);
        vp_GlobalEvent<bool>.Register(EventName.CROUCH, onCrouch);
        BehaviorTree tree = boss.GetComponent<BehaviorTree>();

        Task init = AiKit.New(Enemy + "SetBossInit").With("m_delay", 1f);
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, init));
        tree.DisableBehavior();
        vp_GlobalEvent<bool>.Unregister(EventName.CROUCH, onCrouch);
        Assert.Equal(new[] { true }, crouch.ToArray());
        Assert.True(boss.Animator.enabled);
        Assert.False(rocket.activeSelf);
        Transform blood = root.transform.Find("BossUI/BossBlood");
        Assert.Equal("King", blood.Find("BossName").GetComponent<Text>().text);
        Assert.Equal("*3", blood.Find("SliderCount").GetComponent<Text>().text);
        Assert.Equal(300f, blood.GetComponent<BossKingBlood>().Max);
        Assert.Equal(25f, blood.Find("Green").GetComponent<Slider>().value);
        Transform warn = root.transform.Find("BossWarn");
        Assert.True(warn.gameObject.activeSelf);
        EngineLoop.RunFrames(35);
        Assert.False(warn.gameObject.activeSelf);

        EnemyModel next = TaskEnemyKit.Enemy("boss2");
        AiKit.Run(next, AiKit.New(Enemy + "SetBossInit"));
        Assert.Same(warn, root.transform.Find("BossWarn"));
        Assert.True(warn.gameObject.activeSelf);
    }

    [Fact]
    public void KingInitWaitsUntilLoadedThenFillsTheBloodBar()
    {
        EngineLoop.Reset();
        GameObject root = BattleUi();
        EnemyModel king = TaskEnemyKit.Enemy("king");
        king.enemy_HP = 500f;
        king.enemy_name = "Shield King";
        king.Enemy_speed = 2f;
        king.Loaded = false;
        Task init = AiKit.New(Enemy + "KingInit");
        Assert.Equal(TaskStatus.Failure, AiKit.Run(king, init));
        Assert.Equal(2f, king.GetComponent<NavMeshAgent>().speed);
        Assert.Equal(0.1f, king.GetComponent<NavMeshAgent>().radius);
        Assert.False(king.Animator.enabled);

        king.Loaded = true;
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, init.LastStatus);
        Assert.True(king.Animator.enabled);
        Assert.Equal("Shield King", root.transform.Find("BossUI/BossBlood/BossName").GetComponent<Text>().text);
        Assert.Equal(500f, root.transform.Find("BossUI/BossBlood").GetComponent<BossKingBlood>().Max);
    }
}

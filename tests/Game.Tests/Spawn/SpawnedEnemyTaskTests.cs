using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Tasks and HUD that read the spawner's enemies (level 2 of SpawnTests: kidnapper enemy 2 holds hostage people 8).
public class SpawnedEnemyTaskTests
{
    const string Enemy = "BehaviorDesigner.Runtime.Tasks.Enemy.";

    static EnemyBornManager Spawned(int frames)
    {
        EnemyBornManager born = BattleKit.Battle();
        BattleKit.Player();
        vp_GlobalEvent.Send(EventName.PLAYER_FIRST_ARRIVED);
        EngineLoop.RunFrames(frames);
        return born;
    }

    // A kidnapper faces its hostage, hands it to its tree once it has entered, and kills it when its
    // countdown (the enemy's item_power seconds) runs out; one without a hostage fails.
    [Fact]
    public void KidnapperFindsItsHostageAndKillsItWhenTheCountdownEnds()
    {
        EnemyBornManager born = BattleKit.Battle();
        BattleKit.Player();
        CountDownCtrl.Instance.CloseAll();
        GameObject view = Resources.Load<GameObject>("actor/common/CountDownView");
        Scenes.Child(view, "Time/SliderImage").AddComponent<Image>();
        Scenes.Child(view, "Time/NumText").AddComponent<Text>();
        view.AddComponent<CountDownView>();
        EnemyModel kidnapper = born.GetEnemy("2");
        EnemyModel hostage = born.GetPeople("2");
        Task init = AiKit.New(Enemy + "kidnapInit");
        Assert.Equal(TaskStatus.Failure, AiKit.Run(kidnapper, init));
        vp_GlobalEvent.Send(EventName.PLAYER_FIRST_ARRIVED);
        EngineLoop.RunFrames(2);
        Assert.Equal(TaskStatus.Success, init.LastStatus);
        Assert.Same(hostage.gameObject, AiKit.Var(kidnapper, "SurrenderGo"));
        Assert.Equal(TaskStatus.Success, AiKit.Run(kidnapper, AiKit.New(Enemy + "KidnapPeople")));
        Vector3 facing = kidnapper.transform.forward;
        Assert.Equal(0.7071f, facing.x, 3);
        Assert.Equal(0.7071f, facing.z, 3);
        Assert.Equal(TaskStatus.Failure, AiKit.Run(born.GetEnemy("6"), AiKit.New(Enemy + "KidnapPeople")));

        List<EnemyModel> dead = new List<EnemyModel>();
        vp_GlobalEvent<EnemyModel>.Register(EventName.ENEMYDEAD, e => dead.Add(e));
        Assert.Equal(TaskStatus.Success, AiKit.Run(kidnapper, AiKit.New(Enemy + "DelayKill")));
        kidnapper.BehaviorTree.DisableBehavior();
        Assert.Equal(2, AiKit.Var(hostage, "m_aiState"));
        int countdown = (int)(global::enemy.Instance().getFloatById("2", "item_power") * 30f);
        EngineLoop.RunFrames(countdown - 5);
        Assert.Empty(dead);
        EngineLoop.RunFrames(10);
        Assert.Equal(new[] { hostage }, dead.ToArray());
    }

    // The king's shield holds while more of its men are out than its skill's number (boss_skill 10302:
    // param_2 3, param_6 0.5); raising it makes the men who have entered invincible a second later.
    [Fact]
    public void KingsShieldCountsItsMenAndMakesTheEnteredOnesInvincible()
    {
        EnemyBornManager born = Spawned(2);
        EnemyModel king = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.KINGSHIELD, "king");
        BehaviorTree tree = king.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_curSkillId", "10302");
        Assert.Equal(TaskStatus.Failure, AiKit.Run(tree, AiKit.New(Enemy + "IsShieldOk").With("m_param", "param_2")));
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, AiKit.New(Enemy + "IsShieldOk").With("m_param", "param_6")));

        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, AiKit.New(Enemy + "SetKingShildStatu").With("m_sKingStatu", 1)));
        tree.DisableBehavior();
        EnemyModel entered = born.GetEnemy("2");
        EnemyModel waiting = born.GetEnemy("6");
        Assert.NotEqual(EnemyModel.E_ENEMY_STATE.Invincible, entered.State);
        EngineLoop.RunFrames(31);
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Invincible, entered.State);
        Assert.True(entered.transform.Find("wudi").gameObject.activeSelf);
        Assert.Null(waiting.transform.Find("wudi"));
    }

    // The HUD's side tips flash on the side where an entered enemy is out of view.
    [Fact]
    public void SideTipsFlashWhereAnEnemyIsOutOfView()
    {
        EnemyBornManager born = Spawned(2);
        GameObject hud = new GameObject("hud");
        Image left = Scenes.Child(hud, "enemyTipsLeft").AddComponent<Image>();
        Image right = Scenes.Child(hud, "enemyTipsRight").AddComponent<Image>();
        Sprite normal = Sprite.Create(new Texture2D(), new Rect(0, 0, 4, 4), Vector2.zero);
        Sprite bust = Sprite.Create(new Texture2D(), new Rect(0, 0, 4, 4), Vector2.zero);
        EnemyLevelTips tips = hud.AddComponent<EnemyLevelTips>();
        tips.tipSprites = new[] { normal, bust };
        born.GetEnemy("2").transform.position = new Vector3(-40f, 0f, 5f);
        EngineLoop.Step();
        Assert.Same(normal, left.sprite);
        Assert.Equal(2f / 3f, left.color.a, 3);
        Assert.Equal(new Color(1, 1, 1, 0), right.color);
    }
}

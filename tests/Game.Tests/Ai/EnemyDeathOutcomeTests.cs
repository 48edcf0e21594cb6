using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

// What a death ends (BehaviorUtil.DeadHand, run when an enemy dies): a hostage or fleeing civilian lost fails the
// level, the escaping target killed wins it, a surrendered one also closes the countdowns; a boss killed in a story
// boss level wins it and hides the boss UI.
public class EnemyDeathOutcomeTests
{
    static readonly List<string> seen = new List<string>();
    static readonly vp_GlobalCallback<EnemyModel> onFail = m => seen.Add("fail:" + m.name);
    static readonly vp_GlobalCallback<EnemyModel> onWin = m => seen.Add("win:" + m.name);

    static void Listen(bool on)
    {
        seen.Clear();
        vp_GlobalEvent<EnemyModel>.Unregister(EventName.GAMEFAIL_MODE, onFail);
        vp_GlobalEvent<EnemyModel>.Unregister(EventName.GAMESUCESS_MODE, onWin);
        if (on)
        {
            vp_GlobalEvent<EnemyModel>.Register(EventName.GAMEFAIL_MODE, onFail);
            vp_GlobalEvent<EnemyModel>.Register(EventName.GAMESUCESS_MODE, onWin);
        }
    }

    static void Die(EnemyModel.E_ENEMY_TYPE type, string name)
    {
        EnemyModel enemy = AiKit.Enemy((int)type, name);
        enemy.SelfDead();
    }

    [Fact]
    public void LosingACivilianFailsTheLevelAndKillingTheRunnerWinsIt()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = new List<Vector3>() });
        Listen(true);
        CountDownCtrl.Instance.DataDict["other"] = new CountDownData(5f);
        Die(EnemyModel.E_ENEMY_TYPE.NORMAL, "soldier");
        Die(EnemyModel.E_ENEMY_TYPE.PEOPLE, "hostage");
        Die(EnemyModel.E_ENEMY_TYPE.FLEEPEOPLE, "civilian");
        Assert.True(CountDownCtrl.Instance.DataDict.ContainsKey("other"));
        Die(EnemyModel.E_ENEMY_TYPE.SURRENDERPEOPLE, "surrendered");
        Assert.Empty(CountDownCtrl.Instance.DataDict);
        Die(EnemyModel.E_ENEMY_TYPE.ESCAPEENMEY, "runner");
        string[] outcomes = seen.ToArray();
        Listen(false);
        Assert.Equal(new[] { "fail:hostage", "fail:civilian", "fail:surrendered", "win:runner" }, outcomes);
    }

    [Fact]
    public void BossKilledInAStoryBossLevelWinsItAndHidesTheBossUi()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = new List<Vector3>() });
        GameObject root = new GameObject("BattleRoot");
        Scenes.Child(root, "joyStickControl").AddComponent<BattleUIManager>();
        GameObject bossUi = Scenes.Child(root, "BossUI");
        bossUi.AddComponent<BossUIMgr>();
        Listen(true);
        GameModeManager.GameMode = (int)GameModeManager.E_MODE.NORMAL;
        EnemyModel king = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.KINGSHIELD, "king");
        king.GetComponent<BehaviorTree>().SetVariableValue("m_TimeCount", 30f);
        king.SelfDead();
        Assert.Empty(seen);
        Assert.False(bossUi.activeSelf);
        Assert.Equal(0f, AiKit.Var(king, "m_TimeCount"));

        bossUi.SetActive(true);
        GameModeManager.GameMode = (int)GameModeManager.E_MODE.STORY_BOSS;
        EnemyModel cowboy = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.COWBOY, "cowboy");
        cowboy.SelfDead();
        string[] outcomes = seen.ToArray();
        Listen(false);
        Assert.Equal(new[] { "win:cowboy" }, outcomes);
        Assert.False(bossUi.activeSelf);
    }
}

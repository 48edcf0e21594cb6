using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

// Boss tasks that read the battle scene (host Scenes.Battle: EnemyBornManager with its blindages and born points,
// the camera controller and the battle HUD): the king flies to the blindage of its first attack position and lands
// with dust, the camera turns to that blindage, the spider stands at its attack blindage, the king runs away to
// spawn point 4, and the fight camera and HUD are handed to the boss scene and back.
public class BattleSceneBossTaskTests
{
    const string Enemy = "BehaviorDesigner.Runtime.Tasks.Enemy.";

    [Fact]
    public void KingFliesToItsBlindageAtItsSpeedAndLandsWithDust()
    {
        AiKit.BattleScene();
        AiKit.Place("blindage", "blindage_2", new Vector3(0f, 0f, 4f));
        EnemyModel king = AiKit.Enemy(1, "king");
        king.attack_pos = new[] { "2", "3" };
        king.Loaded = true;
        king.gameObject.AddComponent(typeof(EnemyModel).Assembly.GetType("EffectOnBoss", true));
        GameObject dust = null;
        foreach (Transform child in king.transform)
        {
            dust = child.name.Contains("shieldatk555") ? child.gameObject : dust;
        }
        BehaviorTree tree = king.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_target", Vector3.zero);
        Task fly = AiKit.New(Enemy + "MoveToTarget").With("m_speed", 6f).With("m_aspeed", 0f);
        Assert.Equal(TaskStatus.Running, AiKit.Run(tree, fly, 10));
        Assert.Equal(new Vector3(0f, 0f, 4f), AiKit.Var(tree, "m_target"));
        Assert.InRange(king.transform.position.z, 1.9f, 2.1f);
        Assert.True(king.Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.jump2"));
        Assert.False(dust.activeSelf);

        EngineLoop.RunFrames(10);
        Assert.Equal(TaskStatus.Success, fly.LastStatus);
        Assert.Equal(new Vector3(0f, 0f, 4f), king.transform.position);
        Assert.True(dust.activeSelf);
        EngineLoop.RunFrames(61);
        Assert.False(dust.activeSelf);
    }

    [Fact]
    public void CameraSpiderAndRunAwayTakeTheirPlacesFromTheScene()
    {
        AiKit.BattleScene();
        Vector3 blindage = new Vector3(2f, 0f, 9f);
        AiKit.Place("blindage", "blindage_5", blindage);
        Vector3 spawn = new Vector3(-6f, 0f, 12f);
        AiKit.Place("bornPoint", "spawnPoint_4", spawn);
        List<Vector3> turned = new List<Vector3>();
        vp_GlobalCallback<Vector3> onTurn = v => turned.Add(v);
        vp_GlobalEvent<Vector3>.Register(EventName.CAMERA_FEATURE_BEGIN, onTurn);
        EnemyModel king = AiKit.Enemy(1, "king");
        king.attack_pos = new[] { "5" };
        BehaviorTree tree = king.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_target", Vector3.zero);
        AiKit.Run(tree, AiKit.New(Enemy + "SendFovToCam").With("m_fovTo", true));
        tree.DisableBehavior();
        vp_GlobalEvent<Vector3>.Unregister(EventName.CAMERA_FEATURE_BEGIN, onTurn);
        Assert.Equal(blindage, AiKit.Var(tree, "m_target"));
        Assert.Equal(new[] { blindage }, turned.ToArray());

        EnemyModel spider = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.SPIDER, "spider");
        spider.attack_pos = new[] { "5" };
        Assert.Equal(TaskStatus.Success, AiKit.Run(spider, AiKit.New("BehaviorDesigner.Runtime.Tasks.AICMP_SetPosToAtkPoint")));
        Assert.Equal(blindage, spider.transform.position);

        EnemyModel runner = AiKit.Enemy(1, "runner");
        BehaviorTree runTree = runner.GetComponent<BehaviorTree>();
        Dictionary<string, float> cds = new Dictionary<string, float>();
        runTree.SetVariable("m_skillCdTime", new SharedFloatDic { Value = cds });
        runTree.SetVariableValue("m_curSkillId", "");
        runTree.SetVariableValue("m_to", Vector3.zero);
        Assert.Equal(TaskStatus.Success, AiKit.Run(runTree, AiKit.New(Enemy + "AcRunAway")));
        Assert.Equal(Time.time, cds["1304"]);
        Assert.Equal("1304", AiKit.Var(runTree, "m_curSkillId"));
        Assert.Equal(spawn, AiKit.Var(runTree, "m_to"));
    }

    [Fact]
    public void CamEnableHandsTheCameraAndHudToTheBossSceneAndBack()
    {
        AiKit.BattleScene();
        GameObject bossUi = Scenes.Child(GameObject.Find("joyStickControl"), "BossUI");
        bossUi.AddComponent<BossUIMgr>();
        FPSCameraController cam = Camera.main.GetComponent<FPSCameraController>();
        int giveUps = 0;
        vp_GlobalCallback onGiveUp = () => giveUps++;
        vp_GlobalEvent.Register(EventName.GIVEUPFIRE, onGiveUp);
        EnemyModel king = AiKit.Enemy(1, "king");
        BehaviorTree tree = king.GetComponent<BehaviorTree>();
        AiKit.Run(tree, AiKit.New(Enemy + "SetCamEnable").With("m_enable", false));
        tree.DisableBehavior();
        Assert.False(cam.enabled);
        Assert.False(bossUi.activeSelf);

        EnemyModel later = AiKit.Enemy(1, "later");
        AiKit.Run(later, AiKit.New(Enemy + "SetCamEnable").With("m_enable", true));
        vp_GlobalEvent.Unregister(EventName.GIVEUPFIRE, onGiveUp);
        Assert.True(cam.enabled);
        Assert.True(bossUi.activeSelf);
        Assert.Equal(2, giveUps);
    }
}

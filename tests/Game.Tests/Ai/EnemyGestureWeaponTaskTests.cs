using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// A summoner's gesture holds its AI for the time of the gesture it plays (or not at all, half the time; models 14
// and 15 may taunt instead); the cowboy boss takes its RPG in its rocket hang point; the spider's entrance effect
// shows at the spider after its delay and goes after its time.
public class EnemyGestureWeaponTaskTests
{
    [Fact]
    public void SummonGestureHoldsTheAiForTheTimeOfTheGesturePlayed()
    {
        EngineLoop.Reset();
        EnemyModel summoner = TaskEnemyKit.Enemy("summoner");
        summoner.enemy_model = "14";
        BehaviorTree tree = summoner.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_aiTime", 0f);
        Dictionary<string, float> holds = new Dictionary<string, float>
        {
            { "DownMask2.gesture_summon01", 1f }, { "DownMask2.gesture_summon02", 1.7f }, { "DownMask2.provocation", 2.6f }
        };
        HashSet<float> seen = new HashSet<float>();
        tree.AddTask(new AcPlaySummon());
        for (int i = 0; i < 100; i++)
        {
            EngineLoop.Step();
            float hold = (float)System.Math.Round((float)AiKit.Var(tree, "m_aiTime") - Time.time, 3);
            seen.Add(hold);
            AnimatorStateInfo state = summoner.Animator.GetCurrentAnimatorStateInfo(0);
            if (hold > 0f)
            {
                Assert.True(state.IsName(holds.First(h => System.Math.Abs(h.Value - hold) < 1e-3).Key));
            }
        }
        Assert.Equal(new[] { 0f, 1f, 1.7f, 2.6f }, seen.OrderBy(h => h).ToArray());
    }

    [Fact]
    public void CowboyTakesItsRpgInTheRocketHangPoint()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        EnemyModel cowboy = TaskEnemyKit.Enemy("cowboy");
        cowboy.enemy_type = 14;
        Transform hang = Scenes.Child(cowboy.gameObject, "model/arm_R/rocketfirepoint").transform;
        hang.position = new Vector3(0.5f, 1.8f, 0f);
        RPGGun gun = new GameObject("RPG_Gun").AddComponent<RPGGun>();
        cowboy.RpgGun = gun;
        BehaviorTree tree = cowboy.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_curSkillId", "10103");
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, new AcCreateRpg()));
        tree.DisableBehavior();
        Assert.Same(hang, gun.transform.parent);
        Assert.Equal(Vector3.one * 0.8f, gun.transform.localScale);
        Assert.Equal(hang.position, gun.transform.position);
        Transform rocket = gun.transform.Cast<Transform>().Single(t => t.name.Contains(ResoucesLoading.RPG_PRO_ENEMY));
        Assert.Equal(Vector3.zero, rocket.localPosition);
    }

    [Fact]
    public void SpiderEntranceEffectShowsAtTheSpiderAfterItsDelayForItsTime()
    {
        EngineLoop.Reset();
        EnemyModel spider = TaskEnemyKit.Enemy("spider");
        spider.transform.position = new Vector3(4f, 0f, 9f);
        BehaviorTree tree = spider.GetComponent<BehaviorTree>();
        Task show = AiKit.New("BehaviorDesigner.Runtime.Tasks.AICMP_PlayEffect").With("m_delayPlay", 0.5f).With("m_destroy", 1f);
        AiKit.Run(tree, show);
        tree.DisableBehavior();
        System.Func<GameObject> effect = () => Object.FindObjectsOfType<Transform>()
            .Where(t => t.name.Contains("ef_Spider_chuchang")).Select(t => t.gameObject).FirstOrDefault();
        EngineLoop.RunFrames(13);
        Assert.Null(effect());
        EngineLoop.RunFrames(3);
        Assert.Equal(new Vector3(4f, 0f, 9f), effect().transform.position);
        EngineLoop.RunFrames(32);
        Assert.Null(effect());
    }
}

using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The venom spray: one venom ball flies from the hand to the aimed point and bursts there; with an amount, the balls
// are spread 0.8 m apart along the cover at the aimed point, each marked by a warning ring, launched one after the
// other, and each bursts as the enemy's kind (BaoJun's venom), its ring taken away; the spider sprays three balls
// centred on its cover target, 1.5 m apart, half a second apart, each ring 0.5 m under its spot.
public class VenomSprayTaskTests
{
    static EnemyModel Sprayer(int type)
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Infinite);
        AiKit.Pools("ZombieBomb", ResoucesLoading.EF_BAOJUN_DUYE, ResoucesLoading.SPIDER_BOMB, ResoucesLoading.GRENADE_WARNING_GREEN);
        foreach (string name in new[] { ResoucesLoading.SPRAYVENOM, ResoucesLoading.EF_BAOJUN_DUYEQIU, ResoucesLoading.SPIDER_SPRAYVENON })
        {
            GameObject prefab = new GameObject(name);
            prefab.SetActive(false);
            prefab.AddComponent<AudioSource>();
            prefab.AddComponent<PathHandle>();
            prefab.AddComponent<CreateZombieBomb>();
            PathologicalGames.PoolManager.Pools["MyGame"].CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));
        }
        EnemyModel enemy = AiKit.Enemy(type);
        enemy.transform.position = new Vector3(0f, 0f, 10f);
        enemy.Rhand = Scenes.Child(enemy.gameObject, "rhand").AddComponent<RightHand>();
        enemy.Rhand.transform.localPosition = new Vector3(0f, 1f, 0f);
        AiKit.SetVar(enemy, "m_AimTargetV", Vector3.zero);
        return enemy;
    }

    static Transform[] Active(string name)
    {
        return PathologicalGames.PoolManager.Pools["MyGame"].transform.Cast<Transform>()
            .Where(t => t.name == name && t.gameObject.activeSelf).ToArray();
    }

    static void SprayOnce(EnemyModel enemy, int amount)
    {
        Task task = new AcSprayVenom().With("m_speed", new SharedFloat { Value = 10f }).With("m_Amount", amount);
        Assert.Equal(TaskStatus.Success, AiKit.Run(enemy, task));
        enemy.GetComponent<BehaviorTree>().DisableBehavior();
    }

    [Fact]
    public void OneVenomBallFliesFromTheHandAndBurstsAtTheAimedPoint()
    {
        EnemyModel zombie = Sprayer(1);
        SprayOnce(zombie, 0);
        Transform ball = Active(ResoucesLoading.SPRAYVENOM).Single();
        Assert.True(ball.position.z > 9f);
        Assert.Empty(Active("ZombieBomb"));
        EngineLoop.RunFrames(45);
        Assert.False(ball.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, Active("ZombieBomb").Single().position);
    }

    [Fact]
    public void SprayedBallsAreSpreadAlongTheCoverWithRingsAndBurstOneAfterTheOther()
    {
        EnemyModel baojun = Sprayer((int)EnemyModel.E_ENEMY_TYPE.BaoJun);
        CoversManager covers = new GameObject("covers").AddComponent<CoversManager>();
        covers.AddEndItem(new CoversManager.CoverPointEntry { targetTransform = new GameObject("cover").transform });
        int warned = 0;
        vp_GlobalEvent.Register(EventName.ZOMBIEBOME, () => warned++);
        SprayOnce(baojun, 3);
        Assert.Equal(3, warned);
        float[] rings = Active(ResoucesLoading.GRENADE_WARNING_GREEN).Select(t => t.position.x).OrderBy(x => x).ToArray();
        Assert.Equal(new[] { 0f, 0.8f, 1.6f }, rings.Select(x => (float)System.Math.Round(x, 3)).ToArray());
        Assert.All(Active(ResoucesLoading.GRENADE_WARNING_GREEN), t => Assert.Equal(0.3f, t.position.y, 3));
        EngineLoop.RunFrames(35);
        Assert.Single(Active(ResoucesLoading.EF_BAOJUN_DUYE));
        EngineLoop.RunFrames(25);
        Assert.Equal(3, Active(ResoucesLoading.EF_BAOJUN_DUYE).Length);
        Assert.Empty(Active(ResoucesLoading.GRENADE_WARNING_GREEN));
        Assert.Empty(Active(ResoucesLoading.EF_BAOJUN_DUYEQIU));
    }

    [Fact]
    public void SpiderSpraysThreeBallsCentredOnItsCoverTarget()
    {
        EnemyModel spider = Sprayer((int)EnemyModel.E_ENEMY_TYPE.SPIDER);
        CoversManager covers = new GameObject("covers").AddComponent<CoversManager>();
        covers.AddEndItem(new CoversManager.CoverPointEntry { targetTransform = new GameObject("cover").transform });
        AiKit.SetVar(spider, "SetTheCover", new Vector3(0f, -1f, 0f));
        Task spray = AiKit.New("SpiderSprayVenom").With("m_speed", new SharedFloat { Value = 10f });
        Assert.Equal(TaskStatus.Success, AiKit.Run(spider, spray));
        spider.GetComponent<BehaviorTree>().DisableBehavior();
        Transform[] rings = Active(ResoucesLoading.GRENADE_WARNING_GREEN).OrderBy(t => t.position.x).ToArray();
        Assert.Equal(new[] { -1.5f, 0f, 1.5f }, rings.Select(t => t.position.x).ToArray());
        Assert.All(rings, t => Assert.Equal(0.1f, t.position.y, 3));
        Assert.Equal(new Vector3(0f, 0f, 0f), AiKit.Var(spider, "SetTheCover"));
        EngineLoop.RunFrames(40);
        Assert.Single(Active(ResoucesLoading.SPIDER_BOMB));
        EngineLoop.RunFrames(30);
        Assert.Equal(3, Active(ResoucesLoading.SPIDER_BOMB).Length);
        Assert.Empty(Active(ResoucesLoading.GRENADE_WARNING_GREEN));
    }
}

using PathologicalGames;
using UnityEngine;
using Xunit;

// The gold balloons: a balloon rises at its speed and goes back to the pool at its height; a shot balloon bursts,
// drops its gold into the battle's drops and, in the cat-and-dog collect, scores its points and shows a burst that
// goes back to the pool two seconds later.
public class GoldBalloonTests
{
    [Fact]
    public void BalloonRisesAwayOrBurstsIntoGoldAndScore()
    {
        EngineLoop.Reset();
        SpawnPool pool = PoolManager.Pools.Create("MyGame");
        new GameObject("ResoucesLoading").AddComponent<ResoucesLoading>();
        GameObject balloon = new GameObject("ballon");
        balloon.SetActive(false);
        balloon.AddComponent<Balloon>();
        balloon.AddComponent<BallonDamage>();
        pool.CreatePrefabPool(new PrefabPool(balloon));
        GameObject burst = new GameObject(ResoucesLoading.BALLOON_EXPLOSION);
        burst.SetActive(false);
        burst.AddComponent<BallonExplosion>();
        pool.CreatePrefabPool(new PrefabPool(burst));

        GameObject rising = ResoucesLoading.Instance.Instantiate("ballon", new Vector3(0, 1, 0));
        rising.GetComponent<Balloon>().Initialize(2f, 3f);
        float start = Time.time;
        while (Time.time - start < 0.9f)
        {
            EngineLoop.Step();
        }
        Assert.True(pool.IsSpawned(rising.transform));
        Assert.True(rising.transform.position.y > 2.5f);
        while (Time.time - start < 1.1f)
        {
            EngineLoop.Step();
        }
        Assert.False(pool.IsSpawned(rising.transform));

        int score = 0;
        vp_GlobalCallback<int> onScore = s => score += s;
        vp_GlobalEvent<int>.Register(EventName.CATDOG_SCORE, onScore);
        try
        {
            GameObject shot = ResoucesLoading.Instance.Instantiate("ballon", new Vector3(0, 1, 0));
            shot.GetComponent<Balloon>().Initialize(0f, 3f);
            shot.GetComponent<BallonDamage>().SetData(30, 5, true);
            EngineLoop.Step();
            int gold = DropItemDataManger.Instance.GetDropRealItemNumByType(99999);
            vp_TargetEvent<DamageInfo>.Send(shot, EventName.DAMAGE, new DamageInfo(null, DamageInfo.DamageType.Unknown, null, 5f));
            Assert.Equal(gold + 30, (int)DropItemDataManger.Instance.GetDropRealItemNumByType(99999));
            Assert.Equal(5, score);
            Assert.False(pool.IsSpawned(shot.transform));
            Assert.Equal(1, pool.Count);
            start = Time.time;
            while (Time.time - start < 2.2f)
            {
                EngineLoop.Step();
            }
            Assert.Equal(0, pool.Count);
        }
        finally
        {
            vp_GlobalEvent<int>.Unregister(EventName.CATDOG_SCORE, onScore);
        }
    }
}

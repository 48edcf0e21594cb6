using UnityEngine;
using Xunit;

// The gold balloon mode (E_Golden5, BalloonController by its ballon table): every 1.5 s a batch of plain balloons
// (row 1: one) rises from a grid point by the controller at 1.5 m/s in a random colour and goes back to the pool at
// 1 m; every 2.5 s a cat balloon and every 3.5 s a dog balloon (turned round) rise from 4 m below, near the controller.
public class BalloonTests
{
    static Transform[] Shown(Component pool, string name)
    {
        return System.Array.FindAll(pool.GetComponentsInChildren<Transform>(true), t => t.name == name && t.gameObject.activeSelf);
    }

    static void Until(float time)
    {
        while (Time.time < time)
        {
            EngineLoop.Step();
        }
    }

    static void Prefab(PathologicalGames.SpawnPool pool, string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.AddComponent<MeshRenderer>();
        prefab.AddComponent<Balloon>();
        prefab.AddComponent<BallonDamage>();
        prefab.SetActive(false);
        pool.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));
    }

    [Fact]
    public void BalloonsRiseInTurnByTheTable()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Golden5);
        AiKit.Pools();
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools["MyGame"];
        Prefab(pool, "NormalBallon");
        Prefab(pool, "HomeWorkBallon");
        GameObject controller = new GameObject("BalloonController");
        controller.transform.position = new Vector3(0f, 0f, 10f);
        controller.AddComponent<BalloonController>();
        float start = Time.time;

        Until(start + 1.4f);
        Assert.Empty(Shown(pool, "NormalBallon"));
        Until(start + 1.6f);
        Transform plain = Assert.Single(Shown(pool, "NormalBallon"));
        Assert.Equal(0f, plain.position.x);
        Assert.Contains(plain.position.z, new[] { 8f, 9f, 10f });
        Assert.InRange(plain.position.y, 0f, 0.3f);
        Assert.Contains(plain.GetComponent<Renderer>().material.color, new[] { Color.red, Color.green, Color.blue, Color.yellow, Color.white });
        Until(start + 2.4f);
        Assert.Empty(Shown(pool, "NormalBallon"));
        Assert.Empty(Shown(pool, "HomeWorkBallon"));
        Until(start + 2.6f);
        Transform cat = Assert.Single(Shown(pool, "HomeWorkBallon"));
        Assert.InRange(cat.position.x, -1f, 1f);
        Assert.InRange(cat.position.y, -4f, -3.6f);
        Assert.InRange(cat.position.z, 8f, 9f);
        Until(start + 3.6f);
        Transform[] homework = Shown(pool, "HomeWorkBallon");
        Assert.Equal(2, homework.Length);
        Transform dog = System.Array.Find(homework, t => t != cat);
        Assert.True(Vector3.Distance(Vector3.back, dog.forward) < 0.001f);
        Assert.InRange(dog.position.y, -4f, -3.6f);
        Assert.InRange(cat.position.y, -1.8f, -1.2f);
    }
}

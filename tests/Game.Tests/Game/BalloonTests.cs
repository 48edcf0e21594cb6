using System.Linq;
using UnityEngine;
using Xunit;

// The gold balloon mode (E_Golden5, BalloonController by its ballon table): every 2-4 s a batch of three to five
// plain balloons (row 1) rises from points of a 6 x 3 grid by the controller in a random colour; every 5-8 s a cat
// balloon (row 2) and every 6-9 s a dog balloon (row 3, turned round) rise from 4 m below, within 4 m of it; each goes
// back to the pool at its row's height, 12 m.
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

        Until(start + 1.9f);
        Assert.Empty(Shown(pool, "NormalBallon"));
        while (Shown(pool, "NormalBallon").Length == 0)
        {
            EngineLoop.Step();
        }
        float first = Time.time;
        Assert.InRange(first - start, 2f, 4.1f);
        Transform[] batch = Shown(pool, "NormalBallon");
        Assert.InRange(batch.Length, 3, 5);
        foreach (Transform plain in batch)
        {
            Assert.Contains(plain.position.x, new[] { -3f, -2f, -1f, 0f, 1f, 2f });
            Assert.Contains(plain.position.z, new[] { 8f, 9f, 10f });
            Assert.InRange(plain.position.y, 0f, 0.1f);
            Assert.Contains(plain.GetComponent<Renderer>().material.color, new[] { Color.red, Color.green, Color.blue, Color.yellow, Color.white });
        }
        Assert.Equal(batch.Length, batch.Select(b => b.position).Distinct().Count());
        // Steps on, keeping each first-batch balloon's last height before it went back to the pool (or came out again).
        float[] top = new float[batch.Length];
        bool[] back = new bool[batch.Length];
        void Run(float until)
        {
            while (Time.time < until)
            {
                EngineLoop.Step();
                for (int i = 0; i < batch.Length; i++)
                {
                    float y = batch[i].position.y;
                    back[i] |= !batch[i].gameObject.activeSelf || y < top[i];
                    top[i] = back[i] ? top[i] : y;
                }
                Assert.All(Shown(pool, "NormalBallon"), b => Assert.True(b.position.y < 12f));
                Assert.All(Shown(pool, "HomeWorkBallon"), b => Assert.True(b.position.y < 12f));
            }
        }

        Run(start + 4.9f);
        Assert.Empty(Shown(pool, "HomeWorkBallon"));
        Run(start + 8.1f);
        Transform cat = System.Array.Find(Shown(pool, "HomeWorkBallon"), t => t.forward == Vector3.forward);
        Assert.NotNull(cat);
        Assert.InRange(cat.position.x, -4f, 4f);
        Assert.InRange(cat.position.y, -4f, 1f);
        Assert.InRange(cat.position.z, 8f, 9f);
        Run(start + 9.1f);
        Transform dog = System.Array.Find(Shown(pool, "HomeWorkBallon"), t => Vector3.Distance(Vector3.back, t.forward) < 0.001f);
        Assert.NotNull(dog);
        Assert.InRange(dog.position.y, -4f, 1f);
        Run(first + 13f);
        Assert.All(back, Assert.True);
        Assert.All(top, y => Assert.InRange(y, 11.9f, 12f));
    }
}

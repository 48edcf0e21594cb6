using System.Linq;
using UnityEngine;
using Xunit;

// A zombie's bomb (CreateZombieBomb with ZombieBomb): the bomb lands on its target with the zombie's bomb skill (the
// first of its enemyAI skills whose boss_skill type is 13: damage, range, gap and time of the burn), explodes there
// at once and is pooled 3.5 s later.
public class ZombieBombTests
{
    // What an explosion on the bomb's object receives (the game's Explosion listens there).
    public class BlastProbe : MonoBehaviour
    {
        public static ItemUseData Item;
        public static Vector3 At;

        void Awake()
        {
            vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Register(gameObject, EventName.EXPLOSION_CREATE, (type, item) =>
            {
                Assert.Equal(DamageInfo.DamageType.ZombieExplosion, type);
                Item = item;
                At = transform.position;
            });
        }
    }

    [Fact]
    public void BombExplodesOnItsTargetWithTheZombiesBombSkill()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        AiKit.Pools();
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools["MyGame"];
        GameObject prefab = new GameObject("ZombieBomb");
        prefab.SetActive(false);
        prefab.AddComponent<AudioSource>();
        prefab.AddComponent<ZombieBomb>();
        prefab.AddComponent<BlastProbe>();
        pool.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));
        BlastProbe.Item = null;
        Transform Active(string name) => pool.transform.Cast<Transform>().SingleOrDefault(t => t.gameObject.activeSelf && t.name.StartsWith(name));

        CreateZombieBomb boss = new GameObject("boss").AddComponent<CreateZombieBomb>();
        Vector3 target = new Vector3(3f, 0f, 5f);
        boss.CreateBomb(new CreateZombieBomb.BombInfo { m_ID = "9101", m_target = target });
        ItemUseData item = BlastProbe.Item;
        Assert.Equal("10302", item.Item_ID);   // skill_2 of enemyAI 9101, its only skill
        Assert.Equal(30f, (float)item.Item_damage_lower);
        Assert.Equal(3f, (float)item.Item_range);
        Assert.Equal(0.5f, (float)item.Shot_gap);
        Assert.Equal(2f, (float)item.Shot_time);
        Assert.Equal(target, BlastProbe.At);
        Assert.NotNull(Active("ZombieBomb"));
        EngineLoop.RunFrames(100);
        Assert.NotNull(Active("ZombieBomb"));
        EngineLoop.RunFrames(10);
        Assert.Null(Active("ZombieBomb"));
    }
}

using UnityEngine;
using Xunit;
using static GameDefine;

// The phoenix skill's body (PhoenixDamage), given its skill: an enemy part it flies into (found through the collider
// cache) gets the skill's hit effect (SkillResources Hit_body_VFX) at that part for one second, then the effect goes
// back to the pool; a part of no enemy gets none, nor does anything before the skill is given.
public class PhoenixHitTests
{
    static Transform[] Shown(Component pool, string name)
    {
        return System.Array.FindAll(pool.GetComponentsInChildren<Transform>(true), t => t.name == name && t.gameObject.activeSelf);
    }

    [Fact]
    public void EnemyPartsHitGetTheSkillHitEffectForASecond()
    {
        EngineLoop.Reset();
        SkillInfo skill = new SkillInfo(1, 2);
        AiKit.Pools();
        GameObject prefab = new GameObject(skill.mres_Hit_body_VFX);
        prefab.AddComponent<SingleEffect>();
        prefab.SetActive(false);
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools["MyGame"];
        pool.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));
        EnemyModel enemy = AiKit.Enemy(1, "enemy");
        enemy.gameObject.AddComponent<DamageHandler>();
        GameObject body = enemy.transform.Find("body").gameObject;
        body.transform.position = new Vector3(2f, 1f, 6f);
        Collider bodyCollider = body.AddComponent<BoxCollider>();
        ColliderCache.Instance.Add(body, enemy.gameObject);
        Collider wall = new GameObject("wall").AddComponent<BoxCollider>();
        GameObject phoenix = new GameObject("phoenix");
        phoenix.AddComponent<PhoenixDamage>();

        phoenix.SendMessage("OnTriggerEnter", bodyCollider);
        Assert.Empty(Shown(pool, prefab.name));
        skill.m_ReleaseTransform = phoenix.transform;
        vp_TargetEvent<MessageType, object>.Send(phoenix, "TargetMessageType", MessageType.MSG_INITDAMAGEDATA, skill);
        phoenix.SendMessage("OnTriggerEnter", wall);
        Assert.Empty(Shown(pool, prefab.name));
        phoenix.SendMessage("OnTriggerEnter", bodyCollider);
        Transform effect = Assert.Single(Shown(pool, prefab.name));
        Assert.Equal(new Vector3(2f, 1f, 6f), effect.position);
        Assert.True(effect.gameObject.activeSelf);
        float end = Time.time + 1f;
        while (Time.time < end - 0.1f)
        {
            EngineLoop.Step();
        }
        Assert.True(effect.gameObject.activeSelf);
        EngineLoop.RunFrames(10);
        Assert.False(effect.gameObject.activeSelf);
    }
}

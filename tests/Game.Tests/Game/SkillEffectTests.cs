using UnityEngine;
using Xunit;
using static GameDefine;

// Weapon skill effects. The chain lightning (ChainLightning), given its skill, turns to the sight point, stretches
// its lines there and leaves a short hit effect (SingleEffect, 0.2 s) at the point; it is gone after the skill's
// duration. A skill's damage area (CollisionDamage) hurts each enemy entering it once: the enemy (found through the
// collider cache) gets the skill's burning debuff with its buff's damage and duration. The split chains
// (SplitChainsEffect) send a chain lightning from their point to the body of each targeted enemy, and are gone a
// second after the skill's duration.
public class SkillEffectTests
{
    [Fact]
    public void ChainLightningStretchesToTheSightPointAndGoesAfterTheSkillDuration()
    {
        EngineLoop.Reset();
        vp_GlobalEventReturn<Vector3>.Register(EventName.GETSIGHTPOINT, () => new Vector3(0f, 0f, 8f));
        (Resources.Load("effect/fx_grenade_hit") as GameObject).AddComponent<SingleEffect>();
        GameObject chain = new GameObject("chain");
        chain.transform.position = new Vector3(0f, 0f, 2f);
        LineRenderer line1 = Scenes.Child(chain, "line1").AddComponent<LineRenderer>();
        LineRenderer line2 = Scenes.Child(chain, "line2").AddComponent<LineRenderer>();
        chain.AddComponent<ChainLightning>();

        vp_TargetEvent<MessageType, object>.Send(chain, "TargetMessageType", MessageType.MSG_CREAFESKILLEFFECT, new SkillInfo(1, 2));
        Assert.True(Vector3.Distance(Vector3.forward, chain.transform.forward) < 0.001f);
        Assert.Equal(new Vector3(0f, 6f, 0f), line1.GetPosition(1));
        Assert.Equal(new Vector3(0f, 6f, 0f), line2.GetPosition(1));
        GameObject hit = GameObject.Find("fx_grenade_hit(Clone)");
        Assert.Equal(new Vector3(0f, 0f, 8f), hit.transform.position);
        EngineLoop.RunFrames(5);
        Assert.True(hit != null);
        EngineLoop.RunFrames(2);
        Assert.True(hit == null);
        EngineLoop.RunFrames(95);
        Assert.True(chain != null);
        EngineLoop.RunFrames(10);
        Assert.True(chain == null);
    }

    static GameObject Enemy(string id)
    {
        EnemyModel enemy = AiKit.Enemy(1, "enemy" + id);
        enemy.ID = id;
        enemy.Enemy_CurrentHp = 100;
        enemy.gameObject.AddComponent<DamageHandler>();
        GameObject body = enemy.transform.Find("body").gameObject;
        body.AddComponent<BoxCollider>();
        ColliderCache.Instance.Add(body, enemy.gameObject);
        return enemy.gameObject;
    }

    [Fact]
    public void DamageAreaSetsTheSkillBuffOnEachEnemyOnce()
    {
        EngineLoop.Reset();
        GameObject area = new GameObject("storm");
        area.AddComponent<CollisionDamage>();
        SkillInfo skill = new SkillInfo(1, 2);
        skill.m_ReleaseTransform = area.transform;
        vp_TargetEvent<MessageType, object>.Send(area, "TargetMessageType", MessageType.MSG_INITDAMAGEDATA, skill);
        GameObject first = Enemy("1");
        GameObject second = Enemy("2");
        int buffs = 0;
        vp_TargetEvent<DamageInfo, object>.Register(first, EventName.DEBUFF_CREATE, (damage, info) => buffs++);
        Collider firstBody = first.transform.Find("body").GetComponent<Collider>();

        area.SendMessage("OnTriggerEnter", firstBody);
        Assert.Equal(1, buffs);
        DebufDamage burn = first.GetComponent<DebufDamage>();
        Assert.Equal(20f, burn.m_BuffInfo.m_buffdamage);
        Assert.Equal(3f, burn.m_BuffInfo.m_totaltime);
        area.SendMessage("OnTriggerEnter", firstBody);
        Assert.Equal(1, buffs);
        area.SendMessage("OnTriggerEnter", second.transform.Find("body").GetComponent<Collider>());
        Assert.Equal(20f, second.GetComponent<DebufDamage>().m_BuffInfo.m_buffdamage);
    }

    [Fact]
    public void SplitChainsSendAChainToEachTargetedEnemy()
    {
        EngineLoop.Reset();
        GameObject chainPrefab = Resources.Load("effect/skill_grenade") as GameObject;
        Scenes.Child(chainPrefab, "line").AddComponent<LineRenderer>();
        chainPrefab.AddComponent<ChainLightning>();
        GameObject near = Enemy("1");
        near.transform.position = new Vector3(0f, 0f, 5f);
        GameObject far = Enemy("2");
        far.transform.position = new Vector3(0f, 0f, 10f);
        SkillInfo skill = new SkillInfo(1, 2);
        skill.SetTargetList(new System.Collections.Generic.List<Transform> { near.transform.Find("body"), far.transform.Find("body") });
        GameObject split = new GameObject("split");
        split.AddComponent<SplitChainsEffect>();

        vp_TargetEvent<MessageType, object>.Send(split, "TargetMessageType", MessageType.MSG_CREAFESKILLEFFECT, skill);
        ChainLightning[] chains = Object.FindObjectsOfType<ChainLightning>();
        Assert.Equal(2, chains.Length);
        float[] lengths = System.Array.ConvertAll(chains, c => c.GetComponentInChildren<LineRenderer>().GetPosition(1).y);
        System.Array.Sort(lengths);
        Assert.Equal(new[] { 5f, 10f }, lengths);
        EngineLoop.RunFrames(130);
        Assert.True(split != null);
        EngineLoop.RunFrames(10);
        Assert.True(split == null);
    }
}

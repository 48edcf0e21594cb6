using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The effect of a broken random crate (BoxDamage; its effect is rolled 1..6 when it wakes): effect 6, "all covers
// destroyed", breaks every cover of the side that did not break the crate (BlindageDamage), once; effect 1 heals
// the breaker's team (its robots by id, and the player when he broke it) every frame for 21 s.
public class CrateBuffTests
{
    static GameObject Cover(string tag)
    {
        GameObject barrier = new GameObject("barrier");
        barrier.AddComponent<BlindageHP>().MaxHp = 100f;
        GameObject effect = Scenes.Child(barrier, "ef_yanti_posui");
        effect.AddComponent<ParticleSystem>();
        effect.SetActive(false);
        GameObject piece = Scenes.Child(barrier, "break_1");
        piece.tag = tag;
        piece.AddComponent<BoxCollider>();
        piece.AddComponent<MeshRenderer>();
        piece.AddComponent<BlindageDamage>();
        return piece;
    }

    // A crate as the battle scene holds it, whose effect roll (Random.Range(1, 7) at wake) comes out as effect.
    static BoxDamage Crate(int effect)
    {
        int seed = 0;
        do
        {
            Random.InitState(++seed);
        }
        while (Random.Range(1, 7) != effect);
        Random.InitState(seed);
        GameObject box = new GameObject("box");
        box.AddComponent<BoxCollider>();
        box.AddComponent<MeshRenderer>();
        Scenes.Child(box, "ef_yanti_posui").AddComponent<ParticleSystem>();
        return box.AddComponent<BoxDamage>();
    }

    [Fact]
    public void CrateBrokenByTheEnemyDestroysOnlyThePlayersCovers()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        GameObject mine = Cover("PlayerBlindage"), theirs = Cover("EnemyBlindage");
        int sent = 0;
        vp_GlobalEvent<string, bool>.Register(EventName.RANDOM_BLINDAGE_DAMAGE, (source, show) => sent++);
        BoxDamage crate = Crate(6);
        Collider collider = crate.GetComponent<Collider>();
        EngineLoop.RunFrames(1);

        EnemyModel enemy = AiKit.Enemy(30);
        enemy.enemy_atk = 100;
        enemy.WeaponData = new WeaponData();
        vp_TargetEvent<DamageInfo>.Send(crate.transform, EventName.DAMAGE,
            new DamageInfo(enemy, DamageInfo.DamageType.EnemyBullet, enemy.transform, 0f) { Hit = new Hit { hit = collider } });
        Assert.Equal(0f, crate.CurrentHp);
        EngineLoop.RunFrames(30);
        Assert.Equal(1, sent);
        Assert.False(mine.GetComponent<MeshRenderer>().enabled);
        Assert.False(mine.GetComponent<BoxCollider>().enabled);
        Assert.True(mine.transform.parent.Find("ef_yanti_posui").gameObject.activeSelf);
        Assert.True(theirs.GetComponent<MeshRenderer>().enabled);
        Assert.True(theirs.GetComponent<BoxCollider>().enabled);
        Assert.False(theirs.transform.parent.Find("ef_yanti_posui").gameObject.activeSelf);
    }

    [Fact]
    public void CrateBrokenByThePlayerHealsHisTeamForTwentyOneSeconds()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        var teams = new Dictionary<PvpManager.PVP_Team, List<RobotData>>(PvpManager.PvpTeamDic);
        PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam] = new List<RobotData> { new RobotData { m_id = 7 }, new RobotData { m_id = 8 } };
        PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam] = new List<RobotData> { new RobotData { m_id = 9 } };
        List<string> healed = null;
        int heals = 0, playerHeals = 0;
        vp_GlobalEvent<List<string>>.Register(EventName.RANDOM_HEALING, ids => { healed = ids; heals++; });
        vp_GlobalEvent.Register(EventName.RANDOM_HEALING_ROLE, () => playerHeals++);
        BoxDamage crate = Crate(1);
        EngineLoop.RunFrames(1);

        vp_TargetEvent<DamageInfo>.Send(crate.transform, EventName.DAMAGE,
            new DamageInfo(new PlayerData(), DamageInfo.DamageType.PlayerExplosion, crate.transform, 100f));
        Assert.Equal(0f, crate.CurrentHp);
        EngineLoop.RunFrames(30);
        Assert.Equal(new[] { "7", "8" }, healed);
        Assert.InRange(heals, 29, 31);
        Assert.Equal(heals, playerHeals);
        EngineLoop.RunFrames(610);   // 21.3 s
        int total = heals;
        Assert.InRange(total, 625, 632);
        EngineLoop.RunFrames(30);
        Assert.Equal(total, heals);
        PvpManager.PvpTeamDic = teams;
    }
}

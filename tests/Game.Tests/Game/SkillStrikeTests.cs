using UnityEngine;
using Xunit;
using static GameDefine;

// The dawn light skill: its aim mark (SkillWarnning) follows the sight point for 2 s, then calls down the skill's
// light (SkillManager: the skill's VFX, here with the current weapon's skill) where it stands and goes; "dawn light
// create" calls it down at once with the given skill. The dawn light (SkillDawnLightEffect) strikes 2 s after its
// data and is gone half a second later. The phoenix (SkillPhoenixHit), given its skill and target, passes its damage
// data to its effect, stays on the target as it moves and sweeps the effect through it from 20 m away, one pass a
// metre a frame, as many passes as the skill's damage times (3), then is gone.
public class SkillStrikeTests
{
    [Fact]
    public void AimMarkFollowsTheSightThenCallsDownTheLight()
    {
        EngineLoop.Reset();
        PlayerDataManager.GetInstance().m_IsGameOver = false;
        Vector3 sight = new Vector3(0f, 0f, 10f);
        vp_GlobalEventReturn<Vector3>.Register(EventName.GETSIGHTPOINT, () => sight);
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        PlayerData data = player.AddComponent<PlayerData>();
        data.P_weapondata = new P_WeaponData[0];
        data.WeaponData = new HeroWeaponData();
        data.WeaponData.skillID = 1;
        data.WeaponData.skillLevel = 2;
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);
        new GameObject("Main Camera");
        new GameObject("SkillManager").AddComponent<SkillManager>();
        (Resources.Load("effect/fx_grenade") as GameObject).AddComponent<SkillDawnLightEffect>();
        GameObject mark = new GameObject("warning");
        mark.AddComponent<SkillWarnning>();
        EngineLoop.Step();
        Assert.Equal(sight, mark.transform.position);
        sight = new Vector3(4f, 0f, 6f);
        EngineLoop.RunFrames(55);
        Assert.Equal(sight, mark.transform.position);
        Assert.Null(GameObject.Find("fx_grenade(Clone)"));
        EngineLoop.RunFrames(6);
        Assert.True(mark == null);
        GameObject light = GameObject.Find("fx_grenade(Clone)");
        Assert.Equal(sight, light.transform.position);
        Object.Destroy(light);

        GameObject now = new GameObject("warning");
        now.transform.position = new Vector3(2f, 0f, 3f);
        now.AddComponent<SkillWarnning>();
        SkillInfo dawn = new SkillInfo(1, 2);
        dawn.m_skill_type = SkillType.E_DawnLight;
        vp_TargetEvent<MessageType, object>.Send(now, "GlobalMessageType", MessageType.MSG_DAWNLIGHTCREATE, dawn);
        EngineLoop.Step();
        Assert.True(now == null);
        GameObject strike = GameObject.Find("fx_grenade(Clone)");
        Assert.Equal(new Vector3(2f, 0f, 3f), strike.transform.position);
        EngineLoop.RunFrames(70);
        Assert.True(strike != null);
        EngineLoop.RunFrames(8);
        Assert.True(strike == null);
    }

    [Fact]
    public void PhoenixSweepsThroughItsTargetForEachDamageTime()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GameObject phoenix = new GameObject("phoenix");
        GameObject effect = Scenes.Child(phoenix, "ef_effect_pnx");
        phoenix.AddComponent<SkillPhoenixHit>();
        int damageData = 0;
        vp_TargetEvent<MessageType, object>.Register(effect, "TargetMessageType", (type, arg) => damageData += type == MessageType.MSG_INITDAMAGEDATA ? 1 : 0);
        Transform target = new GameObject("enemy").transform;
        target.position = new Vector3(3f, 0f, 9f);
        SkillInfo skill = new SkillInfo(1, 2);
        skill.m_tarTransform = target;

        vp_TargetEvent<MessageType, object>.Send(phoenix, "TargetMessageType", MessageType.MSG_INITDATA, skill);
        Assert.Equal(1, damageData);
        Assert.Equal(target.position, phoenix.transform.position);
        Assert.Equal(20f, effect.transform.localPosition.magnitude, 3);
        target.position = new Vector3(5f, 0f, 9f);
        EngineLoop.RunFrames(20);
        Assert.Equal(target.position, phoenix.transform.position);
        Assert.True(effect.transform.localPosition.magnitude < 0.01f);
        EngineLoop.RunFrames(95);
        Assert.True(phoenix != null);
        EngineLoop.RunFrames(10);
        Assert.True(phoenix == null);
    }
}

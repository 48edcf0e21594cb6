using UnityEngine;
using Xunit;
using static GameDefine;

// A weapon skill's shot (SkillEffect), given its skill: a shot at a point (skill 2: TargetType 2) turns there and
// flies param_1 (2.5 m) a physics step; within half a metre it hands over to SkillManager, which puts the skill's
// VFX there, and is gone. A gold storm stays where it is made: its VFX gets the skill's damage data, and both are
// gone after the skill's duration (skill 1, level 2: 3.5 s).
public class SkillShotTests
{
    static void Battle()
    {
        EngineLoop.Reset();
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        PlayerData data = player.AddComponent<PlayerData>();
        data.P_weapondata = new P_WeaponData[0];
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);
        new GameObject("Main Camera");
        new GameObject("SkillManager").AddComponent<SkillManager>();
        EngineLoop.Step();
    }

    [Fact]
    public void ShotFliesToItsPointAndLeavesTheSkillVfxThere()
    {
        Battle();
        SkillInfo skill = new SkillInfo(2, 2);
        skill.mres_skill_VFX = "gamef_shot_hit";
        skill.m_tarPosition = new Vector3(0f, 0f, 10f);
        GameObject shot = new GameObject("shot");
        shot.AddComponent<SkillEffect>();

        vp_TargetEvent<MessageType, object>.Send(shot, "TargetMessageType", MessageType.MSG_CREAFESKILLEFFECT, skill);
        Assert.Equal(Vector3.forward, shot.transform.forward);
        Assert.Null(GameObject.Find("gamef_shot_hit(Clone)"));
        for (int i = 0; i < 10 && shot != null; i++)
        {
            float z = shot.transform.position.z;
            EngineLoop.Step();
            Assert.True(shot == null || shot.transform.position.z - z == 2.5f || shot.transform.position.z - z == 5f);
        }
        Assert.True(shot == null);
        Assert.Equal(new Vector3(0f, 0f, 10f), GameObject.Find("gamef_shot_hit(Clone)").transform.position);
    }

    [Fact]
    public void GoldStormLastsTheSkillDuration()
    {
        Battle();
        GameObject vfx = Resources.Load("effect/gamef_storm") as GameObject;
        Scenes.Child(vfx, "ef_effect").AddComponent<ParticleSystem>();
        vfx.AddComponent<CollisionDamage>();
        SkillInfo skill = new SkillInfo(1, 2);
        skill.mres_skill_VFX = "gamef_storm";
        skill.m_skill_type = SkillType.E_SkillGoldStorm;
        skill.m_tarTransform = new GameObject("target").transform;
        GameObject storm = new GameObject("storm");
        storm.transform.position = new Vector3(3f, 0f, 4f);
        storm.AddComponent<SkillEffect>();
        float start = Time.time;

        vp_TargetEvent<MessageType, object>.Send(storm, "TargetMessageType", MessageType.MSG_CREAFESKILLEFFECT, skill);
        GameObject effect = GameObject.Find("gamef_storm(Clone)");
        Assert.Equal(new Vector3(3f, 0f, 4f), effect.transform.position);
        while (Time.time < start + 3.3f)
        {
            EngineLoop.Step();
        }
        Assert.True(effect != null && storm != null);
        Assert.True(effect.transform.Find("ef_effect").GetComponent<ParticleSystem>().isPlaying);
        while (Time.time < start + 3.7f)
        {
            EngineLoop.Step();
        }
        Assert.True(effect == null && storm == null);
    }
}

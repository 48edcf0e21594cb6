using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// Drone skills: the equipped drone's full-screen skill effect (DroneSkillEffect, drone 101) is made at the start at
// the player, hidden, and shown or hidden by "show drone skill effect"; a missile of the all-out attack
// (DroneSkill_AttaceAll) turns as its launcher, flies at 20 m/s to a metre above its target, explodes there and is
// gone 1.5 s later.
public class DroneSkillTests
{
    static PlayerData Player(Vector3 at)
    {
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        player.transform.position = at;
        PlayerData data = player.AddComponent<PlayerData>();
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);
        return data;
    }

    [Fact]
    public void DroneSkillEffectIsMadeAtThePlayerAndShownOnTheSkill()
    {
        EngineLoop.Reset();
        SaveManager.Instance.SaveCurDrone(101);
        Player(new Vector3(3f, 0f, 4f));
        GameObject root = new GameObject("DroneSkillEffect");
        DroneSkillEffect effects = root.AddComponent<DroneSkillEffect>();
        effects.m_drone1Prefeb = new GameObject("ef_drone1");
        effects.m_drone2Prefab = new GameObject("ef_drone2");
        EngineLoop.Step();
        Assert.Equal(1, root.transform.childCount);
        GameObject effect = root.transform.GetChild(0).gameObject;
        Assert.StartsWith("ef_drone1", effect.name);
        Assert.False(effect.activeSelf);
        Assert.Equal(new Vector3(3f, 0f, 4f), effect.transform.position);

        vp_GlobalEvent<ObscuredBool>.Send(EventName.SHOW_DRONE_SKILL_EFFECT, true);
        Assert.True(effect.activeSelf);
        vp_GlobalEvent<ObscuredBool>.Send(EventName.SHOW_DRONE_SKILL_EFFECT, false);
        Assert.False(effect.activeSelf);
    }

    [Fact]
    public void AttackMissileFliesToItsTargetAndExplodes()
    {
        EngineLoop.Reset();
        Player(Vector3.zero);
        GameObject drone = new GameObject("drone");
        drone.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        GameObject missile = Scenes.Child(drone, "ef_DroneSkill_Attace");
        GameObject trail = Scenes.Child(missile, "ef_wurenji_zidan");
        GameObject blast = Scenes.Child(missile, "ef_zhanlanwurenji");
        DroneSkill_AttaceAll attack = missile.AddComponent<DroneSkill_AttaceAll>();
        Transform target = new GameObject("enemy").transform;
        target.position = new Vector3(0f, -1f, 10f);

        attack.init(target, 50f);
        Assert.Equal(drone.transform.rotation, missile.transform.rotation);
        Assert.True(trail.activeSelf);
        Assert.False(blast.activeSelf);
        EngineLoop.RunFrames(10);
        Assert.Equal(6.667f, missile.transform.position.z, 2);
        Assert.False(blast.activeSelf);
        EngineLoop.RunFrames(6);
        Assert.False(trail.activeSelf);
        Assert.True(blast.activeSelf);
        EngineLoop.RunFrames(40);
        Assert.True(missile != null);
        EngineLoop.RunFrames(6);
        Assert.True(missile == null);
    }
}

using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The player's drone (UACController) hovers behind the player's left shoulder, answers "get_drone", idles five
// seconds, then attacks (animator "Attack", muzzle fire) for three to five seconds and idles again.
// Its skill button (DroneSkill) releases the equipped drone's active skill, then cools down for the skill's cd
// (uac_skill), showing the time left on its progress bar and ignoring presses meanwhile.
public class DroneTests
{
    [Fact]
    public void DroneFollowsThePlayerAndAttacksAfterItsIdleTime()
    {
        EngineLoop.Reset();
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        PlayerData data = player.AddComponent<PlayerData>();
        player.transform.position = new Vector3(10f, 0f, 0f);
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);

        GameObject drone = new GameObject("UAC");
        Animator animator = drone.AddComponent<Animator>();
        GameObject fire = Scenes.Child(drone, "zhongxin/Bone001/ef_m009_uav_fire");
        drone.AddComponent<UACController>();
        Assert.Same(drone.transform, vp_GlobalEventReturn<Transform>.Send(EventName.GET_DRONE));

        EngineLoop.RunFrames(140);
        Assert.False(fire.activeSelf);
        Assert.False(animator.GetBool("Attack"));
        EngineLoop.RunFrames(20);
        Assert.True(fire.activeSelf);
        Assert.True(animator.GetBool("Attack"));
        EngineLoop.RunFrames(155);
        Assert.False(fire.activeSelf);
        Assert.False(animator.GetBool("Attack"));
        Assert.True(Vector3.Distance(new Vector3(9f, 2.5f, 0f), drone.transform.position) < 0.01f);
    }
}

using System.Linq;
using UnityEngine;
using Xunit;
using static GameDefine;

// The player's drone (PlayerUACMgr): the create-drone message with a uac id makes that drone's model (uac_prefab
// under actor/player) at the player with its controller, which then hovers 2.5 m above, 1 m left of the player;
// the drone skill is announced.
public class PlayerDroneTests
{
    [Fact]
    public void DroneIsMadeAtThePlayerAndHoversBesideHim()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GameObject model = Resources.Load<GameObject>("actor/player/uac_prefab_1");
        Scenes.Child(model, "zhongxin/Bone001/ef_m009_uav_fire");
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        player.transform.position = new Vector3(3f, 0f, 4f);
        PlayerData data = player.AddComponent<PlayerData>();
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);
        int skills = 0;
        vp_GlobalEvent.Register(EventName.CREATE_DRONE_SKILL, () => skills++);
        new GameObject("PlayerUACMgr").AddComponent<PlayerUACMgr>();

        vp_GlobalEvent<MessageType, object>.Send("GlobalMessageType", MessageType.MSG_CREATE_PLAYERUAC, 101);
        UACController drone = Object.FindObjectsOfType<UACController>().Single();
        Assert.Equal(new Vector3(3f, 0f, 4f), drone.transform.position);
        Assert.Equal(1, skills);
        EngineLoop.RunFrames(120);
        Assert.True(Vector3.Distance(new Vector3(2f, 2.5f, 4f), drone.transform.position) < 0.05f);
        Assert.False(drone.transform.Find("zhongxin/Bone001/ef_m009_uav_fire").gameObject.activeSelf);
    }
}

using UnityEngine;
using Xunit;
using static GameDefine;

// The player's body (PlayerRootController): his agent heads for the target his data gives, and standing within
// 0.5 m of it tells once that he reached it; the scene-change message switches the agent off, the game start on;
// a lost battle royale shows his death box and puts the camera on its spot; at game over the agent stops.
public class PlayerBodyTests
{
    [Fact]
    public void AgentFollowsTheDataTargetAndStopsAtGameOver()
    {
        EngineLoop.Reset();
        PlayerDataManager.GetInstance().m_IsGameOver = false;
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        NavMeshAgent agent = player.AddComponent<NavMeshAgent>();
        Transform cameraRoot = Scenes.Child(player, "CameraRoot").transform;
        GameObject box = Scenes.Child(player, "PUBGBOX");
        box.SetActive(false);
        Transform spot = Scenes.Child(player, "PUBGCamera").transform;
        spot.localPosition = new Vector3(0f, 3f, -4f);
        PlayerDataManager.GetInstance().m_gameState = E_GameState.E_GamePlay;
        SaveManager.Instance.SaveRole(301);
        PlayerData data = new PlayerData { HeroData1 = new HeroData(301, 1), m_TargetPos = new Vector3(5f, 0f, 5f) };
        data.Hero_CurHP = data.HeroData1.hero_total_HP;
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);
        int reached = 0;
        vp_GlobalEvent.Register(EventName.REACHTARGET, () => reached++);
        player.AddComponent<PlayerRootController>();
        player.SetActive(true);
        EngineLoop.RunFrames(10);
        Assert.Equal(new Vector3(5f, 0f, 5f), agent.destination);
        Assert.Equal(0, reached);
        player.transform.position = new Vector3(5f, 0f, 5.3f);
        EngineLoop.RunFrames(10);
        Assert.Equal(1, reached);

        vp_TargetEvent<MessageType, object>.Send(player, "TargetMessageType", MessageType.MSG_PLAYERAGENTENABLE, false);
        Assert.False(agent.enabled);
        vp_GlobalEvent<int>.Send(EventName.GAME_START, 0);
        Assert.True(agent.enabled);

        vp_GlobalEvent.Send(EventName.PUBG_ROLE_FAIL);
        Assert.True(box.activeSelf);
        Assert.Equal(spot.localPosition, cameraRoot.localPosition);

        PlayerDataManager.GetInstance().m_IsGameOver = true;
        EngineLoop.RunFrames(1);
        Assert.True(agent.isStopped);
        PlayerDataManager.GetInstance().m_IsGameOver = false;
    }
}

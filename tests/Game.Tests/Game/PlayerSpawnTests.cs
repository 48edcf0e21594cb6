using System.Linq;
using UnityEngine;
using Xunit;
using static GameDefine;

// The battle's player spawner (GameController): at start it makes the player from its prefab at the scene's
// "player_obj0" point (with the hero model under it); a scene change moves him to "player_obj<N>", switching his
// agent off and on; when the mask has shown it asks to hide it.
public class PlayerSpawnTests
{
    [Fact]
    public void PlayerStartsAtPointZeroAndMovesToThePointOfASceneChange()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        Scenes.Battle();
        new GameObject("player_obj0").transform.position = new Vector3(1f, 0f, 2f);
        Transform second = new GameObject("player_obj1").transform;
        second.position = new Vector3(5f, 0f, 9f);
        second.rotation = Quaternion.Euler(0f, 90f, 0f);
        GameObject prefab = new GameObject("hero");
        Scenes.Child(prefab, "CameraRoot");
        Scenes.Child(prefab, "gunHand");
        GameObject root = new GameObject("GameController");
        root.SetActive(false);
        root.AddComponent<GameController>().m_playerPrefab = prefab;
        root.SetActive(true);
        EngineLoop.RunFrames(1);

        Transform player = Object.FindObjectsOfType<Transform>().Single(t => t.name == "Player" && t.Find("gunHand") != null);
        Assert.Equal(new Vector3(1f, 0f, 2f), player.position);
        Assert.NotNull(player.Find("Police"));
        var agent = new System.Collections.Generic.List<object>();
        vp_TargetEvent<MessageType, object>.Register(player, "TargetMessageType", (type, on) => agent.Add(on));
        var said = new System.Collections.Generic.List<MessageType>();
        vp_GlobalEvent<MessageType, object>.Register("GlobalMessageType", (type, arg) => said.Add(type));

        vp_GlobalEvent<MessageType, object>.Send("GlobalMessageType", MessageType.MSG_SCENECHANGE, 1);
        Assert.Equal(second.position, player.position);
        Assert.Equal(90f, player.eulerAngles.y, 3);
        Assert.Equal(new object[] { false, true }, agent);

        vp_GlobalEvent<MessageType, object>.Send("GlobalMessageType", MessageType.MSG_MASKSHOWDONE, "SHOW MASK DONE");
        Assert.Contains(MessageType.MSG_HIDEMASK, said);
    }
}

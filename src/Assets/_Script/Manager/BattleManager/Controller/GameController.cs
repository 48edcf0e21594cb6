/*
 * Spawns the one player object at a numbered spawn marker, or moves it there, and hands this
 * controller back to anyone who asks through a global return event. Awake registers a global
 * message handler and that return event, and OnDestroy removes both. Start and each scene-change
 * message rescan the scene for objects whose names contain "player_obj" plus a number, then
 * rebuild the marker table. The first call instantiates the prefab at the chosen marker; later
 * calls teleport the existing player instead. A mask-shown message is answered with a hide-mask
 * message.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameController : MonoBehaviour
{
    public GameObject m_playerPrefab;

    private GameObject m_player;

    private int m_playertag = 0;
    /// <summary>
    /// Number of markers found by the most recent scan.
    /// </summary>
    private int m_playerObjNum = 0;

     /// <summary>
     /// Maps each marker's numeric name suffix to its GameObject. It is cleared and refilled on
     /// every InitPlayerObj call, so it reflects only the current scene.
     /// </summary>
     [HideInInspector] public Dictionary<int, GameObject> m_playerinfoDIC = new Dictionary<int, GameObject>();

    void Awake()
    {
        RegisterAllMessage();
    }

    void RegisterAllMessage()
    {
        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Register("GlobalMessageType", EventMessageHandle);
        vp_GlobalEventReturn<GameController>.Register(EventName.GET_GAME_CONTROLLER, ReturnObj);
    }

    void OnDestroy()
    {
        UnRegisterAllMessage();
    }

    void UnRegisterAllMessage()
    {
        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Unregister("GlobalMessageType", EventMessageHandle);
        vp_GlobalEventReturn<GameController>.Unregister(EventName.GET_GAME_CONTROLLER, ReturnObj);
    }

    void Start()
    {
        // Init returns true unconditionally, so this error branch is not reached as written.
        if (Init() == false)
        {
            LogSystem.Logger.LogError("Init failed !");
            return;
        }
    }

    bool Init()
    {
        InitPlayerObj();
        return true;
    }

    private void EventMessageHandle(GameDefine.MessageType _msgType, System.Object _arg)
    {
        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_SCENECHANGE:
                // The payload is unboxed as an int marker number, so a non-int argument throws
                // InvalidCastException.
                InitPlayerObj((int)_arg);
                break;
            case GameDefine.MessageType.MSG_MASKSHOWDONE:
                vp_GlobalEvent<GameDefine.MessageType, System.Object>.Send("GlobalMessageType",
                    GameDefine.MessageType.MSG_HIDEMASK, "HIDE MASK");
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Start uses the default marker 0. A scene change to marker 2, for example, places the player
    /// at the object named "player_obj2".
    /// </summary>
    void InitPlayerObj(int _tag = 0)
    {
        m_playerObjNum = GetObjectByContainStr("player_obj");

        if(m_playerinfoDIC.ContainsKey(_tag))
        {
            if (m_playerinfoDIC[_tag] != null)
            {
                if (m_player == null)
                {
                    if (m_playerPrefab == null)
                    {
                        LogSystem.Logger.LogError("m_playerPrefab is null !");
                    }

                    // First placement: the prefab is cloned at the marker's pose, and its
                    // transform is passed to EnemyBornManager.SetPolice.
                    m_player =
                        Instantiate(m_playerPrefab, m_playerinfoDIC[_tag].transform.position,
                                    m_playerinfoDIC[_tag].transform.rotation) as GameObject;
                    m_player.transform.name = "Player";
                    EnemyBornManager.Instance.SetPolice(m_player.transform);
                }
                else
                {
                    // The player is sent a disable message before its transform is overwritten and
                    // an enable message after. Whatever handles that message is therefore off
                    // while the position jumps. DontRequireReceiver lets the send pass if nothing
                    // listens.
                    vp_TargetEvent<GameDefine.MessageType, System.Object>.Send(m_player.gameObject, "TargetMessageType", GameDefine.MessageType.MSG_PLAYERAGENTENABLE,false, 
                        vp_TargetEventOptions.DontRequireReceiver);
                    m_player.transform.position = m_playerinfoDIC[_tag].transform.position;
                    m_player.transform.rotation = m_playerinfoDIC[_tag].transform.rotation;
                    vp_TargetEvent<GameDefine.MessageType, System.Object>.Send(m_player.gameObject, "TargetMessageType", GameDefine.MessageType.MSG_PLAYERAGENTENABLE,true,
                         vp_TargetEventOptions.DontRequireReceiver);
                    // In PVE, each move to a marker other than 0 counts as a new wave. It
                    // increments the wave index and sends each robot the player's new position and
                    // rotation.
                    if (GlobalLevelData.Instance.IsPve() && _tag != 0)
                    {

                        PveManager.PveWaveIndex++;
                        List<EnemyModel>  _models = EnemyBornManager.Instance.GetPveRobots();
                        for (int i = 0; i < _models.Count; i++)
                        {
                            vp_TargetEvent<Vector3,Quaternion>.Send(_models[i].transform, EventName.PVE_SCENE_RUN, m_player.transform.position,m_player.transform.rotation,
                                         vp_TargetEventOptions.DontRequireReceiver);
                        }
                    }
                }
            }
            else
            {
                LogSystem.Logger.LogError("m_playerinfolist[_tag] is null !");
            }
        }
        else
        {
            LogSystem.Logger.LogError("tag obj is not exist !");
        }
    }

    private int GetObjectByContainStr(string _str)
    {
        // Clearing first lets repeated scans Add the same keys again without a duplicate-key
        // exception. Two markers with the same suffix in one scan still make Add throw.
        m_playerinfoDIC.Clear();
        var _obj = FindObjectsOfType(typeof(GameObject));
        for (var i = 0; i < _obj.Length; i++)
        {
            if (_obj[i].name.Contains(_str.ToString()))
            {
                // The number is read starting at the search string's length, so this assumes the
                // name begins with it. For "player_obj3", Substring(10, 1) gives "3", which
                // becomes key 3. A suffix that is not an integer makes int.Parse throw
                // FormatException.
                int _tag = int.Parse(_obj[i].name.Substring(_str.Length, _obj[i].name.Length - _str.Length));
                m_playerinfoDIC.Add(_tag, (GameObject)_obj[i]);
            }
        }
        return m_playerinfoDIC.Count;
    }

    /// <summary>
    /// Handler for GET_GAME_CONTROLLER, so other components can fetch this instance through the
    /// event system.
    /// </summary>
    private GameController ReturnObj()
    {
        return this;
    }
}

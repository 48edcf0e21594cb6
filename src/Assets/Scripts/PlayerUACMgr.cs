/*
 * Spawns a player drone when the global message MSG_CREATE_PLAYERUAC arrives. The handler is
 * registered in Awake and removed in OnDestroy. It maps the message's integer id to a prefab name,
 * loads that prefab under actor/player, places the instance at the player's position and adds
 * UACController.
 */
using UnityEngine;

public class PlayerUACMgr : MonoBehaviour
{
    void Awake()
    {

        this.RegisterAllMessage();
    }

    #region "处理监听事件"
    private void RegisterAllMessage()
    {
		vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType", EventMessageHandle);
    }

    void OnDestroy()
    {
        this.UnRegisterAllMessage();
    }
    private void UnRegisterAllMessage()
    {
        // Unregistering with the same name and handler stops messages from reaching this object
        // after it is destroyed.
        vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", EventMessageHandle);
    }
    #endregion

    void Start()
    {
        if (!Init())
        {

            LogSystem.Logger.LogError("Init failed !");
        }
    }

    private bool Init()
    {
        return true;
    }

    #region"消息处理"
	void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_CREATE_PLAYERUAC:
                // The argument must be a boxed int, or this cast throws.
                int i = (int)_arg;
                var data = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
                var strName = uac.Instance().getById(i.ToString(), "uac_prefab");
                // A null name is only logged; the load below still runs with just the folder path.
                if (strName == null)
                {
                    UnityEngine.Debug.Log("name is null! name:" + strName);
                }
                var objRes = Resources.Load("actor/player/" + strName) as GameObject;
                if (objRes != null)
                {
                    var DroneObj = Instantiate(objRes) as GameObject;
                    DroneObj.AddComponent<global::UACController>();
                    DroneObj.transform.position = data.transform.position;
                    // This is announced only after the drone has been created and positioned.
                    vp_GlobalEvent.Send(EventName.CREATE_DRONE_SKILL);
                }
                else
                    UnityEngine.Debug.Log("DroneObj is null !");
                break;
        }
    }
    #endregion
    void Update()
    {

    }
}

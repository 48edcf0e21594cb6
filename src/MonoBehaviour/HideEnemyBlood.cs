/*
 * Listens on the shared GlobalMessageType channel and, on MSG_HIDEENEMYBLOOD, passes its own
 * transform to ResoucesLoading.Instance.Remove, but only while the object is active; every other
 * message type is ignored. The handler is registered in Awake and unregistered in OnDestroy, so
 * destroyed objects are no longer called.
 */
using UnityEngine;

public class HideEnemyBlood : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Register("GlobalMessageType", EventMessageHandle);
    }

    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Unregister("GlobalMessageType", EventMessageHandle);
    }

    void EventMessageHandle(GameDefine.MessageType _msgType, System.Object _arg)
    {
        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_HIDEENEMYBLOOD:
                {
                    if (transform.gameObject.activeSelf)
                    {
                        ResoucesLoading.Instance.Remove(transform);
                    }
                    break;
                }
        }

    }


}

//狙击准星
using UnityEngine;
using System.Collections.Generic;
using static GameDefine;
using UnityEngine.UI;

public class SnipeCrossHandle : MonoBehaviour   
{
    private Transform m_transform;
    //准星
    private Image m_snipeCrossHairImage;
    //敌人队列
    List<Transform> m_enemyList = new List<Transform>();

    Vector2 screencenter = new Vector2(Screen.width / 2, Screen.height / 2);

    void Awake() 
    {
        m_transform = transform;
        // Looks up a direct child named "snipeCrossHairImage" and caches its Image, because Update
        // reads its active state every frame.
        m_snipeCrossHairImage = m_transform.Find("snipeCrossHairImage").GetComponent<Image>();
        if (m_snipeCrossHairImage == null)
        {
            LogSystem.Logger.LogError("m_snipeCrossHairImage is null !");
            return;
        }
    }

    void RegisterAllMessage()
    {
        // Subscribes EventMessageHandle to the shared "GlobalMessageType" channel, so
        // UnRegisterAllMessage must remove the same handler.
        vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType", EventMessageHandle);
    }

    void OnDestroy()
    {
    }

    void UnRegisterAllMessage()
    {
        vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", EventMessageHandle);
    }

    void Start() 
    {
        if (!Init())
        {
            LogSystem.Logger.LogError("Init failed !");
        }
    }

    bool Init()
    {
        return true;
    }

    void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        // Every message type reaches the default branch, so received messages cause no action.
        switch (_msgType)
        {
            
            default:
                break;
        }
    }

    void Update()
    {
        // While the crosshair is shown and no enemy is near the screen centre, an idle player
        // triggers the no-enemy guide message, and it is sent again on every frame that these
        // conditions hold.
        if (m_snipeCrossHairImage.gameObject.activeSelf && !CheckEnemy())
        {
            PlayerData m_RoleController = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
            if (m_RoleController != null && m_RoleController.m_actionState == GameDefine.RoleActionType.E_Idle)
            {
                vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_CHECKBULLETNOENEMY, "Guide");
            }
        }
    }

    bool CheckEnemy()
    {
        // The radius scales with screen height, for example 1080 * 0.7 = 756 pixels.
        float distance =  Screen.height * 0.7f;

        m_enemyList.Clear();
        m_enemyList = EnemyBornManager.Instance.GetActiveEnemysBodyPoint();
        for (int i = 0; i < m_enemyList.Count; i++)
        {
            // Null entries are skipped, the first enemy inside the radius ends the search, and an
            // empty list gives false.
            if (m_enemyList[i] != null && Vector2.Distance(screencenter, EnemyPosToScreen(m_enemyList[i].transform.position)) < distance)
            {
                return true;
            }
        }
        return false;
    }

    Vector2 EnemyPosToScreen(Vector3 _pos)
    {
        Vector3 screenpos = Camera.main.WorldToScreenPoint(_pos);
        Vector3 position = BattleUIManager.Instance.GetJoystickCamera().ScreenToWorldPoint(screenpos);
        // Only the x and y pixel coordinates from the main camera are compared; depth is dropped.
        Vector2 vec = new Vector2(screenpos.x, screenpos.y);
        return vec;
    }

    void OnDrawGizmos()
    { 
    }
}

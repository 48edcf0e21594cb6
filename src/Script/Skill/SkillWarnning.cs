/*
 * Shows a skill warning marker that tracks the sight point for two seconds, then fires the skill's
 * hit effect at its last position and destroys itself. It subscribes only to target events on its
 * own object: MSG_DAWNLIGHTCREATE triggers the hit early with the given skill info, and
 * MSG_DAWNLIGHTDESTORY removes the marker without any hit.
 */
using UnityEngine;

public class SkillWarnning : MonoBehaviour
{
    //自身
    private Transform m_transform = null;

    private SkillInfo m_skillInfo;

    private float m_LifeTime =2.0f;

	// Use this for initialization
    private void Awake()
    {
        m_transform = transform;
        RegisterAllMessage();
    }

    private void RegisterAllMessage()
    {
        vp_TargetEvent<GameDefine.MessageType, System.Object>.Register(gameObject, "GlobalMessageType", EventMessageHandle);
    }

    // Deregister Message Subscription
    private void OnDestroy()
    {
        UnRegisterAllMessage();
    }

    // Deregister message
    private void UnRegisterAllMessage()
    {
        vp_TargetEvent<GameDefine.MessageType, System.Object>.Unregister(this.gameObject, "GlobalMessageType", EventMessageHandle);
    }

    private void Start()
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

    private void EventMessageHandle(GameDefine.MessageType _msgType, System.Object _arg)
    { 
        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_DAWNLIGHTCREATE:
                m_skillInfo = (SkillInfo)_arg;
                CreateDawnLight();
                break;
            case GameDefine.MessageType.MSG_DAWNLIGHTDESTORY :
                RemoveSelf();
                break;
            default:
                break;
        }
    }

    private void CreateDawnLight()
    {
        if (m_skillInfo == null)
        {
            // Falls back to the skill manager's current skill when the message carried no info or
            // the timer expired first.
            m_skillInfo = SkillManager.GetInstance().GetCurSkillInfo();
        }
        //避免任务导致m_skillInfo 突然为空
        SkillManager.GetInstance().ActHitEffect(m_skillInfo,this.transform.position );

        RemoveSelf();
    }

    private void Update()
    {
        if (m_LifeTime > 0.0f)
        {
            m_LifeTime -= Time.deltaTime;
            // Repositioned every frame while alive, so the hit lands where the sight point was on
            // the last counted frame.
            m_transform.position = vp_GlobalEventReturn<Vector3>.Send(EventName.GETSIGHTPOINT);
            if (m_LifeTime <= 0.0f)
            {
                CreateDawnLight();
            }
        }
    }


    private void RemoveSelf()
    {
        Destroy(gameObject);
    }
}

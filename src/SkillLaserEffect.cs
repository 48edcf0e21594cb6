/*
 * Beam skill that attaches itself to the player's gun fire point when MSG_CREAFESKILLEFFECT
 * arrives. While time remains, Update aims the object at the current sight point each frame,
 * stretches every child LineRenderer to that distance and calls DoDamage every m_damage_space
 * seconds. The object destroys itself when the duration runs out or when MSG_BREAKSKILL arrives on
 * the target or global channel.
 */
using UnityEngine;


public class SkillLaserEffect : MonoBehaviour
{
    Transform m_transform;
    SkillInfo m_skillInfo;
    float m_timeCount;
    float m_CheckTime;
    LineRenderer[] lineArr;
    PlayerData m_playerdata;
    // Use this for initialization
    void Awake()
    {
        m_transform = transform;
        RegisterAllMessage();
    }

    void RegisterAllMessage()
    {
        vp_TargetEvent<GameDefine.MessageType, object>.Register(gameObject, "TargetMessageType", EventMessageHandle);
    }

    void OnDestroy()
    {
        UnRegisterAllMessage();
    }

    void UnRegisterAllMessage()
    {
        // Removes both the global handler added in Start and the target handler added in Awake.
        vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", new vp_GlobalCallback<GameDefine.MessageType, object>(EventMessageHandle));
        vp_TargetEvent<GameDefine.MessageType, object>.Unregister(gameObject, "TargetMessageType", EventMessageHandle);
    }
    void Start()
    {
        // The global handler is registered in Start rather than Awake, so global messages sent
        // before this object's first frame are not received.
        vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType", new vp_GlobalCallback<GameDefine.MessageType, object>(EventMessageHandle));
        if (!Init())
        {
            LogSystem.Logger.LogError("Init failed !");
        }
    }

    bool Init()
    {
        // Collects the LineRenderers on this object and its children; Update later moves each
        // one's point at index 1.
        lineArr = transform.GetComponentsInChildren<LineRenderer>();
        return true;
    }
    ////////////////////////////////////////////////
    //Handle Game Event
    ///////////////////////////////////////////////
    private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        switch(_msgType)
        {
            case GameDefine.MessageType.MSG_CREAFESKILLEFFECT:
                m_playerdata = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
                m_skillInfo = (SkillInfo)_arg;
                if (m_skillInfo == null)
                {
                    Debug.Log("m_skillInfo is null");
                }
                // Parenting to the fire point with a zero local position keeps the beam origin on
                // the gun as the player moves.
                m_transform.SetParent(m_playerdata.m_GunFirePoint.transform);
                m_transform.localPosition = Vector3.zero;
                m_CheckTime = m_skillInfo.m_damage_space;
                m_timeCount = m_skillInfo.m_skill_duration;
                // A configured duration of zero or less falls back to five seconds.
                if (m_timeCount <= 0)
                {
                    m_timeCount = 5.0f;
                }
                break;
            case GameDefine.MessageType.MSG_BREAKSKILL:
                ActionComplete();
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (m_timeCount > 0)
        {
            m_timeCount -= Time.deltaTime;
            Vector3 _tarsightpt = vp_GlobalEventReturn<Vector3>.Send(EventName.GETSIGHTPOINT);
            m_transform.forward = (_tarsightpt - m_transform.position).normalized;
            float _distance = Vector3.Distance(m_transform.position, _tarsightpt);
            for (int i = 0; i < lineArr.Length; i++ )
            {
                // Only the end point moves, along local Y. A sight point 12 units away sets each
                // line's second point to (0, 12, 0).
                lineArr[i].SetPosition(1, new Vector3(0.0f, _distance,0.0f) );
            }
            m_CheckTime -= Time.deltaTime;
            
            // With damage_space 0.25 over a 5-second beam, this fires about 20 times. The counter
            // resets to the full interval, so overshoot is not carried over.
            if (m_CheckTime <= 0)
            {
                DoDamage(_tarsightpt);
                m_CheckTime = m_skillInfo.m_damage_space;
            }
            if (m_timeCount <= 0)
            {
                // Clamped to zero so this branch stops running before Destroy takes effect.
                m_timeCount = 0.0f;
                ActionComplete();
            }
        }
    }

    void DoDamage( Vector3 _pos)
    {
        if (m_skillInfo == null)
        {
            Debug.Log("DoDamage m_skillInfo is null !");
            return;
        }
        int _enemyLayerMask = 1 << Layers.Enemy;
        DamageInfo.DamageType _type = DamageInfo.DamageType.PlayerExplosion;
        DamageInfo _downDamageInfo = new DamageInfo(transform, _type, transform, m_skillInfo.m_skill_damage);
        // AttackOnePoint receives the damage scale multiplied by 100, so 0.3 becomes 30.
        BattleUtil.AttackOnePoint(_downDamageInfo, m_skillInfo.m_damage_scale * 100.0f, _enemyLayerMask);

        AudioMusicManager.PlayEffectByID(m_skillInfo.mres_Hit_body_sound);
    }

    void ActionComplete()
    {
        Destroy(gameObject);
    }
}

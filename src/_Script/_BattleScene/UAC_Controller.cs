/*
 * Makes the drone trail the player and switch between idle and attack poses on random timers. Init
 * reads the player transform from the GETPLAYERDATA global query. Update eases the drone toward a
 * point beside and above the player, turns it to the player's facing, and counts down the idle or
 * attack timer. At each switch it calls ChangeState, which sets the animator flag and the fire
 * effect. The drone also answers the GET_DRONE global query with its own transform.
 */
using UnityEngine;

public class UACController : MonoBehaviour {
    private Transform m_playerTransform;
    private Transform m_transform;

    private Animator m_animator;
    GameObject m_ef;

    bool m_attack;
    float m_attackTime;
    private string str_UIDroneAttack = "Attack";

    /// <summary>
    /// Seconds until the next attack. The first wait is 5 s; later waits are drawn from 5 to 10 s.
    /// </summary>
    private float m_idleTime = 5.0f;
    void Awake()
    {
        m_transform = transform;
        m_animator = transform.GetComponent<Animator>();

        // The fire effect child must exist at this path; otherwise Find returns null and reading
        // gameObject throws.
        m_ef = transform.Find("zhongxin/Bone001/ef_m009_uav_fire").gameObject;
        RegisterAllMessage();
    }

    void RegisterAllMessage()
    {
        vp_TargetEvent<GameDefine.MessageType, object>.Register(gameObject, "TargetMessageType", EventMessageHandle);
        vp_GlobalEventReturn<Transform>.Register(EventName.GET_DRONE,GetObj);
    }

    void OnDestroy()
    {
        UnRegisterAllMessage();
    }

    void UnRegisterAllMessage()
    {
        vp_TargetEvent<GameDefine.MessageType, object>.Unregister(gameObject, "TargetMessageType", EventMessageHandle);
        vp_GlobalEventReturn<Transform>.Unregister(EventName.GET_DRONE, GetObj);
    }

    public Transform GetObj()
    {
        return transform;
    }

    // Use this for initialization
    void Start()
    {
        if (!Init())
        {
            LogSystem.Logger.LogError("Init failed !");
        }
    }

    bool Init()
    {
        m_playerTransform = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA).transform;
        m_ef.SetActive(false);
        return true;
    }

    void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        GameDefine.MessageType curMsgType = _msgType;
        switch (curMsgType)
        {
            default:
                break;
        }
    }

    void Update()
    {
        if (m_playerTransform != null && m_transform != null)
        {
            // The goal is one unit to the player's left and 2.5 units up. Moving 2*deltaTime of
            // the remaining gap each frame closes about 3% of it per frame at 60 fps, so the drone
            // trails smoothly behind.
            m_transform.position = Vector3.Lerp(m_transform.position, m_playerTransform.position - m_playerTransform.right + m_playerTransform.up * 2.5f, 2.0f * Time.deltaTime);
            m_transform.rotation = Quaternion.Lerp(m_transform.rotation, Quaternion.LookRotation(m_playerTransform.forward), 2.0f * Time.deltaTime);
            if (m_attack == false)
            {
                m_idleTime -= Time.deltaTime;
                if (m_idleTime <= 0.0f)
                {
                    m_idleTime = Random.Range(5.0f, 10.0f);
                    m_attack = true;
                    ChangeState();
                }
            }
            else
            {
                // The attack timer set in ChangeState runs out after 3 to 5 s and returns the
                // drone to idle.
                if (m_attackTime > 0)
                {
                    m_attackTime -= Time.deltaTime;
                    if (m_attackTime <= 0)
                    {
                        m_attack = false;
                        ChangeState();
                    }
                }
            }
        }
    }

    void ChangeState()
    {
        if (m_animator == null)
            return;
        if (m_attack == true)
        {
            m_animator.SetBool(str_UIDroneAttack, true);
            m_ef.SetActive(true);
            m_attackTime = Random.Range(3.0f, 5.0f);
        }
        else {
            m_animator.SetBool(str_UIDroneAttack, false);
            m_ef.SetActive(false);
        }
    }
}

/*
 * Drives a phoenix hit effect that sweeps a child visual back and forth through an enemy. On
 * MSG_INITDATA it stores the SkillInfo, forwards it to the child ef_effect_pnx as damage data, and
 * starts a sweep. Update moves the child each frame and keeps the root on the current target. Each
 * finished sweep starts another until the sweep count runs out, and then the object is destroyed.
 * A dead target is replaced with the next one from the SkillInfo's target list.
 */
using UnityEngine;

public class SkillPhoenixHit : MonoBehaviour {

    Transform m_effect;
    bool m_IsFlying = false;
    SkillInfo m_skillInfo;
    /// <summary>
    /// Number of sweeps; replaced by m_damage_times when that value is positive.
    /// </summary>
    int m_flyTimes = 5;

    Vector3 m_Target = Vector3.zero;
    Vector3 m_Orgposition = Vector3.zero;
    /// <summary>
    /// Half the length of a sweep in local units: each sweep starts 20 behind the root and aims 20
    /// ahead.
    /// </summary>
    float m_FlyDis = 20;
    /// <summary>
    /// Units moved per frame, scaled by Time.timeScale but not by frame time.
    /// </summary>
    float m_FlySpeed = 1; 

    void Awake()
    {
        m_effect = transform.Find("ef_effect_pnx");
        RegisterAllMessage();
    }

    void RegisterAllMessage()
    {
        vp_TargetEvent<GameDefine.MessageType, System.Object>.Register(this.gameObject, "TargetMessageType", EventMessageHandle);
    }

    void OnDestroy()
    {
        UnRegisterAllMessage();
    }

    void UnRegisterAllMessage()
    {
        vp_TargetEvent<GameDefine.MessageType, System.Object>.Unregister(this.gameObject, "TargetMessageType", EventMessageHandle);
    }

    //初始化数据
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

    private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_INITDATA:           //初始化
                m_skillInfo = (SkillInfo)_arg;
                if (m_skillInfo.m_damage_times > 0)
                {
                    m_flyTimes = (int)m_skillInfo.m_damage_times;
                }
                if (m_skillInfo == null)
                {
                    Debug.Log("m_skillInfo is null");
                }
                // The child gets the damage data before the first sweep begins.
                vp_TargetEvent<GameDefine.MessageType, System.Object>.Send(m_effect.gameObject, "TargetMessageType", GameDefine.MessageType.MSG_INITDAMAGEDATA, m_skillInfo, vp_TargetEventOptions.DontRequireReceiver);
                if (m_skillInfo.m_tarTransform)
                    transform.position = m_skillInfo.m_tarTransform.position;
                PlayEffect();
                break;
        }
    }

    void PlayEffect()
    {
        // With no target yet, takes the next one from the list stored by SkillManager.PlaySkill. A
        // null result leaves the root where it is.
        if (!m_skillInfo.m_tarTransform)
        {
            m_skillInfo.m_tarTransform = m_skillInfo.GetNextTarget();

            if (m_skillInfo.m_tarTransform != null)
            {
                transform.position = m_skillInfo.m_tarTransform.position;
            }
        }

        if (m_skillInfo.m_tarTransform != null)
        {
            // Finds the root object of the hit collider through ColliderCache. An enemy at zero HP
            // or below is skipped in favour of the next target.
            GameObject target = ColliderCache.Instance.GetRootDamages(m_skillInfo.m_tarTransform.gameObject);

            if (target != null)
            {
                EnemyModel _emodel = target.GetComponent<EnemyModel>();
                if (_emodel != null && _emodel.Enemy_CurrentHp <= 0)
                {
                    m_skillInfo.m_tarTransform = m_skillInfo.GetNextTarget();

                    if (m_skillInfo.m_tarTransform != null)
                    {
                        transform.position = m_skillInfo.m_tarTransform.position;
                    }
                }
            }
        }

        m_effect.localPosition = Vector3.zero;
        m_IsFlying = true;
        // Random pitch from -60 to 59 and yaw from 0 to 359 in whole degrees, because the int
        // overload of Random.Range excludes the maximum. For example, a forward of (0,0,1) gives a
        // start of (0,0,-20) and an end of (0,0,20), so the child crosses the root's centre.
        Vector3 flyv3 = new Vector3(Random.Range(-60, 60), Random.Range(0, 360), 0);
        m_effect.localEulerAngles = flyv3;
        Vector3 oristorage = m_effect.forward;
        m_Target = oristorage.normalized * m_FlyDis + m_effect.localPosition;
        m_Orgposition = (-oristorage.normalized) * m_FlyDis + m_effect.localPosition;
        m_effect.localPosition = m_Orgposition;
    }

    void FlyEnd()
    {
        // The default of 5 gives five sweeps before the object is destroyed.
        m_flyTimes--; 
        if (m_flyTimes <= 0)
        {
            ActionComplete();
        }
        else
        {
            PlayEffect();
        }
    }

    private void ActionComplete()
    {
        m_IsFlying = false;
        Destroy(this.gameObject);
    }

    void Update()
    {
        if (m_IsFlying)
        {
            // Adds the child's world forward to its local position, so the path matches the
            // computed start and end when the root is neither rotated nor scaled.
            m_effect.localPosition += m_effect.forward * m_FlySpeed * Time.timeScale;
            if (m_skillInfo.m_tarTransform)
                transform.position = m_skillInfo.m_tarTransform.position;

            // A sweep ends when the child is within 0.5 of its end point, or when it is more than
            // 20 from the root's centre.
            if (Vector3.Distance(m_Target, m_effect.localPosition) < 0.5f || Vector3.Distance(Vector3.zero, m_effect.localPosition) > m_FlyDis)
            {
                FlyEnd();
            }
        }
    }
}

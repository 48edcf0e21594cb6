/*
 * Skill effect driven by an MSG_CREAFESKILLEFFECT message that carries a SkillInfo. ActEffect
 * plays a cast sound and resolves a target point through TargetHandle. E_SkillGoldStorm then
 * spawns the configured VFX in place; every other type starts moving toward the point. FixedUpdate
 * moves the object along its forward vector by m_speed each physics step until it is within 0.5
 * units of the point or more than 100 units from its start. ActionComplete then asks SkillManager
 * for the hit effect and destroys the object. The in-place path instead runs ActEffectByConfig,
 * which re-triggers particles and collision damage at a fixed interval for the skill's duration.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class SkillEffect : MonoBehaviour
{
    /// <summary>
    /// TargetHandle casts SkillInfo's integer target type straight to this enum, so the numeric
    /// values must match the config.
    /// </summary>
    enum TargetType
    {
        E_None = 0,
        E_TransTarget = 1,
        E_PosTarget = 2,
        E_ForwardTarget = 3,
        E_AimTarget = 4,
    }
    SkillInfo m_skillInfo;
    ParticleSystem m_ParticleSystem;
    bool m_IsMove;
    Transform m_transform;
    /// <summary>
    /// This is a distance per FixedUpdate, not per second, and it is replaced by SkillInfo.m_parm1
    /// when the create message arrives.
    /// </summary>
    float m_speed = 0.5f;
        
    /// <summary>
    /// Start point, captured in TargetHandle and used for the 100-unit range cap in FixedUpdate.
    /// </summary>
    Vector3 m_OrgPts = Vector3.zero;
    Vector3 m_targetPt = Vector3.zero;
    Transform m_targetTansform;
    TargetType m_TargetType;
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
        vp_TargetEvent<GameDefine.MessageType, object>.Unregister(gameObject, "TargetMessageType",  EventMessageHandle);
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
    ////////////////////////////////////////////////
    //Handle Game Event
    ///////////////////////////////////////////////
    private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        switch(_msgType)
        {
            case GameDefine.MessageType.MSG_CREAFESKILLEFFECT:
                
                m_skillInfo = (SkillInfo)_arg;
                if (m_skillInfo == null)
                {
                    Debug.Log("m_skillInfo is null");
                }
                // m_parm1 acts as the per-step travel distance, so a value of 0.5 moves the object
                // 0.5 units each fixed step.
                m_speed = m_skillInfo.m_parm1;
                m_targetTansform = m_skillInfo.m_tarTransform;
                ActEffect();
                break;
            default:
                // Any other message type still replaces the stored SkillInfo but does not start
                // the effect.
                m_skillInfo = (SkillInfo)_arg;
                if (m_skillInfo == null)
                {
                    Debug.Log("m_skillInfo is null");
                }
                break;
        }
    }

    void ActEffect()
    {
        GameDefine.SkillType _type = m_skillInfo.m_skill_type;
        AudioMusicManager.PlayEffectByID(m_skillInfo.GetRandomskillSound());
        TargetHandle();
        switch (_type)
        {
            case GameDefine.SkillType.E_SkillGoldStorm:
                ActHitEffect(transform.position);
                break;
            default:
                MoveToTarget();
                break;
        }
    }

    void TargetHandle()
    {
        m_OrgPts = transform.position;
        // The ObscuredInt is converted to int first and then to the local enum. A value with no
        // case here, such as E_None, leaves m_targetPt at its previous value, which starts at
        // zero.
        m_TargetType = (TargetType)(int)m_skillInfo.m_TargetType;
        switch(m_TargetType)
        {
            case TargetType.E_ForwardTarget:
                // Forward and aim both use the global sight point. They differ only in
                // FixedUpdate, where forward movement ignores the distance to the target.
                m_targetPt = vp_GlobalEventReturn<Vector3>.Send(EventName.GETSIGHTPOINT);
                break;

            case TargetType.E_AimTarget:
                m_targetPt = vp_GlobalEventReturn<Vector3>.Send(EventName.GETSIGHTPOINT);
                break;
            case TargetType.E_TransTarget:
                m_targetPt = m_targetTansform.position;
                m_targetTansform = m_skillInfo.m_tarTransform;
                break;
            case TargetType.E_PosTarget:
                m_targetPt = m_skillInfo.m_tarPosition;
                break;
        }
    }

    bool MoveToTarget()
    {
        // When the object is already within 0.5 units, it completes at once instead of moving.
        if (Vector3.Distance(m_transform.position,m_targetPt) < 0.5)
        {
            MoveActionComplete();
            return true;
        }
        m_IsMove = true;
        // The direction is set only once, here. FixedUpdate keeps moving along this forward vector
        // even if the target transform moves.
        m_transform.forward = (m_targetPt - m_transform.position).normalized;
        return true;
    }

    void MoveActionComplete()
    {
        ActionComplete();
    }
    void ActHitEffect(Vector3 _position)
    {
        GameObject _hitEfRes = Resources.Load("effect/" + m_skillInfo.mres_skill_VFX) as GameObject;
        if (_hitEfRes == null)
        {
            Debug.Log("_hitEfRes is null");
            return;
        }
        GameObject _hitEfObj = Instantiate(_hitEfRes) as GameObject;
        if (_hitEfObj == null)
        {
            Debug.Log("_hitEfObj is null");
            return;
        }
        // DontRequireReceiver lets the send go through even when the spawned prefab has no
        // handler. The hit object receives the same SkillInfo.
        vp_TargetEvent<GameDefine.MessageType, object>.Send(_hitEfObj.gameObject, "TargetMessageType", GameDefine.MessageType.MSG_INITDAMAGEDATA, m_skillInfo, vp_TargetEventOptions.DontRequireReceiver);
        _hitEfObj.transform.position = _position;
        // With a duration of 3 and damage_space of 0.5, a tick fires about every half second,
        // roughly six in all. ActionComplete then destroys both the VFX and this object.
        StartCoroutine(ActEffectByConfig(m_skillInfo.m_skill_duration,m_skillInfo.m_damage_space,_hitEfObj.transform, _position));
    }
    void ActionComplete(Transform _root = null)
    {
        // The manager spawns the hit effect at the current position. m_IsMove is cleared so
        // FixedUpdate stops moving the object before Destroy takes effect.
        SkillManager.GetInstance().ActHitEffect(m_skillInfo, m_transform.position);
        m_IsMove = false;
        if (_root != null)
        {
            Destroy(_root.gameObject);
        }
        Destroy(gameObject);
    }

    IEnumerator ActEffectByConfig(float _totaltime, float _tickTime, Transform _eftran, Vector3 _orgpos)
    {
        float _tim = _totaltime;
        float _tctim = _tickTime;
        float _deltTime = 0.0f;

        while (_tim > 0)
        {
            _deltTime = Time.deltaTime;
            _tim -= _deltTime;
            _tctim -= _deltTime;
            // A tick time of zero or less turns ticking off, leaving only the final completion.
            // The counter resets to the full interval, so any overshoot below zero is dropped.
            if (_tctim <= 0 && _tickTime > 0)
            {
                _tctim = _tickTime;
                ActSingleEffect(_eftran, _orgpos);
            }
            yield return null;
        }
        ActionComplete(_eftran);
    }

    void ActSingleEffect(Transform _root,Vector3 _orgpos)
    {
        // The particle child must be named ef_effect. Calling Stop and then Play restarts it from
        // the beginning on each tick.
        Transform _particleSystemEf = _root.Find("ef_effect");
        AudioMusicManager.PlayEffectByID(m_skillInfo.mres_Hit_body_sound);
        ParticleSystem _parSys = null;
        if (_particleSystemEf != null)
        {
            _parSys = _particleSystemEf.GetComponent<ParticleSystem>();
        }
        if (_parSys != null)
        {
            _parSys.Stop(true);
            _parSys.Play(true);
        }
        else
        {
            Debug.Log("m_ParticleSystem is null !");
        }

        DoDamage(_root);
    }
    void DoDamage(Transform _root)
    {
        CollisionDamage _comp;
        GameDefine.SkillType _type = m_skillInfo.m_skill_type;
        // Only E_SkillGoldStorm deals collision damage here; other skill types pass through
        // without dealing damage.
        switch (_type)
        {
            case GameDefine.SkillType.E_SkillGoldStorm:
                if (_root != null)
                {
                    _comp = _root.GetComponent<CollisionDamage>();
                    _comp.DoDamage(_root);
                }
                break;
        }
    }

    void FixedUpdate()
    {
        if (m_IsMove)
        {
            m_transform.position += m_transform.forward * (m_speed);

            // Forward-target shots ignore the target point and end only after travelling more than
            // 100 units from the start.
            if (m_TargetType == TargetType.E_ForwardTarget)
            {
                if (Vector3.Distance(m_OrgPts, m_transform.position) > 100)
                {
                    MoveActionComplete();
                }
            }
            else if (Vector3.Distance(m_transform.position, m_targetPt) < 0.5 ||
                Vector3.Distance(m_OrgPts, m_transform.position) > 100)
            {
                MoveActionComplete();
            }
        }
    }
}

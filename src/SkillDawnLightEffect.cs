/*
 * Timed area-damage effect. An MSG_INITDATA message delivers its SkillInfo and arms a two-second
 * countdown that runs in Update. When the countdown expires, the object calls
 * BattleUtil.AttackMulti against the enemy layer from its own transform, plays the hit sound and
 * schedules its own destruction.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SkillDawnLightEffect : MonoBehaviour
{
    public float m_DelayBomb;
    SkillInfo m_skillInfo;
    // Use this for initialization
    void Awake()
    {
        RegisterAllMessage();
    }

    void RegisterAllMessage()
    {
        // The same event name and handler must be passed to Unregister in OnDestroy for the
        // binding to be removed.
        vp_TargetEvent<GameDefine.MessageType, object>.Register(gameObject, "TargetMessageType", EventMessageHandle);
    }

    void OnDestroy()
    {
        UnRegisterAllMessage();
    }

    void UnRegisterAllMessage()
    {
        vp_TargetEvent<GameDefine.MessageType, object>.Unregister(gameObject, "TargetMessageType", EventMessageHandle);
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
        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_INITDATA:
                m_skillInfo = (SkillInfo)_arg;
                // The countdown is armed only here, so an effect that never gets this message
                // never explodes; Update counts only while m_DelayBomb is above zero.
                m_DelayBomb = 2;
                break;
            default:
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (m_DelayBomb > 0)
        {
            m_DelayBomb -= Time.deltaTime;
            // This check sits inside the positive branch, so DoDamage fires only on the frame the
            // value crosses zero. After that the value stays at or below zero and the whole block
            // is skipped.
            if (m_DelayBomb <= 0)
            {
                DoDamage();
            }
        }
    }

    void DoDamage()
    {
        if (m_skillInfo == null)
        {
            Debug.Log("DoDamage m_skillInfo is null !");
            return;
        }
        // Shifting turns the layer index into a one-bit mask, for example index 9 becomes 512.
        int _enemyLayerMask = 1 << Layers.Enemy;
        DamageInfo.DamageType _type = DamageInfo.DamageType.PlayerExplosion;
        DamageInfo _downDamageInfo = new DamageInfo(transform,_type,transform, m_skillInfo.m_skill_damage);
        BattleUtil.AttackMulti(_downDamageInfo,m_skillInfo.m_damage_scale, _enemyLayerMask);
        AudioMusicManager.PlayEffectByID(m_skillInfo.mres_Hit_body_sound);
        RemoveSelf();
    }

    void RemoveSelf()
    {
        // Destruction is deferred by 0.5 seconds rather than happening this frame.
        Destroy(gameObject,0.5f);
    }
}

/*
 * Moves a split bullet straight ahead once it receives skill data and damages the first enemy it
 * touches. Awake hides the trail effect and subscribes the handler to global and per-object
 * messages, OnDestroy unsubscribes, and Start records the launch point. MSG_INITDAMAGEDATA stores
 * the skill info, starts movement and shows the trail; MSG_SPLITDESTORY destroys the bullet. It
 * also destroys itself after an enemy hit or once more than 100 units from the launch point.
 */
using UnityEngine;

public class SkillSplitBullet : MonoBehaviour
{
    private bool m_IsFire = false;
    //自身
    private Transform m_transform = null;

    private float m_Speed = (float)0.75;

    private Vector3 m_Orgpos;
    private SkillInfo m_skillInfo;

    private GameObject m_effect;
    private void Awake()
    {
        m_transform = transform;
        Transform effectTrans = this.transform.Find("ef_fenliedan_tuowei");
        m_effect = effectTrans != null ? effectTrans.gameObject : null;
        if (m_effect != null)
        {
            m_effect.SetActive(false);
        }
        // The global subscription means a global MSG_SPLITDESTORY or MSG_INITDAMAGEDATA reaches
        // every live split bullet at once.
        RegisterAllMessage();
    }

    private void RegisterAllMessage()
    {
        //Export Global Messages
        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Register("GlobalMessageType", EventMessageHandle);
        //There is same message not exported as GlobalMessage
        vp_TargetEvent<GameDefine.MessageType, System.Object>.Register(gameObject, "TargetMessageType", EventMessageHandle);
    }

    private void OnDestroy()
    {
        // Unsubscribing here stops later messages from reaching the handler of a destroyed bullet.
        UnRegisterAllMessage();
    }

    private void UnRegisterAllMessage()
    {
        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Unregister("GlobalMessageType", EventMessageHandle);
        vp_TargetEvent<GameDefine.MessageType, System.Object>.Unregister(this.gameObject, "TargetMessageType", EventMessageHandle);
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
        //记录初始点位置
        m_Orgpos = m_transform.position;
        return true;
    }

    private void EventMessageHandle(GameDefine.MessageType _msgType, System.Object _arg)
    {
        GameDefine.MessageType messageType = _msgType;
        switch (messageType)
        {
            case GameDefine.MessageType.MSG_INITDAMAGEDATA:
                // A null argument is only logged; the bullet still fires, and DoDamage later skips
                // the damage.
                m_skillInfo = (SkillInfo)_arg;
                if (m_skillInfo == null)
                {
                    Debug.Log("MSG_INITDAMAGEDATA m_skillInfo is null");
                }
                m_IsFire = true;
                if (m_effect != null)
                {
                    m_effect.SetActive(true);
                }
                break;
            case GameDefine.MessageType.MSG_SPLITDESTORY:
                RemoveSelf();
                break;
            default:
                break;
        }
    }


    private void Update()
    {
        if (m_IsFire)
        {
            // Speed is per frame, not scaled by deltaTime: at 0.75 a frame the bullet passes 100
            // units on frame 134 (100.5), so its range in seconds depends on frame rate.
            m_transform.position += m_transform.forward * m_Speed;

            if (Vector3.Distance(m_Orgpos, m_transform.position) > 100.0f)
            {
                RemoveSelf();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Collisions count even before the fire message arrives; only roots carrying EnemyModel
        // cause damage and removal, other hits are ignored.
        GameObject rootObj = ColliderCache.Instance.GetRootDamages(other.gameObject);//树形结构里碰撞的父空间再往上找
        if (rootObj != null)
        {
            EnemyModel model = rootObj.GetComponent<EnemyModel>();
            if (model != null)
            {
                DoDamage(rootObj.transform);
                RemoveSelf();
            }
        }
    }

    // Do Damage to Enemy
    public void DoDamage(Transform _target)
    {
        if (m_skillInfo == null)
        {
            Debug.Log("DoDamage m_skillInfo is null !");
            return;
        }
        // Limits the area attack to the enemy layer.
        LayerMask mask = 1 << Layers.Enemy;
        DamageInfo.DamageType damageType = DamageInfo.DamageType.PlayerExplosion;

        //Send Self Data To Attacker
        DamageInfo di = new DamageInfo(transform, damageType, transform, (int)m_skillInfo.m_skill_damage);

        // The damage was truncated to an int when the DamageInfo was built; the bullet's own
        // transform is its source.
        BattleUtil.AttackOneScope(di, (float)(m_skillInfo.m_damage_scale), mask, 0.01f);
        //技能命中音效
        AudioMusicManager.PlayEffectByID(m_skillInfo.mres_Hit_body_sound);
    }

    private void RemoveSelf()
    {
        Destroy(gameObject);
    }

}

/*
 * A visible bullet that flies straight, disappears beyond its range and, on a hit, spawns an
 * impact object and may apply the weapon's buff. A CREATE_REALBULLET event (SetDmp) sets it up. It
 * fetches the player data through GETPLAYERDATA, reads the speed from the ballistic table entry
 * "B_V0" and attaches the weapon's trail effect. Update moves it along its forward axis. The
 * collision and trigger handlers spawn a PLAYER_BULLET with the player data and return this bullet
 * to ResoucesLoading. Only the trigger path applies buffs.
 */
using UnityEngine;
using LogSystem;
using DG.Tweening;

public class RealBullet : MonoBehaviour
{

    protected bool m_Initialized;
    Vector3 m_OrgPos;
    Vector3 m_Tarpos;
    Transform m_transform;
    private GameObject m_BulletEffect;
    object m_attackSource;
    PlayerData m_PlayerData;
    bool m_IsHit;
    /// <summary>
    /// Default speed; SetDmp replaces it with the integer "B_V0" value for the weapon's ballistic
    /// ID.
    /// </summary>
    float m_speed = 50f;
    /// <summary>
    /// Distance from m_OrgPos beyond which Update hands the bullet back to ResoucesLoading.
    /// </summary>
    public float m_range = 100f;

    int m_attackCount = -1;

    void Awake()
    {
        m_transform = gameObject.transform;
        RegisterAllMessage();
    }

    void RegisterAllMessage()
    {
        vp_TargetEvent<object, int, Vector3>.Register(this.gameObject, EventName.CREATE_REALBULLET, SetDmp);
        vp_TargetEvent<GameDefine.MessageType, object>.Register(this.gameObject, "GlobalMessageType", EventMessageHandle);
    }

    void SetDmp(object attackSource, int attackCount, Vector3 target)
    {

        // Destroys the trail from any earlier setup before a new one may be attached.
        Destroy(m_BulletEffect);
        // The impact object is later spawned at this setup position, not at the contact point.
        m_Tarpos = m_transform.position;

        m_IsHit = false;
        m_attackSource = attackSource;
        m_attackCount = attackCount;

        m_PlayerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        string id = m_PlayerData.WeaponData.m_Ballistic_ID.ToString();
        m_speed = wpnBallistic.Instance().getIntById(id, "B_V0");
        m_OrgPos = m_transform.position;
        // A trajectory effect of "-1" means the weapon has no trail.
        if (!m_PlayerData.WeaponData.wpn_trajectoryeffect.Equals("-1"))
        {
            m_BulletEffect = GameObject.Instantiate(Resources.Load("effect/" + m_PlayerData.WeaponData.wpn_trajectoryeffect), Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
            m_BulletEffect.transform.SetParent(m_transform);
            m_BulletEffect.transform.localPosition = Vector3.zero;
            m_BulletEffect.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
    }

    void OnDestroy()
    {
        UnRegisterAllMessage();
    }

    void UnRegisterAllMessage()
    {
        vp_TargetEvent<object, int, Vector3>.Unregister(this.gameObject, EventName.CREATE_REALBULLET, SetDmp);
        vp_TargetEvent<GameDefine.MessageType, object>.Unregister(this.gameObject, "GlobalMessageType", EventMessageHandle);
    }

    // Use this for initialization
    void Start()
    {
        if (!Init())
        {
            Logger.LogError("Init failed !");
        }
    }
    bool Init()
    {
        m_Tarpos = m_transform.position;
        return true;
    }
    void OnEnable()
    {

    }

    void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        switch (_msgType)
        {
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_IsHit)
        {
            m_transform.position += m_transform.forward * m_speed * Time.deltaTime;
            if (Vector3.Distance(m_OrgPos, m_transform.position) > m_range)
            {
                ResoucesLoading.Instance.Remove(m_transform);
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        m_IsHit = true;

        // The impact keeps the bullet's pitch, zeroes its yaw and gets a random integer roll from
        // 0 to 359.
        Vector3 dirInfo = new Vector3(m_transform.eulerAngles.x, 0f, Random.Range(0, 360));
        GameObject go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.PLAYER_BULLET, m_Tarpos, Quaternion.Euler(dirInfo));
        vp_TargetEvent<object, int>.Send(go, EventName.CREATE_BULLET, m_PlayerData, 0);

        ResoucesLoading.Instance.Remove(m_transform);
    }

    void OnTriggerEnter(Collider other)
    {
        m_IsHit = true;

        // Unlike the collision path, the trigger path also keeps the bullet's yaw.
        Vector3 dirInfo = new Vector3(m_transform.eulerAngles.x, m_transform.eulerAngles.y, Random.Range(0, 360));
        GameObject go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.PLAYER_BULLET, m_Tarpos, Quaternion.Euler(dirInfo));
        vp_TargetEvent<object, int>.Send(go, EventName.CREATE_BULLET, m_PlayerData, 0);

        // Buff 11003 always deals area damage instead of rolling for a debuff.
        if(m_PlayerData.WeaponData.m_Buff_ID==11003)
        {
            DoDamage();
        }
        else
        {
            float v = BuffConfig.Instance().getFloatById(m_PlayerData.WeaponData.m_Buff_ID.ToString(), "probability");
            // The integer range returns 0 to 99. With a probability of 0.3, the test r <= 30
            // passes for 31 of the 100 values.
            float r = Random.Range(0, 100);
            if (r <= v * 100)
            {
                CreateBuff(other.transform);
            }
            
        }
        ResoucesLoading.Instance.Remove(m_transform);
    }

    /// <summary>
    /// Finds the damage root of the hit collider and acts only if it has an EnemyModel. It adds a
    /// DebufDamage component once, then sends DEBUFF_CREATE with the buff's integer damage only
    /// while the enemy still has HP.
    /// </summary>
    void CreateBuff(Transform _target)
    {        
        GameObject go = ColliderCache.Instance.GetRootDamages(_target.gameObject);
        if (go == null)
            return;
        EnemyModel enemyModel = go.GetComponent<EnemyModel>();
        if (enemyModel != null)
        {
            if (go.GetComponent<DebufDamage>() == null)
            {
                DebufDamage debuf = go.AddComponent<DebufDamage>();
                if (debuf == null)
                {
                    Debug.Log("get DebufDamage failed !");
                }
            }
            if (enemyModel.Enemy_CurrentHp > 0)
            {
                DamageInfo dmpInfo = new DamageInfo(this.transform, DamageInfo.DamageType.BuffDamage, _target, BuffConfig.Instance().getIntById(m_PlayerData.WeaponData.m_Buff_ID.ToString(), "buff_damage"));
                vp_TargetEvent<DamageInfo, object>.Send(go, EventName.DEBUFF_CREATE, dmpInfo, m_PlayerData.WeaponData.m_Buff_ID);
            }
        }
    }
    /// <summary>
    /// Builds a BuffDamage DamageInfo from the buff's damage and hits everything on the Enemy layer
    /// within the buff's Buff_Radius through BattleUtil.AttackMulti.
    /// </summary>
    void DoDamage()
    {
        float damageframe = BuffConfig.Instance().getFloatById(m_PlayerData.WeaponData.m_Buff_ID.ToString(), "buff_damage");
        float range = BuffConfig.Instance().getFloatById(m_PlayerData.WeaponData.m_Buff_ID.ToString(), "Buff_Radius");
        int enemies = 1 << Layers.Enemy;
        DamageInfo.DamageType damageType = DamageInfo.DamageType.BuffDamage;
        DamageInfo dmpInfo = new DamageInfo(this.transform, damageType, this.transform, damageframe);

        BattleUtil.AttackMulti(dmpInfo, range, enemies);
    }
}

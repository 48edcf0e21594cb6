/*
 * Flies a launched rocket forward each frame and explodes it on range, proximity or arrival.
 * RPGGun drives it through two events sent to this object: CREATE_RPG (SetData) stores the damage
 * data and start point, then RPG_FIRE (Fire) aims it and starts the flight. Update checks, in
 * order, the travelled distance, a short forward cast and the distance to the target. The first
 * check that passes triggers an explosion-creation event and destroys the rocket.
 */
using UnityEngine;

public class RPGProjectile : MonoBehaviour
{
    DamageInfo.DamageType m_damageType;
    Transform m_transform;
    bool m_IsFire;

    /// <summary>
    /// Maximum travel distance from m_pos before the rocket explodes in mid-air.
    /// </summary>
    float m_CheckDistence = 150;
    Vector3 m_pos;
    /// <summary>
    /// Units per second. Awake cuts it to 10 in PvP, and RPGGun.SetflySpeed can overwrite it later
    /// through Speed.
    /// </summary>
    float speed = 50f;
    RPGTail m_RPGTail;
    Vector3 m_target;
    ItemUseData m_itemData;

    object m_attackSource;
    public float Speed
    {
        set
        {
            speed = value;
        }
    }

    // Use this for initialization
    void Awake()
    {
        m_transform = transform;
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData, object>.Register(this.gameObject, EventName.CREATE_RPG, SetData);
        vp_TargetEvent<Vector3>.Register(this.gameObject, EventName.RPG_FIRE, Fire);
        // Takes the first RPGTail among the children, inactive ones included; the tail stays
        // hidden until Fire.
        m_RPGTail = m_transform.GetComponentsInChildren<RPGTail>(true)[0];
        if (m_RPGTail)
        {
            m_RPGTail.SetActivity(false);
        }
        if (GlobalLevelData.Instance.IsPvp())
        {
            speed *= 0.2f;
        }
    }

    void OnDestroy()
    {
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData, object>.Unregister(this.gameObject, EventName.CREATE_RPG, SetData);
        vp_TargetEvent<Vector3>.Unregister(this.gameObject, EventName.RPG_FIRE, Fire);
    }

    void Start()
    {

    }

    void SetData(DamageInfo.DamageType damageType, ItemUseData data, object attackSource)
    {
        m_damageType = damageType;
        m_IsFire = false;
        m_itemData = data;
        // The start point is taken here at spawn, under the launcher, not at Fire; range is
        // measured from it.
        m_pos = m_transform.position;
        m_attackSource = attackSource;
        if (m_RPGTail)
        {
            m_RPGTail.SetActivity(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_IsFire)
        {
            // At 50 units/s and a 0.02 s frame the rocket moves 1 unit. That is less than the
            // 2-unit radius, so aiming straight at the target it lands inside that radius.
            m_transform.position += m_transform.forward * Time.deltaTime * speed;
            float distence = Vector3.Distance(m_transform.position, m_pos);
            if (distence > m_CheckDistence)
            {
                DoExplosion(m_transform.position);
                return;
            }
            Vector3 enemy = GetTargetByRay();
            // A zero vector from GetTargetByRay means nothing was hit.
            if (enemy != Vector3.zero)
            {
                float dis = Vector3.Distance(m_transform.position, enemy);
                if (dis < 2)
                {
                    m_IsFire = false;
                    DoExplosion(enemy);
                    return;
                }
            }
            float dis1 = Vector3.Distance(m_transform.position, m_target);
            if (dis1 < 2)
            {
                DoExplosion(m_target);
                return;
            }
        }
    }

    Vector3 GetTargetByRay()
    {
        Ray ray = new Ray(m_transform.position, m_transform.forward);
        RaycastHit hitInfo;
        Vector3 retPoint = Vector3.zero;
        int mask;
        bool isHit;
        // Enemy rockets only ray-cast 5 units against EnemyBlockers. All others first sphere-cast
        // (radius 1.2, length 0.1) against the Enemy layer, then fall back to a 5-unit ray against
        // PlayerBlockers.
        if (m_damageType == DamageInfo.DamageType.EnemyExplosion)
        {
            mask = Layers.Mask.EnemyBlockers;
            isHit = Physics.Raycast(ray, out hitInfo, 5f, mask);
        }
        else
        {
            mask = 1 << Layers.Enemy;
            isHit = Physics.SphereCast(ray, 1.2f, out hitInfo, 0.1f, mask);
            if (!isHit)
            {
                mask = Layers.Mask.PlayerBlockers;
                isHit = Physics.Raycast(ray, out hitInfo, 5f, mask);
            }
        }

        if (isHit)
        {
            retPoint = hitInfo.point;
        }

        return retPoint;
    }

    public void Fire(Vector3 _target)
    {
        ResoucesLoading.Instance.RestParent(this.transform);
        m_target = _target;
        m_IsFire = true;
        // Turns to face the target, then steps 0.5 units ahead along that direction.
        m_transform.forward = (_target - m_transform.position).normalized;
        m_transform.position += m_transform.forward * 0.5f;
        m_RPGTail.SetActivity(true);
        if (GlobalLevelData.Instance.IsRobotMode())
        {
            CoversManager.Instance.WarnningRobots(_target, 2.5f);
        }
    }

    void DoExplosion(Vector3 v)
    {
        // A zero point means no hit location, so the rocket's own position is used.
        if (v.Equals(Vector3.zero))
        {
            v = this.transform.position;
        }
        // Robot mode uses a separate explosion event that also carries the attack source.
        if (GlobalLevelData.Instance.IsRobotMode())
        {
            vp_TargetEvent<DamageInfo.DamageType, ItemUseData, object>.Send(this.gameObject, EventName.ROBOT_EXPLOSION_CREATE, m_damageType, m_itemData, m_attackSource);
        }
        else
        {
            vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(this.gameObject, EventName.EXPLOSION_CREATE, m_damageType, m_itemData);
        }

        vp_GlobalEvent.Send(EventName.GRENADERBOOM);
        DestoryRPG();
    }

    public void DestoryRPG()
    {
        m_IsFire = false;
        Destroy(this.transform.gameObject);
    }
}

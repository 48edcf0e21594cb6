/*
 * Flies a rocket-like projectile that may steer toward an enemy and explodes on contact, near its
 * target or past a maximum range. A CREATE_RPG event stores damage type and item data and records
 * the start position; an RPG_FIRE event aims it at a point with a random offset, turns on its tail
 * effect and starts flight. Update moves it 5 units per second, steers toward an enemy for a short
 * window once clear of the start, and checks in turn range, a short forward cast and target
 * distance. DoExplosion sends the explosion and boom events, then clears flight state and hands
 * the transform to ResoucesLoading.Remove.
 */
using UnityEngine;

public class Shrapnel : MonoBehaviour
{
    private DamageInfo.DamageType m_damageType;
    private Transform m_transform;
    public bool m_IsFire = false;

    private Vector3 m_pos;
    private RPGTail m_RPGTail;
    Vector3 m_target;
    private ItemUseData m_itemData;
    private float m_AimTimeCount;
    private bool m_bTankFireFlag;

    /// <summary>
    /// Flight limit from m_pos: at 5 units per second, 150 units take 30 seconds.
    /// </summary>
    private float m_CheckDistence = 150f;
    /// <summary>
    /// Steering starts only beyond this distance from m_pos and lasts while aim time stays below
    /// m_AimTime, in seconds.
    /// </summary>
    private float m_ChangeDis = 4f;
    private float m_AimTime = 0.5f;

    // Use this for initialization
    void Awake()
    {
        m_transform = transform;
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Register(gameObject, EventName.CREATE_RPG, SetData);
        vp_TargetEvent<Vector3>.Register(gameObject, EventName.RPG_FIRE, FireShrapnel);
    }

    void OnDestroy()
    {
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Unregister(gameObject, EventName.CREATE_RPG, SetData);
        vp_TargetEvent<Vector3>.Unregister(gameObject, EventName.RPG_FIRE, FireShrapnel);
    }

    void SetData(DamageInfo.DamageType damageType, ItemUseData data)
    {
        m_damageType = damageType;
        m_IsFire = false;
        m_itemData = data;
        m_transform = transform;
        m_pos = m_transform.position;

        if (m_RPGTail)
        {
            m_RPGTail.SetActivity(false);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Searches inactive children too, so a tail that starts disabled is still found.
        m_RPGTail = m_transform.GetComponentsInChildren<RPGTail>(true)[0];
        if (m_RPGTail)
        {
            m_RPGTail.SetActivity(false);
        }
    }

    public void FireShrapnel(Vector3 _target)
    {
        ResoucesLoading.Instance.RestParent(transform);
        AudioMusicManager.PlayEffectByID("fight_rocket", audio, 0f, false, false);
        m_target = _target;
        m_IsFire = true;
        m_bTankFireFlag = false;

        m_transform.forward = (_target - m_transform.position).normalized;
        // The integer overload returns 1, 2 or 3: case 1 turns 40 degrees about the right axis,
        // cases 2 and 3 turn 10 degrees about up in opposite directions, then 30 about right.
        int t_randomDir = UnityEngine.Random.Range(1, 4);
        switch (t_randomDir)
        {
            case 1:
                {
                    m_transform.Rotate(m_transform.right, 40f);
                }
                break;
            case 2:
                {
                    m_transform.Rotate(m_transform.up, 10f);
                    m_transform.Rotate(m_transform.right, 30f);
                }
                break;
            case 3:
                {
                    m_transform.Rotate(m_transform.up, -10f);
                    m_transform.Rotate(m_transform.right, 30f);
                }
                break;
            default:
                {
                    m_transform.Rotate(m_transform.right, 40f);
                }
                break;
        }
        m_transform.position += m_transform.forward * 0.5f;
        m_RPGTail.SetActivity(true);             
    }

    /// <summary>
    /// Falls back to the fire target when GetEnemyTarget returns no transform.
    /// </summary>
    void RotateToTargetStep()
    {
        Transform t_target = GameModeManager.Instance.GetEnemyTarget(2, 26, EnemyModel.E_TEAM.None);
        Vector3 t_position = m_target;
        if (t_target)
        {
            t_position = t_target.position;
        }

        m_transform.forward = (t_position - m_transform.position).normalized;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_IsFire)
        {
            m_transform.position += m_transform.forward * Time.deltaTime * 5f;

            float t_disc = Vector3.Distance(m_transform.position, m_pos);
            if (t_disc > m_CheckDistence)
            {
                DoExplosion(m_transform.position);
                return;
            }

            if (!m_bTankFireFlag)
            {
                CheckChangeDistance(m_ChangeDis);
            }

            Vector3 t_raypos = GetTargetByRay();

            // Vector3.zero is GetTargetByRay's no-hit value.
            if (t_raypos != Vector3.zero)
            {
                float t_distance_player = Vector3.Distance(m_transform.position, t_raypos);
                if (t_distance_player < 1)
                {
                    m_IsFire = false;
                    DoExplosion(t_raypos);
                    return;
                }
            }

            float t_distance = Vector3.Distance(m_transform.position, m_target);
            if (t_distance < 1.0f)
            {
                DoExplosion(m_target);
            }
        }
    }

    /// <summary>
    /// Adds deltaTime to the aim timer on each steering frame, so with m_AimTime 0.5 it steers for
    /// about half a second of frames and then flies straight; DestoryShrapnel resets the timer.
    /// </summary>
    public void CheckChangeDistance(float _dis)
    {
        float t_disc = Vector3.Distance(m_transform.position, m_pos);
        if (t_disc > _dis && m_AimTime > m_AimTimeCount)
        {
            m_AimTimeCount += Time.deltaTime;
            RotateToTargetStep();
        }
    }

    /// <summary>
    /// Enemy explosions cast a 5-unit ray against EnemyBlockers. Other damage types sphere-cast
    /// radius 1.2 over 0.1 units on the Enemy layer, falling back to a 5-unit ray against
    /// PlayerBlockers. Returns Vector3.zero when nothing is hit.
    /// </summary>
    Vector3 GetTargetByRay()
    {
        RaycastHit hit;
        Ray ray = new Ray(m_transform.position, m_transform.forward);
        Vector3 _point = Vector3.zero;

        int layerMask;
        if (m_damageType == DamageInfo.DamageType.EnemyExplosion)
        {
            layerMask = Layers.Mask.EnemyBlockers;
            bool hitResult = Physics.Raycast(ray, out hit, 5f, layerMask);
            if (hitResult)
            {
                _point = hit.point;
            }
        }
        else
        {
            layerMask = 1 << Layers.Enemy;
            bool hitResult = Physics.SphereCast(ray, 1.2f, out hit, 0.1f, layerMask);
            if (!hitResult)
            {
                layerMask = Layers.Mask.PlayerBlockers;
                hitResult = Physics.Raycast(ray, out hit, 5f, layerMask);
            }
            if (hitResult)
            {
                _point = hit.point;
            }
        }
        return _point;
    }

    /// <summary>
    /// The explosion event goes to this object with the stored damage type and item data;
    /// GRENADERBOOM is sent globally.
    /// </summary>
    void DoExplosion(Vector3 v)
    {
        if (v.Equals(Vector3.zero))
        {
            v = transform.position;
        }
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(this.gameObject,EventName.EXPLOSION_CREATE, m_damageType,m_itemData,vp_TargetEventOptions.DontRequireReceiver);

        vp_GlobalEvent.Send(EventName.GRENADERBOOM);
        DestoryShrapnel();
    }

    public void DestoryShrapnel()
    {
        m_IsFire = false;
        m_AimTimeCount = 0f;
        ResoucesLoading.Instance.Remove(transform);
    }
}

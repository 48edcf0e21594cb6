/*
 * Drives a projectile that flies straight at a target and then raises an explosion event. Another
 * object starts it by sending CREATE_AVATARBOMB to this GameObject with a damage type, item data
 * and target. The handler stores these, plays the launch sound and aims the transform once. Update
 * then moves it until it nears the target or passes the range limit, sends EXPLOSION_CREATE with
 * the stored damage data and hands its transform to ResoucesLoading.Remove.
 */
using UnityEngine;

public class AvatarBomb : MonoBehaviour
{
    Transform m_transform;
    #region private 
    bool m_IsFire;
    DamageInfo.DamageType m_damageType;
    ItemUseData m_itemData;
    Vector3 m_target;
    float m_speed = 20.0f;

    Vector3 m_pos = Vector3.zero;
    float m_CheckDistence = 350.0f;
    #endregion

    // Use this for initialization
    void Awake()
    {
        m_transform = transform;
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData, Vector3>.
            Register(gameObject, EventName.CREATE_AVATARBOMB, CreateAvaterBomb);
    }
    void OnDestroy()
    {
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData, Vector3>.
            Unregister(gameObject, EventName.CREATE_AVATARBOMB, CreateAvaterBomb);
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (m_IsFire)
        {
            // At 20 units per second, one frame at 60 fps moves the bomb about 0.33 units.
            m_transform.position = m_transform.position + m_transform.forward * Time.deltaTime * m_speed;
            // m_pos is never reassigned in this class, so the 350 limit is measured from the world
            // origin.
            float dis = Vector3.Distance(m_transform.position, m_pos);
            if (dis > m_CheckDistence)
            {
                DoExplosion(m_transform.position);
                return;
            }
            float disTarget = Vector3.Distance(m_transform.position, m_target);
            if (disTarget < 1.0f)
            {
                DoExplosion(m_target);
            }
        }
    }

    public void CreateAvaterBomb(DamageInfo.DamageType damageType, ItemUseData data, Vector3 _target)
    {
        m_damageType = damageType;
        m_itemData = data;
        m_target = _target;
        FireBomb();
    }

    private void FireBomb()
    {
        AudioMusicManager.PlayEffectByID("fight_rocket", audio);
        m_IsFire = true;
        m_transform.forward = (m_target - m_transform.position).normalized;
    }

    private void DoExplosion(Vector3 v)
    {
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(gameObject, EventName.EXPLOSION_CREATE, m_damageType, m_itemData,vp_TargetEventOptions.DontRequireReceiver);
        CusDestory();
    }


    public void CusDestory()
    {
        m_IsFire = false;
        ResoucesLoading.Instance.Remove(transform);
    }
}

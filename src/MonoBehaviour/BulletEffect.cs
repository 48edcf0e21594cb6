/*
 * Flies a bullet from the police character's muzzle to a stored hit point, then reports the hit
 * and destroys itself. Global events drive it: BULLETTARGET stores the damage message whose hitPos
 * is the aim point, and ENEMYTARGET stores the enemy to notify. Both must arrive before LASTBULLET
 * launches the flight. Update moves the bullet each frame until it reaches or passes hitPos. It
 * then sends LASTBULLETEND, which this object also receives so it can stop its sound, forward the
 * message to the enemy and destroy itself.
 */
using UnityEngine;


public class BulletEffect : MonoBehaviour
{
    public struct MessageStu
    {
        public GameObject beAttacked;
        public int iscrit;
        public Vector3 hitPos;
        public DamageInfo damage;
    }

    Transform m_parentTransform;
    Transform m_transform;
    GameObject m_TailObject;
    Transform m_BulletTransform;

    bool m_IsMoveBullet;
    /// <summary>
    /// Damage message from BULLETTARGET; ShootBullet, Update and BulletUpdate read its hitPos, and
    /// the whole struct is forwarded when the flight ends.
    /// </summary>
    private DamageHandler.MessageStu m_ms;

    private Vector3 m_orgPosition;
    private Vector3 m_orgAngles;
    private float m_limitTime;
    private float m_speedFactor;

    /// <summary>
    /// Distance to hitPos on the previous moving frame; starting at 10000 means the first frame can
    /// never count as moving away.
    /// </summary>
    private float m_lastDis = 10000;


    GameObject m_EnemyGameObject;

    private float m_curDis;
    void Awake()
    {
        vp_GlobalEvent<System.Object>.Register(EventName.BULLETTARGET, this.EventTarget);

        vp_GlobalEventReturn<Transform>.Register(EventName.GETBULLET, this.EventBullet);

        vp_GlobalEvent.Register(EventName.LASTBULLET, this.EventLastbullet);

        vp_GlobalEvent<System.Object>.Register(EventName.LASTBULLETEND, this.EventLastbulletEnd);

        vp_GlobalEvent<GameObject>.Register(EventName.ENEMYTARGET, this.EventSetEnemy);

        m_transform = transform;

        m_BulletTransform = m_transform.FindChild("bullet");

        m_orgPosition = new Vector3(0, 0.35f, 0);
        m_orgAngles = new Vector3(90, 0, 0);
        m_transform.eulerAngles = m_orgAngles;
        m_transform.localPosition = m_orgPosition;
        m_IsMoveBullet = false;
        // The scene must contain an object named Police with a RoleController, or this line
        // throws; without a MuzzleFireOwer child, m_parentTransform stays null and the bullet sits
        // at the scene root.
        RoleController police = GameObject.Find("Police").GetComponent<RoleController>();
        MuzzleFireOwer m_muzzleFireComponent = police.transform.GetComponentInChildren<MuzzleFireOwer>();
        if (m_muzzleFireComponent != null)
        {
            m_parentTransform = m_muzzleFireComponent.transform;
        }

        m_speedFactor = 1000f;
    }

    void OnDestroy()
    {
        vp_GlobalEvent<System.Object>.Unregister(EventName.BULLETTARGET, this.EventTarget);

        vp_GlobalEventReturn<Transform>.Unregister(EventName.GETBULLET, this.EventBullet);

        vp_GlobalEvent.Unregister(EventName.LASTBULLET, this.EventLastbullet);

        vp_GlobalEvent<System.Object>.Unregister(EventName.LASTBULLETEND, this.EventLastbulletEnd);

        vp_GlobalEvent<GameObject>.Unregister(EventName.ENEMYTARGET, this.EventSetEnemy);
    }

    void Start()
    {
        Transform tf = transform.FindChild("bulletTail");
        if (tf != null)
        {
            m_TailObject = tf.gameObject;
        }
    }

    void EventSetEnemy(GameObject _gameobject)
    {
        m_EnemyGameObject = _gameobject;
    }

    void EventLastbullet()
    {
        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);

        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_HIDEENEMYBLOOD, string.Empty);

        vp_GlobalEvent<bool>.Send(EventName.DISABLE_BATTLEUI, true);

        // BulletUpdate re-aims the bullet at hitPos on this schedule; EventLastbulletEnd cancels
        // the schedule by the name BulletUpdate.
        TimerUtil.InSchedule(0, BulletUpdate, 0.0075f);

        gameObject.SetActive(true);

        if (m_TailObject != null)
        {
            
            m_TailObject.SetActive(true);
        }
        ShootBullet();

        // Measured after ShootBullet has already pushed the bullet 5 units toward the target.
        float dis = Vector3.Distance(m_ms.hitPos, m_transform.position);

        vp_GlobalEvent<float>.Send(EventName.BULLETTARGETDIS, dis);
    }


    Transform EventBullet()
    {
        return gameObject.transform;
    }

    void EventTarget(System.Object ms)
    {
        m_ms = (DamageHandler.MessageStu)ms;
    }

    public void ShootBullet()
    {
        AudioMusicManager.PlayEffectByID("fight_bullet_fly", audio, 0f, false, false);

        m_speedFactor = 50;
        m_lastDis = 10000f;

        // Parenting to the muzzle makes the local offset start there; the bullet is then aimed,
        // pushed 5 units ahead and detached so later muzzle movement no longer carries it.
        m_transform.parent = m_parentTransform;
        m_transform.localPosition = m_orgPosition;
        m_transform.forward = (m_ms.hitPos - m_transform.position).normalized;
        m_transform.position += m_transform.forward * 5;
        m_transform.SetParent(null);
        m_IsMoveBullet = true;
    }


    void Update()
    {
        if (m_IsMoveBullet)
        {
            if (m_BulletTransform != null)
            {
                m_BulletTransform.Rotate(0, 0, 5.0f);
            }

            // Frame time is capped at 0.008 s, so a slow frame cannot jump far past the target; at
            // 60 fps the first step is 50 × 0.008 = 0.4 units and the next is 60 × 0.008 = 0.48,
            // because speed grows by 10 per frame whatever the frame time.
            m_limitTime = Time.deltaTime;

            if (Time.deltaTime > 0.008f)
            {
                m_limitTime = 0.008f;
            }

            m_transform.position += m_transform.forward * m_speedFactor * m_limitTime;

            m_speedFactor += 10;


            m_curDis = Vector3.Distance(m_ms.hitPos, m_transform.position);
            if (m_curDis < 5)
            {
                vp_GlobalEvent<GameDefine.MessageType, System.Object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_CameraEnd, gameObject);
            }

            // Ends the flight once the distance grows, meaning the bullet overshot, or drops below
            // 0.35; going from 0.5 in front to 0.6 behind ends it even though 0.35 was never
            // reached.
            if (m_curDis > m_lastDis || m_curDis < 0.35f)
            {
                vp_GlobalEvent<float>.Send(EventName.BULLETCLOSE, 0);
                // This object receives its own LASTBULLETEND through the handler registered in
                // Awake, which ends in Destroy.
                vp_GlobalEvent<System.Object>.Send(EventName.LASTBULLETEND, m_ms);
            }

            m_lastDis = m_curDis;
        }
    }

    void BulletUpdate()
    {
        m_transform.forward = (m_ms.hitPos - m_transform.position).normalized;
    }

    void EventLastbulletEnd(System.Object ms)
    {
        audio.Stop();

        TimerUtil.CancelAll("BulletUpdate");
        if (m_TailObject != null)
        {
            m_TailObject.SetActive(false);
        }
        m_IsMoveBullet = false;

        // DontRequireReceiver lets the message go out even when the enemy object has no listener
        // for it.
        vp_TargetEvent<System.Object>.Send(m_EnemyGameObject, EventName.LASTBULLETEND, ms, vp_TargetEventOptions.DontRequireReceiver);

        m_transform.SetParent(m_parentTransform);

        m_transform.localPosition = m_orgPosition;
        m_transform.localRotation = Quaternion.Euler(m_orgAngles);

        GameObject.Destroy(gameObject);
    }
    void EventTimeRecor()
    {
        m_transform.parent = m_parentTransform;
        m_transform.localPosition = m_orgPosition;
        m_transform.localRotation = Quaternion.Euler(m_orgAngles);
    }
}

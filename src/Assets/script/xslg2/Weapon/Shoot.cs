/*
 * Drives the player's gun visuals and projectile spawning. Start finds the aim transform (gun)
 * under the main camera and the effect anchor (fire) under the "Police" role, builds the muzzle
 * flash, tracer line and laser line under fire, then calls InitByData to rebuild them from the
 * player's weapon data and, for RPG weapons, broadcast ballistic values. Fire spawns a projectile
 * along the gun's aim and then orients and shows the muzzle flash. Global messages swap these
 * effects to skill versions and fire once, or restore the weapon versions; the last-bullet event
 * hides the tracer and laser. Start must run before Fire, because gun and fire are only assigned
 * there.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class Shoot : MonoBehaviour
{
    public GameObject ProjectilePrefab;
    public GameObject MuzzleFlashPrefab;
    public GameObject BulletPrefab;
    /// <summary>
    /// Public shot counter: SpawnProjectiles adds random spread only once it exceeds 2, so counts
    /// 0, 1 and 2 fire straight along the gun. Start resets it to 0.
    /// </summary>
    public int m_shootCount;
    /// <summary>
    /// Fixed at 1, so each Fire spawns one projectile and the i == 0 branch for the laser and
    /// tracer runs on every shot.
    /// </summary>
    private int ProjectileCount = 1;
    protected GameObject m_MuzzleFlash;
    protected Transform gun;
    protected Transform fire;
    GameObject m_line;
    GameObject m_Whiteline;
    private GameObject m_Bullet;
    private GameObject m_RealBullet;
    private GameDefine.RoleActionType m_ShooterOwner;
    /// <summary>
    /// Set by the last-bullet event; once set, ShowInstantBulletPrefab hides the tracer again after
    /// every shot.
    /// </summary>
    private bool m_LastBullet;
    private float ProjectileSpread;
    /// <summary>
    /// Built only for RPG weapons, in SetBallisticData.
    /// </summary>
    private HeroBallisticData m_ballisticData;
    private PlayerData m_playerData;


    public GameObject MuzzleFlash
    {
        get { return m_MuzzleFlash; }
    }
    /// <summary>
    /// 发射者
    /// </summary>
    public GameDefine.RoleActionType ShooterOwner
    {
        get { return m_ShooterOwner; }
        set { m_ShooterOwner = value; }
    }



    // Use this for initialization
    void Start()
    {
        m_shootCount = 0;
        // Player data is needed before InitByData runs at the end of Start.
        m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);

        // gun is the aim reference: its position and forward feed the target raycast and the spawn
        // point of plain bullets.
        FPSCameraController _cc = GameObject.Find("Main Camera").GetComponent<FPSCameraController>();
        MuzzleFlashOwer _go = _cc.transform.GetComponentInChildren<MuzzleFlashOwer>();
        if (_go != null)
        {
            gun = _go.transform;
        }

        // fire is the visible barrel point that the muzzle flash, tracer, laser and real bullets
        // are placed at.
        RoleController _ownerControll = GameObject.Find("Police").GetComponent<RoleController>();
        MuzzleFireOwer mfo = _ownerControll.transform.GetComponentInChildren<MuzzleFireOwer>();
        if (mfo != null)
        {
            fire = mfo.transform;
        }


        if (MuzzleFlashPrefab != null)
        {
            m_MuzzleFlash = Instantiate(MuzzleFlashPrefab, fire.position, fire.rotation) as GameObject;
            m_MuzzleFlash.name = transform.name + "fireEffect";
            m_MuzzleFlash.transform.parent = fire;
            m_MuzzleFlash.SetActive(false);
        }

        // Default tracer, hidden until ShowInstantBulletPrefab shows it.
        m_line = Instantiate(Resources.Load("effect/BulletLine"), fire.position, gun.rotation) as GameObject;
        m_line.gameObject.SetActive(false);

        m_Whiteline = (Instantiate(Resources.Load("effect/Laser_Player")) as GameObject);
        m_Whiteline.transform.parent = fire;
        m_Whiteline.SetActive(true);
        // Runs after m_line and m_Whiteline exist, because InitByData destroys and replaces both.
        InitByData();


        if (BulletPrefab != null)
        {
            m_Bullet = Instantiate(BulletPrefab) as GameObject;
            m_Bullet.transform.SetParent(fire);
            m_Bullet.transform.localPosition = Vector3.zero;
            m_Bullet.SetActive(false);
        }
    }

    void Awake()
    {
        // Registered in Awake and unregistered in OnDestroy, so the handlers exist for the
        // component's whole lifetime.
        vp_GlobalEvent.Register(EventName.LASTBULLET, EventLastbullet);
        vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType", EventMessageHandle);
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.LASTBULLET, EventLastbullet);
        vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", EventMessageHandle);
    }

    /// <summary>
    /// A skill-change message swaps in the skill effects, plays a random skill sound and fires one
    /// shot; a recover message rebuilds the weapon's own effects.
    /// </summary>
    private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_SKILLCHANGESHOOT:
                ChangeDataBySkill();

                AudioMusicManager.PlayEffectByID(m_playerData.m_skillinfo.GetRandomskillSound());
                Fire();
                break;
            case GameDefine.MessageType.MSG_SKILLCHANGERECOVER:
                InitByData();
                break;
        }
    }

    /// <summary>
    /// Replaces the muzzle flash, the hit effect name and the tracer with the skill's versions,
    /// leaving everything unchanged if player or skill data is missing.
    /// </summary>
    private void ChangeDataBySkill()
    {
        if (m_playerData == null)
        {
            Debug.Log("ChangeDataBySkill org data is null !");
            return;
        }
        if (m_playerData.m_skillinfo == null)
        {
            Debug.Log("m_skillinfo data is null !");
            return;
        }
        m_MuzzleFlash = Instantiate(Resources.Load("effect/" + m_playerData.m_skillinfo.mres_muzzle_VFX), fire.position, fire.rotation) as GameObject;
        if (m_MuzzleFlash != null)
        {
            m_MuzzleFlash.name = m_playerData.WeaponData.wpn_fireeffect;
            m_MuzzleFlash.transform.parent = fire;
            m_MuzzleFlash.SetActive(false);
        }
        m_playerData.WeaponData.wpn_Mesh_effect = m_playerData.m_skillinfo.mres_Hit_body_VFX;
        Destroy(m_line);

        // "-1" means no skill tracer; weapons with a ballistic ID above 0 also get none, since
        // they fire real bullets instead.
        if (m_playerData.m_skillinfo.mres_skill_VFX != null &&
            !m_playerData.m_skillinfo.mres_skill_VFX.Equals("-1") &&
            m_playerData.WeaponData.m_Ballistic_ID <= 0)
        {
            m_line = Instantiate(Resources.Load("effect/" + m_playerData.m_skillinfo.mres_skill_VFX), fire.position, gun.rotation) as GameObject;
            m_line.SetActive(false);
        }
        else
        {
            m_line = null;
        }
    }
    /// <summary>
    /// Returns without changes when weapon data or its fire effect name is missing; otherwise
    /// rebuilds the flash, reloads the hit effect from wpnConfig by weapon ID, rebuilds the tracer
    /// and laser, then loads ballistic data.
    /// </summary>
    public void InitByData()
    {
        if (m_playerData == null || m_playerData.WeaponData == null || m_playerData.WeaponData.wpn_fireeffect == null)
        {
            return;
        }
        m_MuzzleFlash = Instantiate(Resources.Load("effect/" + m_playerData.WeaponData.wpn_fireeffect), fire.position, fire.rotation) as GameObject;
        m_MuzzleFlash.name = m_playerData.WeaponData.wpn_fireeffect;
        m_MuzzleFlash.transform.parent = fire;
        m_MuzzleFlash.SetActive(false);

        m_playerData.WeaponData.wpn_Mesh_effect = wpnConfig.Instance().getById(m_playerData.WeaponData.wpn_ID.ToString(), "Mesh_effect");

        Destroy(m_line);

        // A trajectory effect of "-1", or a ballistic ID above 0, leaves m_line null, and callers
        // check for that.
        if (!m_playerData.WeaponData.wpn_trajectoryeffect.Equals("-1") && m_playerData.WeaponData.m_Ballistic_ID <= 0)
        {
            m_line = Instantiate(Resources.Load("effect/" + m_playerData.WeaponData.wpn_trajectoryeffect), fire.position, gun.rotation) as GameObject;
            m_line.SetActive(false);
        }
        else
        {
            m_line = null;
        }
        Destroy(m_Whiteline);
        m_Whiteline = (Instantiate(Resources.Load("effect/Laser_Player")) as GameObject);
        m_Whiteline.transform.parent = fire;
        m_Whiteline.SetActive(true);

        SetBallisticData();
    }

    /// <summary>
    /// For RPG weapons only, reads four floats from the wpn_ballistic table row keyed by
    /// Ballistic_id and posts them as a global event.
    /// </summary>
    private void SetBallisticData()
    {
        if (m_playerData.WeaponData.wpn_type == WeaponData.E_Weapon.RPG)
        {
            string _id = m_playerData.WeaponData.Ballistic_id.ToString();
            m_ballisticData = new HeroBallisticData();
            m_ballisticData.InitialSpeed = ConfigManager.GetCsvData("wpn_ballistic").getFloatById(_id, "B_V0");
            m_ballisticData.FlyTime = ConfigManager.GetCsvData("wpn_ballistic").getFloatById(_id, "B_time");
            m_ballisticData.SpeedG = ConfigManager.GetCsvData("wpn_ballistic").getFloatById(_id, "B_V1");
            m_ballisticData.GravitySpeed = ConfigManager.GetCsvData("wpn_ballistic").getFloatById(_id, "B_G");
            vp_GlobalEvent<HeroBallisticData>.Send(EventName.POSTBALLISTIC_ID, m_ballisticData);
        }
    }

    /// <summary>
    /// m_line may be null after InitByData, so only the laser is hidden unconditionally.
    /// </summary>
    private void EventLastbullet()
    {
        m_LastBullet = true;
        if (m_line)
        {
            m_line.SetActive(false);
        }
        m_Whiteline.SetActive(false);
    }

    /// <summary>
    /// Projectiles are spawned first, then the flash is shown.
    /// </summary>
    public void Fire()
    {
        SpawnProjectiles();
        ShowMuzzleFlash();
    }
    /// <summary>
    /// Laser weapons show no muzzle flash; otherwise the flash is turned to face the point the
    /// gun's ray reaches.
    /// </summary>
    protected virtual void ShowMuzzleFlash()
    {
        PlayerData _playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        if (_playerData.WeaponData.wpn_type == WeaponData.E_Weapon.Laser)
        {
            return;
        }

        if (m_MuzzleFlash == null)
        {
            return;
        }
        Vector3 _targetPosition = GetTargetPosition(gun.transform);
        m_MuzzleFlash.transform.forward = (_targetPosition - m_MuzzleFlash.transform.position).normalized;
        m_MuzzleFlash.SetActive(true);
    }

    /// <summary>
    /// Spawns the projectiles.
    /// </summary>
    protected virtual void SpawnProjectiles()
    {
        PlayerData _playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        for (int i = 0; i < ProjectileCount; i++)
        {
            if (ProjectilePrefab != null)
            {
                HeroWeaponData mParam = _playerData.WeaponData;

                Quaternion rotation = gun.rotation;
                //连击的 前3发无扩散
                if (m_shootCount > 2)
                {
                    rotation = HeroWeaponData.GetRandomRotation(mParam, gun.rotation);
                }
                // The integer Random.Range overload excludes its upper bound, so the roll is a
                // whole number from 0 to 359 degrees.
                Vector3 m_traRotation = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y, UnityEngine.Random.Range(0, 360));

                Vector3 _targetPosition = GetTargetPosition(gun.transform);
                if (mParam.m_Ballistic_ID > 0)
                {
                    ShowRealBulletPrefab(m_traRotation, _targetPosition, _playerData);
                }
                else
                {
                    GameObject bullet = ResoucesLoading.Instance.Instantiate(ResoucesLoading.PLAYER_BULLET, gun.position, Quaternion.Euler(m_traRotation));
                    bullet.transform.Rotate(0f, 0f, UnityEngine.Random.Range(0, 360));
                    bullet.transform.Rotate(0f, UnityEngine.Random.Range(-ProjectileSpread, ProjectileSpread), 0f);
                    vp_TargetEvent<object, int>.Send(bullet, EventName.CREATE_BULLET, _playerData, 0, vp_TargetEventOptions.DontRequireReceiver);
                }

                if (i == 0)
                {
                    ShowBulletWhiteLinePrefab(_targetPosition);
                    ShowInstantBulletPrefab(_targetPosition);
                }
            }
        }
    }

    /// <summary>
    /// The bullet is spawned at the gun with the given rotation, then moved to fire and pointed
    /// straight at the target, so only that final direction counts; the target position goes with
    /// CREATE_REALBULLET.
    /// </summary>
    public void ShowRealBulletPrefab(Vector3 _trarotation, Vector3 _tarposition, PlayerData playerData)
    {
        GameObject m_RealBullet = ResoucesLoading.Instance.Instantiate(ResoucesLoading.REALBULLET, gun.position, Quaternion.Euler(_trarotation));
        m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        m_RealBullet.transform.position = fire.transform.position;
        m_RealBullet.transform.forward = (_tarposition - m_RealBullet.transform.position).normalized;
        vp_TargetEvent<object, int, Vector3>.Send(m_RealBullet, EventName.CREATE_REALBULLET, playerData, 0, _tarposition, vp_TargetEventOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Moves the laser to fire and aims it at the target point each shot.
    /// </summary>
    protected virtual void ShowBulletWhiteLinePrefab(Vector3 _targetposition)
    {
        m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        if (m_Whiteline != null)
        {
            PlayerLaser t_PL = m_Whiteline.GetComponent<PlayerLaser>();
            t_PL.Shoot(true);
            m_Whiteline.SetActive(true);
            m_Whiteline.transform.position = fire.transform.position;
            m_Whiteline.transform.forward = (_targetposition - m_Whiteline.transform.position).normalized;
        }
    }

    /// <summary>
    /// Shows the tracer only on bullets whose current count is a multiple of spark_rate: with
    /// spark_rate 3, counts 9, 6, 3 and 0 show it and 8 does not. A spark_rate of 0 makes the float
    /// remainder NaN, which never equals 0, so no tracer is shown.
    /// </summary>
    protected virtual void ShowInstantBulletPrefab(Vector3 _targetposition)
    {
        m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        ObscuredInt _curBullet = vp_GlobalEventReturn<ObscuredInt>.Send(EventName.GETCURRENTBULLET);

        if ((int)_curBullet % (float)m_playerData.WeaponData.spark_rate != 0f)
        {
            return;
        }
        // An already active tracer is not restarted. The hit ray starts at this component's
        // transform, not the gun, reaches 800 units against BulletBlockers, and PROJECTEND
        // receives the hit object's position rather than the hit point.
        if (m_line != null && !m_line.activeSelf)
        {
            RaycastHit hit;
            Ray ray = new Ray(transform.position, transform.forward);
            bool hitResult = Physics.Raycast(ray, out hit, 800f, Layers.Mask.BulletBlockers);

            m_line.SetActive(true);

            Vector3 bulletEndPoint = _targetposition;
            m_line.transform.position = fire.transform.position;
            m_line.transform.forward = (bulletEndPoint - m_line.transform.position).normalized;
            // Moves the tracer 2 units along its new heading so it starts just in front of fire.
            m_line.transform.position += m_line.transform.forward * 2f;
            if (hitResult)
            {
                vp_TargetEvent<Vector3>.Send(m_line, EventName.PROJECTEND, hit.collider.gameObject.transform.position, vp_TargetEventOptions.DontRequireReceiver);
            }
        }
        if (m_LastBullet)
        {
            if (m_line)
            {
                m_line.SetActive(false);
            }
        }
    }

    protected void Activate()
    {
        if (m_MuzzleFlash != null)
        {
            m_MuzzleFlash.gameObject.SetActive(true);
        }
    }

    protected void Deactivate()
    {
        if (m_MuzzleFlash != null)
        {
            m_MuzzleFlash.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Casts up to 600 units against PlayerBlockers; a miss, or a hit on the RPG layer, gives the
    /// point 300 units along the ray instead of the hit point.
    /// </summary>
    private Vector3 GetTargetPosition(Transform _tr)
    {
        RaycastHit hit;
        Ray ray = new Ray(_tr.position, _tr.forward);
        bool hitResult = Physics.Raycast(ray, out hit, 600f, Layers.Mask.PlayerBlockers);
        if (hitResult)
        {
            if (hit.collider.gameObject.layer == Layers.RPG)
            {
                return ray.GetPoint(300f);
            }
            return hit.point;
        }
        return ray.GetPoint(300f);
    }
}

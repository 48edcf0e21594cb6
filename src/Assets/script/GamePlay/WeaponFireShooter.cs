/*
 * Runs a weapon's firing for one attacker. SetWeaponData takes the weapon data from the attacker,
 * derives the firing interval from it, and creates the muzzle-flash and bullet-line effect objects
 * under the first MuzzleFlashOwer child. Fire then plays the fire sound and spawns the
 * projectiles, each either at once or after a timer delay. Each bullet is told its source and the
 * current attack count through a CREATE_BULLET event. The Show methods store that attack count and
 * pass it to the flash and laser children. SetWeaponData must run before Fire, because spawning
 * uses the flash transform and weapon data it sets.
 */
using System;
using Robot;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Shooter : MonoBehaviour
{
    private WeaponData m_weaponData;
    protected AudioSource m_Audio;

    private MuzzleFlashOwer m_flash;
    private LaserOwer m_laser;

    private float ProjectileSpawnDelay;
    private float ProjectileFiringRate = 0.3f;
    private int ProjectileCount = 1;
    private float ProjectileSpread;

    public float SoundFireDelay;
    private GameObject m_MuzzleFlash;
    private GameObject m_line;

    private object m_attackSource;

    public Vector2 SoundFirePitch = new Vector2(1f, 1f);
    /// <summary>
    /// Starts at -1 and goes out with every spawned bullet until ShowEffect, ShowLaser or
    /// ShowFireEffect sets it.
    /// </summary>
    private int m_attackCount = -1;

    public AudioSource Audio
    {
        get { return m_Audio; }
    }

    void Awake()
    {
        m_Audio = GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {
        Audio.playOnAwake = false;
        Audio.dopplerLevel = 0;
    }

    public void SetWeaponData(object attackSource)
    {
        m_attackSource = attackSource;

        // The weapon data is read from a different place for each kind of source. A source that
        // matches none of these kinds leaves the earlier m_weaponData in place.
        if (DamageInfo.IsEnemy(m_attackSource))
        {
            m_weaponData = ((EnemyModel)m_attackSource).WeaponData;
        }
        else if (DamageInfo.IsPartner(m_attackSource) || DamageInfo.IsPvpPartner(m_attackSource))
        {
            m_weaponData = ((IRobotData)m_attackSource).GetModel().WeaponData;
        }
        else if (DamageInfo.IsPlayerItem(m_attackSource))
        {
            m_weaponData = ((Cannon)m_attackSource).WeaponData;
        }
        // Fire rate is shots per second. For example, a rate of 4 gives an interval of 0.25 s, so
        // the spawn delay is capped at min(delay, 0.15).
        ProjectileFiringRate = 1 / (float)m_weaponData.Weapon_fire_rate;
        ProjectileSpawnDelay = Mathf.Min(ProjectileSpawnDelay, ProjectileFiringRate - 0.1f);

        // Only the first laser and the first flash found are kept, and inactive children count.
        LaserOwer[] t_laserOwer = transform.GetComponentsInChildren<LaserOwer>(true);
        if (t_laserOwer != null && t_laserOwer.Length > 0)
        {
            m_laser = t_laserOwer[0];
        }

        MuzzleFlashOwer[] t_muzzelFlashOwer = transform.GetComponentsInChildren<MuzzleFlashOwer>(true);
        if (t_muzzelFlashOwer != null && t_muzzelFlashOwer.Length > 0)
        {
            m_flash = t_muzzelFlashOwer[0];
        }

        // The effect objects are created once and reused on later calls; each call then only hides
        // them.
        if (m_MuzzleFlash == null)
        {
            // A fire effect name that is null, "-1" or empty falls back to a default name, which
            // is also written back into the weapon data.
            if (m_weaponData.FireEffect == null || m_weaponData.FireEffect.Equals("-1") || m_weaponData.FireEffect.Equals(string.Empty))
            {
                m_weaponData.FireEffect = "ef_diren_gongji";
            }
            m_MuzzleFlash = Instantiate(Resources.Load("effect/" + m_weaponData.FireEffect), m_flash.transform.position, m_flash.transform.rotation) as GameObject;
            m_MuzzleFlash.name = transform.name + "MuzzleFlash";
            m_MuzzleFlash.transform.parent = m_flash.transform;
            m_flash.SetMuzzleFlash();
        }
        m_MuzzleFlash.SetActive(false);

        if (m_line == null)
        {
            m_line = Instantiate(Resources.Load("effect/BulletLine"), m_flash.transform.position, m_flash.transform.rotation) as GameObject;
            m_line.transform.parent = m_flash.transform;
        }
        m_line.SetActive(false);
    }

    public void Fire()
    {
        // With a zero delay the sound plays at once; otherwise TimerUtil schedules it.
        if (SoundFireDelay == 0f)
        {
            PlayFireSound();
        }
        else
        {
            TimerUtil.In(SoundFireDelay, PlayFireSound);
        }

        if (ProjectileSpawnDelay == 0f)
        {
            SpawnProjectiles();
        }
        else
        {
            TimerUtil.In(ProjectileSpawnDelay, SpawnProjectiles);
        }
    }

    protected virtual void PlayFireSound()
    {
        if (m_weaponData != null)
            AudioMusicManager.Play3DEffectByID(m_weaponData.sound_fire, audio, false);
    }

    protected virtual void SpawnProjectiles()
    {
        for (int i = 0; i < ProjectileCount; i++)
        {
            // Each projectile gets its own random rotation based on the flash rotation, so several
            // projectiles in one volley can diverge.
            Quaternion rotation = WeaponData.GetRandomRotation(m_weaponData, m_flash.transform.rotation);
            GameObject bullet;
            if (DamageInfo.IsEnemy(m_attackSource))
            {
                bullet = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMY_BULLET, m_flash.transform.position, rotation);
            }
            else
            {
                bullet = ResoucesLoading.Instance.Instantiate(ResoucesLoading.PLAYER_BULLET, m_flash.transform.position, rotation);
            }
            // The event is sent before the extra rotations below. DontRequireReceiver lets bullets
            // that have no handler pass without error.
            vp_TargetEvent<object, int>.Send(bullet, EventName.CREATE_BULLET, m_attackSource, m_attackCount, vp_TargetEventOptions.DontRequireReceiver);
            // Range(0, 360) with integer arguments gives a whole-degree roll from 0 to 359. The
            // yaw spread that follows is zero unless ProjectileSpread is set.
            bullet.transform.Rotate(0f, 0f, UnityEngine.Random.Range(0, 360));
            bullet.transform.Rotate(0f, UnityEngine.Random.Range(-ProjectileSpread, ProjectileSpread), 0f);

            // The trace line is shown once per volley, for the first projectile only.
            if (i == 0)
            {
                ShowInstantBulletPrefab();
            }
        }
    }

    protected virtual void ShowInstantBulletPrefab()
    {
        // Skipped while the line is still active, so a new volley does not restart a line that is
        // still showing.
        if (m_line && !m_line.activeSelf)
        {
            RaycastHit hit;
            Ray ray = new Ray(transform.position, transform.forward);
            // The ray starts at this transform, not at the flash, and reaches 600 units against
            // the bullet-blocker layers. On a hit, the end sent is the hit object's position
            // rather than the hit point.
            bool hitResult = Physics.Raycast(ray, out hit, 600f, Layers.Mask.BulletBlockers);

            m_line.SetActive(true);

            m_line.transform.position = m_flash.transform.position;
            m_line.transform.rotation = m_flash.transform.rotation;
            if (hitResult)
            {
                vp_TargetEvent<Vector3>.Send(m_line, EventName.PROJECTEND, hit.collider.gameObject.transform.position, vp_TargetEventOptions.DontRequireReceiver);
            }
        }
    }

    public void ShowEffect(int attackCount)
    {
        // Stored first so that bullets spawned later carry this count. Then whichever of the flash
        // and laser exists is triggered.
        m_attackCount = attackCount;
        if (m_flash)
        {
            m_flash.Shoot(m_attackCount);
        }
        if (m_laser)
        {
            m_laser.Shoot(m_attackCount);
        }
    }

    public void ShowLaser(int _show)
    {
        m_attackCount = _show;

        if (m_laser)
        {
            m_laser.Shoot(m_attackCount);
        }
    }

    public void ShowFireEffect(int _show)
    {
        m_attackCount = _show;
        if (m_flash)
        {
            m_flash.Shoot(m_attackCount);
        }
    }
}

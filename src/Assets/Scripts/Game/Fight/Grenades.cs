/*
 * Keeps a grenade pinned to a hand until it is thrown, then flies it to a target and sets off an
 * explosion after a fuse delay. initGrenades must run first: it stores the hand and transform and
 * starts KeepOnHand. KeepOnHand reads both every frame until m_IsThrow turns true. ThrowGrenades
 * moves the root in a straight line while a tween sequence lifts and drops the child core, which
 * gives the arc. When that sequence completes, CleanUp picks a delay from the damage type and game
 * mode, and may spawn a warning marker. DoExplosion then sends the explosion event and
 * OnDestroyByCustom removes the grenade and its marker.
 */
using DG.Tweening;
using UnityEngine;

public class Grenades : MonoBehaviour
{
    /// <summary>
    /// Vertical rise of the core, reset to 2 on each throw; with lobTime 1.2 the core climbs 2
    /// units over 0.6 s and falls back over the next 0.6 s.
    /// </summary>
    private float lobHeight = 2.0f;
    private float lobTime = 1.2f;

    /// <summary>
    /// First child that carries the up-and-down offset while the root moves linearly; its position
    /// is where warning markers spawn.
    /// </summary>
    private Transform m_core;

    private GameObject rightHand;
    private Transform m_transform;
    private Vector3 m_midPoint;
    /// <summary>
    /// Set to true on throw, which ends the KeepOnHand loop.
    /// </summary>
    public bool m_IsThrow = false;
    /// <summary>
    /// Fuse delay in seconds, chosen in CleanUp before DoExplosion is scheduled.
    /// </summary>
    public float m_explodeTime;

    private DamageInfo.DamageType m_damageType;
    /// <summary>
    /// Warning marker spawned at landing, removed and cleared in OnDestroyByCustom.
    /// </summary>
    private Transform m_waringground;

    private void Awake()
    {
        // Needs at least one child; the throw tween and the landing position both use it.
        m_core =transform.GetChild(0);
    }

    // Use this for initialization
    public void Start()
    {
        // Takes the first GrenadesTail, including inactive ones, and switches its effect off until
        // a throw; with no such child the index throws.
        m_tail = GetComponentsInChildren<GrenadesTail>(true)[0];
        m_tail.Fire(false);
    }

    private GrenadesTail m_tail;

    /// <summary>
    /// Resets per-throw state so an instance can be reused; rightHand is only set when still null,
    /// so the first hand given stays for later calls. Always returns true.
    /// </summary>
    public bool initGrenades(
        GameObject _rightHand,
        DamageInfo.DamageType damageType,
        ItemUseData data, object attackSource)
    {
        m_damageType = damageType;
        m_midPoint = new Vector3(0, 3F, 0);
        m_transform = transform;
        m_IsThrow = false;
        if (rightHand == null)
        {
            rightHand = _rightHand;
        }
        m_itemData = data;
        m_attackSource = attackSource;
        // Must come after m_transform and rightHand are set, since the coroutine it starts reads
        // both.
        OnHand();
        return true;
    }

    public void ThrowGrenades(Vector3 _value)
    {
        ThrowGrenades(_value, m_midPoint);
    }

    private ItemUseData m_itemData;
    private object m_attackSource;

    /// <summary>
    /// Detaches the grenade, starts the tail and fly sound, then runs two tweens side by side: the
    /// root moves linearly to _value over lobTime, and the core adds +lobHeight then -lobHeight,
    /// for no net vertical change. CleanUp fires when the core sequence ends, at the same moment
    /// the root arrives.
    /// </summary>
    public void ThrowGrenades(Vector3 _value, Vector3 _hight)
    {
        ResoucesLoading.Instance.RestParent(transform);
        // Covers a throw that happens before Start has cached the tail.
        if (m_tail == null)
        {
            m_tail = GetComponentsInChildren<GrenadesTail>(true)[0];
        }
        m_tail.Fire(true);
        AudioMusicManager.PlayEffectByID("fight_grenade_fly", audio);

        m_midPoint = _hight;
        lobHeight = 2;
        // Stops the hand-following coroutine on its next frame, so it no longer pulls the grenade
        // back while the tween moves it.
        m_IsThrow = true;
        DOTween.Sequence().
                Append(m_core.DOBlendableMoveBy(new Vector3(0, lobHeight, 0), lobTime / 2).SetEase(Ease.OutQuad)).
                Append(m_core.DOBlendableMoveBy(new Vector3(0, -lobHeight, 0), lobTime / 2).SetEase(Ease.InCubic)).
                OnComplete(CleanUp);
        transform.DOMove(_value, lobTime).SetEase(Ease.Linear);

        // Robots near the landing point, within 2.5, are warned as soon as the throw starts, not
        // on impact.
        if (GlobalLevelData.Instance.IsRobotMode())
        {
            CoversManager.Instance.WarnningRobots(_value, 2.5f);
        }
    }

    public void OnDestroyByCustom()
    {
        m_tail.Fire(false);
        ResoucesLoading.Instance.Remove(transform);
        // Clearing the field means a second call will not try to remove the marker again.
        if (m_waringground)
        {
            ResoucesLoading.Instance.Remove(m_waringground);
            m_waringground = null;
        }
    }

    /// <summary>
    /// Example: PlayerExplosion in PvP waits 2 s with no marker; in PUBG it waits 2 s with a marker
    /// and countdown sound; in other modes it waits 0.1 s. Flash and smoke spawn a marker and wait
    /// 0. An unmatched type logs a warning and keeps the previous m_explodeTime.
    /// </summary>
    private void CleanUp()
    {
        switch (m_damageType)
        {
            case DamageInfo.DamageType.EnemyFlash:
            case DamageInfo.DamageType.EnemySmog:
                Vector3 position = m_core.transform.position;
                m_waringground = ResoucesLoading.Instance.Instantiate(ResoucesLoading.GRENADE_WARNING_RED,
                    position).transform;
                m_explodeTime = 0;
                break;
            case DamageInfo.DamageType.PartnerExplosion:
            case DamageInfo.DamageType.PlayerExplosion:
                if (GlobalLevelData.Instance.IsPvp())
                {
                    m_explodeTime = 2;
                }
                else if (GlobalLevelData.Instance.IsPUBG())
                {
                    Vector3 position2 = m_core.transform.position;
                    m_waringground = ResoucesLoading.Instance.
                        Instantiate(ResoucesLoading.GRENADE_WARNING_RED,
                            position2).transform;
                    m_explodeTime =2;
                    AudioMusicManager.Play3DEffectByID(
                                    "fight_grenade_countdown", audio, false);
                }
                else
                {
                    m_explodeTime = 0.1f;
                }
                break;
            case  DamageInfo.DamageType.EnemyExplosion:
                Vector3 position3 = m_core.transform.position;
                m_waringground = ResoucesLoading.Instance.
                    Instantiate(ResoucesLoading.GRENADE_WARNING_RED,
                        position3).transform;
                m_explodeTime = 2;
                AudioMusicManager.Play3DEffectByID(
                                "fight_grenade_countdown", audio, false);
                break;

            default:  
                LogSystem.Logger.LogWarning("not SetOwner");
                break;
        }
        // Reached on every branch, so an explosion is always scheduled after landing.
        TimerUtil.In(m_explodeTime, DoExplosion);
    }

    /// <summary>
    /// ROBOT_EXPLOSION_CREATE carries the attack source as a third argument and EXPLOSION_CREATE
    /// does not; which one is sent depends on the damage type and mode. No receiver is required for
    /// either.
    /// </summary>
    private void DoExplosion()
    {
        switch (m_damageType)
        {
            case DamageInfo.DamageType.EnemyFlash:
            case DamageInfo.DamageType.EnemySmog:
                vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(gameObject, EventName.EXPLOSION_CREATE,
                    m_damageType, m_itemData, vp_TargetEventOptions.DontRequireReceiver);
                break;
            case DamageInfo.DamageType.PartnerExplosion:
                vp_TargetEvent<DamageInfo.DamageType, ItemUseData,object>.Send(gameObject, EventName.ROBOT_EXPLOSION_CREATE,
                   m_damageType, m_itemData,m_attackSource, vp_TargetEventOptions.DontRequireReceiver);
                break;
            case DamageInfo.DamageType.PlayerExplosion:
                // If the core no longer exists, a player grenade sends no event and only removes
                // itself.
                if (m_core)
                {
                    if (GlobalLevelData.Instance.IsRobotMode())
                    {
                        vp_TargetEvent<DamageInfo.DamageType, ItemUseData, object>.Send(gameObject, EventName.ROBOT_EXPLOSION_CREATE,
                        m_damageType, m_itemData, m_attackSource, vp_TargetEventOptions.DontRequireReceiver);
                    }
                    else
                    {
                        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(gameObject, EventName.EXPLOSION_CREATE,
                       m_damageType, m_itemData, vp_TargetEventOptions.DontRequireReceiver);
                    }
                   
                    vp_GlobalEvent.Send(EventName.GRENADERBOOM);
                }
                else
                {
                    ResoucesLoading.Instance.Remove(transform);
                }
                break;            
            case DamageInfo.DamageType.EnemyExplosion:
                if (GlobalLevelData.Instance.IsPvp())
                {
                    vp_TargetEvent<DamageInfo.DamageType, ItemUseData, object>.Send(gameObject, EventName.ROBOT_EXPLOSION_CREATE,
                        m_damageType, m_itemData, m_attackSource, vp_TargetEventOptions.DontRequireReceiver);
                }
                else
                {
                    vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(gameObject, EventName.EXPLOSION_CREATE,
                        m_damageType, m_itemData, vp_TargetEventOptions.DontRequireReceiver);
                }
               
                break;
            

            default:
                LogSystem.Logger.LogWarning("not SetOwner");
                break;
        }

        // Runs after the switch for every damage type.
        OnDestroyByCustom();
    }

    private void OnHand()
    {
        m_IsThrow = false;
        if (gameObject.activeSelf)
        {
            StartCoroutine("KeepOnHand", 10f);
        }
    }

    /// <summary>
    /// Each frame, after the first yield, places the grenade 0.11 units below the hand along the
    /// grenade's own up axis.
    /// </summary>
    private System.Collections.IEnumerator KeepOnHand()
    {
        while (!m_IsThrow)
        {
            yield return null;
            m_transform.position = rightHand.transform.position - m_transform.up * 0.11f;
        }
    }
}

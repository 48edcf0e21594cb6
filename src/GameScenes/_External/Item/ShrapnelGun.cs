/*
 * Holds one projectile and a muzzle effect for a hand-held launcher. InitShrapnelGun attaches the
 * gun to the right hand, creates the effect once and spawns a projectile model chosen by damage
 * type. It tells that projectile its type and item data through CREATE_RPG. FireShrapnel sends
 * RPG_FIRE toward a target, marks the shot as out and hides the effect 0.2 s later.
 * ShrapnelDestoryByCustom hides the gun and, if no shot went out, hands the projectile back to the
 * loader.
 */
using UnityEngine;
using static GameDefine;

public class ShrapnelGun : MonoBehaviour {

	private GameObject m_rightHand;

    public bool m_IsFire = false;

    private GameObject m_fireEf;

    GameObject m_ShrapnelProjectile;

    /// <summary>
    /// FireShrapnel sets this; once it is true, ShrapnelDestoryByCustom leaves the projectile alone
    /// instead of removing it.
    /// </summary>
    public bool m_IsShrapnelFireOut = false;

    ItemUseData m_itemData;

    DamageInfo.DamageType m_damageType;

    private void Awake()
    {
        Init();
    }

    public void Init()
    {
        transform.localPosition = new Vector3(0, 0, 0);
        transform.localRotation = Quaternion.Euler(new Vector3(90, 90, 0));
    }

    private void OnDestroy()
    {
    }

	void Start () {
	}

    public void InitShrapnelGun(GameObject righthand, DamageInfo.DamageType dt, ItemUseData data)
    {
        this.m_itemData = data;
        // Reset so a reused gun starts with an unfired projectile.
        m_IsShrapnelFireOut = false;
        if (righthand != null)
        {
            m_rightHand = righthand;

            transform.parent = m_rightHand.transform;
            transform.localScale = Vector3.one*0.8f;

            // The effect is created once and reused by later inits; it stays hidden until a shot.
            if (m_fireEf == null)
            {
              m_fireEf = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ROCKET_FIREEF, transform.position, transform.rotation);
              m_fireEf.transform.SetParent(transform);
            }
            m_fireEf.gameObject.SetActive(false);
        }
        else
        {
            LogSystem.Logger.LogWarning("_righthand is null");
        }

        string model = null;
        // Only enemy and player explosions map to a model. Any other type leaves model null, so no
        // projectile spawns and FireShrapnel only marks the shot out.
        switch(dt)
        {
            case DamageInfo.DamageType.EnemyExplosion:
                  model = ResoucesLoading.SHRAPNEL_ENEMY;
                break;
            case DamageInfo.DamageType.PlayerExplosion:
                model = ResoucesLoading.RPG_PRO;
                break;
        }
        if (model != null)
        {
            m_ShrapnelProjectile = ResoucesLoading.Instance.Instantiate(model);
            m_ShrapnelProjectile.SetActive(true);
            m_ShrapnelProjectile.transform.SetParent(this.transform);
            m_ShrapnelProjectile.transform.position = transform.position;
            m_ShrapnelProjectile.transform.rotation = transform.rotation;

            // DontRequireReceiver lets the send go through even when the model has no CREATE_RPG
            // listener.
            vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(m_ShrapnelProjectile, EventName.CREATE_RPG, dt, m_itemData, vp_TargetEventOptions.DontRequireReceiver);
            m_fireEf.transform.position = m_ShrapnelProjectile.transform.position;
            m_fireEf.transform.rotation = m_ShrapnelProjectile.transform.rotation;
        }
     }

    public void FireShrapnel(Vector3 target)
    {
        // A zero vector means no target was given, so the sight point is fetched instead; a real
        // target at the world origin is handled the same way.
        if (target.Equals(Vector3.zero))
        {
            target = vp_GlobalEventReturn<Vector3>.Send(EventName.GETSIGHTPOINT);
        }
        if (m_ShrapnelProjectile != null)
        {
            PlayFireEf(true);
            vp_TargetEvent<Vector3>.Send(m_ShrapnelProjectile, EventName.RPG_FIRE, target, vp_TargetEventOptions.DontRequireReceiver);
        }
        m_IsShrapnelFireOut = true;
        // The muzzle effect stays visible for 0.2 s after the shot.
        TimerUtil.In(0.2f, new TimerUtil.Callback(SetActiveFale));
    }
    private void PlayFireEf(object _fire)
    {
        // The argument is unboxed, so callers must pass a bool.
        bool fire = (bool)_fire;
        m_fireEf.SetActive(fire);
    }

    public void SetActiveFale()
    {
        PlayFireEf(false);
     }

    public void ShrapnelDestoryByCustom()
    {
        if (!m_IsShrapnelFireOut)
        {
            RemoveProjectile();
        }
        SetActiveFale();
        gameObject.SetActive(false);
        // Cleared after hiding, so the next init or destroy treats the projectile as unfired.
        m_IsShrapnelFireOut = false;
    }

    public void RemoveProjectile()
    {
        if (m_ShrapnelProjectile != null)
        {
            ResoucesLoading.Instance.Remove(m_ShrapnelProjectile.transform);
            // Clearing the reference makes repeat calls do nothing.
            m_ShrapnelProjectile = null;
        }

    }
}

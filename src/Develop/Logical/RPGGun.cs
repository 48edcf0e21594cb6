/*
 * Mounts a rocket launcher on a hand, gives it one loaded projectile and launches that projectile
 * on request. initRPG must run first. It parents the launcher to the hand, creates a hidden muzzle
 * effect and picks a projectile prefab by damage type. It then instantiates the projectile under
 * the launcher and passes it the damage type, item data and attack source through a CREATE_RPG
 * event. FireRPG sends the target through RPG_FIRE and shows the muzzle effect for 0.2 seconds. In
 * a boss level while riding, the projectile's first child is kept in a "Bullet" cache owned by
 * BossCLGGameMgr, and every removal path hides that child.
 */
using UnityEngine;
using LogSystem;
using System;

public class RPGGun : MonoBehaviour
{
    GameObject m_rightHand;
    public bool m_IsFire;
    GameObject m_fireEf;
    GameObject m_rpgProjectile;

    /// <summary>
    /// Set by FireRPG and cleared by initRPG and RPGDestoryByCustom; while it is false,
    /// RPGDestoryByCustom also removes the unfired projectile.
    /// </summary>
    public bool m_IsRPGFireOut = false;
    ItemUseData m_itemData;

    DamageInfo.DamageType m_damageType;
    object m_attackSource;

    /// <summary>
    /// Runs once before the first Update: it moves the launcher to its parent's origin and tilts it
    /// 90 degrees about X.
    /// </summary>
    void Start()
    {
        transform.position = new Vector3(0, 0, 0);
        transform.localPosition = new Vector3(0, 0, 0);
        transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
    }

    public void initRPG(GameObject righthand, DamageInfo.DamageType dt, ItemUseData data, object attackSource)
    {
        m_attackSource = attackSource;
        m_itemData = data;

        m_IsRPGFireOut = false;
        if (righthand != null)
        {
            m_rightHand = righthand;
            transform.parent = m_rightHand.transform;
            transform.localScale = Vector3.one * 0.8f;
            // The muzzle effect is created once per launcher and reused by later initRPG calls; it
            // stays hidden until FireRPG shows it.
            if(m_fireEf == null)
            {
                m_fireEf = GameObject.Instantiate(Resources.Load("effect/ef_huojiantong_qiangkou01") as GameObject) as GameObject;
                m_fireEf.transform.SetParent(this.transform);
            }
            
            m_fireEf.gameObject.SetActive(false);
        }
        else
        {
            Logger.LogWarning("_righthand is null");
        }

        string projectilename = null;
        // Only EnemyExplosion uses the enemy prefab, and only Player and Partner explosions use
        // the player prefab; any other type creates no projectile and keeps the previous one.
        switch (dt)
        {
            case DamageInfo.DamageType.EnemyExplosion:
                projectilename = ResoucesLoading.RPG_PRO_ENEMY;
                break;
            case DamageInfo.DamageType.PlayerExplosion:
            case DamageInfo.DamageType.PartnerExplosion:
                projectilename = ResoucesLoading.RPG_PRO;
                break;
            default:
                break;
        }
        if (projectilename != null)
        {
            // Before a new projectile replaces the old one, the old one's cached child is hidden
            // and the "Bullet" cache entry is dropped.
            if (m_rpgProjectile && GlobalLevelData.Instance.IsBossCLG() && PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Ride)
            {
                GameObject go = m_rpgProjectile.transform.GetChild(0).gameObject;
                go.SetActive(false);
                BossCLGGameMgr.Instance.RemoveFormCache("Bullet");
            }
            m_rpgProjectile = GameObject.Instantiate(Resources.Load("items/" + projectilename) as GameObject) as GameObject;
            if (GlobalLevelData.Instance.IsBossCLG() && PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Ride)
            {
                GameObject go = m_rpgProjectile.transform.GetChild(0).gameObject;
                BossCLGGameMgr.Instance.AddToCache("Bullet", go);
            }
            m_rpgProjectile.SetActive(true);
            m_rpgProjectile.transform.SetParent(this.transform);
            m_rpgProjectile.transform.position = this.transform.position;
            m_rpgProjectile.transform.rotation = this.transform.rotation;
            // This local offset is applied after the world position is copied, so the projectile
            // ends up at this fixed point in launcher space.
            m_rpgProjectile.transform.localPosition = new Vector3(-0.008f, 0.123f, -0.243f);
            // The projectile registers for this event in its Awake, which runs during Instantiate,
            // so it is already listening here.
            vp_TargetEvent<DamageInfo.DamageType, ItemUseData, object>.Send(m_rpgProjectile, EventName.CREATE_RPG, dt, m_itemData, m_attackSource);
            m_fireEf.transform.position = m_rpgProjectile.transform.position;
            m_fireEf.transform.rotation = m_rpgProjectile.transform.rotation;
        }
    }

    public void ResetRPGGunPos()
    {
        transform.localPosition = Vector3.zero;
        m_fireEf.transform.localPosition = Vector3.zero;
    }

    public void ResetProjectPos()
    {
        m_rpgProjectile.transform.localPosition = Vector3.zero;
    }

    public void SetflySpeed(float speed)
    {
        if(m_rpgProjectile != null)
        {
            RPGProjectile pro = m_rpgProjectile.GetComponent<RPGProjectile>();
            if(pro != null)
            {
                pro.Speed = speed;
            }
        }
    }
    
    void PlayFireEf(object fire)
    {
        bool isFire = (bool)fire;
        if (!m_fireEf)
        {
            return ;
        }
        m_fireEf.SetActive(isFire);
    }

    public void FireRPG(Vector3 target)
    {
        // A zero vector means no target was given, so the global GETSIGHTPOINT event supplies the
        // aim point instead.
        if(target.Equals(Vector3.zero))
        {
            target = vp_GlobalEventReturn<Vector3>.Send(EventName.GETSIGHTPOINT);
        }
        if(m_rpgProjectile)
        {
            PlayFireEf(true);
            vp_TargetEvent<Vector3>.Send(m_rpgProjectile, EventName.RPG_FIRE, target);
        }
        // The shot is marked out even when there is no projectile, so a later RPGDestoryByCustom
        // will not call RemoveProjectile.
        m_IsRPGFireOut = true;
        TimerUtil.In(0.2f, SetActiveFale);
    }

    public void SetActiveFale()
    {
        PlayFireEf(false);
    }

    public void RPGDestoryByCustom()
    {
        if (m_rpgProjectile != null)
        {
            if (GlobalLevelData.Instance.IsBossCLG() && PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Ride)
            {
                GameObject go = m_rpgProjectile.transform.GetChild(0).gameObject;
                go.SetActive(false);
            }
        }
        // GRENADERBOOM is broadcast every time, whether or not a projectile exists.
        vp_GlobalEvent.Send(EventName.GRENADERBOOM);
        if (!m_IsRPGFireOut)
        {            
            // Only an unfired projectile is removed with the launcher; a fired one is left to fly
            // and explode by itself.
            RemoveProjectile();
        }
        SetActiveFale();
        this.gameObject.SetActive(false);
        m_IsRPGFireOut = false;
    }

    public void RemoveProjectile()
    {
        if (m_rpgProjectile != null)
        {
            if (GlobalLevelData.Instance.IsBossCLG() && PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Ride)
            {
                GameObject go = m_rpgProjectile.transform.GetChild(0).gameObject;
                go.SetActive(false);
            }
            // The field is cleared after removal, so repeated calls do nothing.
            ResoucesLoading.Instance.Remove(m_rpgProjectile.transform);
            m_rpgProjectile = null;
        }
    }

}

/*
 * Fires one hit-scan bullet when CREATE_BULLET arrives with a source and attack count. DoHit picks
 * a damage type and layer mask from the source kind and game mode, then runs one point attack
 * along the bullet's facing. The bullet then becomes the impact decal, or deactivates on a miss.
 * Every path hands the object to DecalManager. PlayEffect is also reachable through
 * SHOW_BULLETEFFECT on the transform. The attack count thins out impact effects and sounds.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class HitScanBullet : MonoBehaviour
{
    /// <summary>
    /// Maximum distance of the point attack.
    /// </summary>
    public float m_range = 200f;
    /// <summary>
    /// Stays -1 until SetDmp; read modulo 5 and 10. Example: counts 0 and 5 spawn ground effects
    /// and 1–4 don't; a negative remainder such as -1 % 5 = -1 also passes the &lt;= 0 test.
    /// </summary>
    private int m_attackCount = -1;

    protected Transform m_Transform;
    protected Renderer m_Renderer;

    protected bool m_Initialized;
    public int[] NoDecalOnTheseLayers;
    private object m_attackSource;

    private int m_hitScan;
    private WeaponData m_weapon;

    private void Awake()
    {
        vp_TargetEvent<object, int>.Register(gameObject, EventName.CREATE_BULLET, SetDmp);
        m_Transform = transform;
        m_Renderer = GetComponent<Renderer>();
        vp_TargetEvent<DamageInfo>.Register(transform, EventName.SHOW_BULLETEFFECT, PlayEffect);
    }

    private void SetDmp(object attackSource, int attackCount)
    {
        m_attackSource = attackSource;
        m_attackCount = attackCount;
        m_Initialized = true;
        DoHit();
    }

    //攻击
    private void DoHit()
    {
        DamageInfo.DamageType wpn_DamageType;

        // A source that is none of enemy, player or partner is treated as a partner bullet.
        if (DamageInfo.IsEnemy(m_attackSource))
        {
            wpn_DamageType = DamageInfo.DamageType.EnemyBullet;
        }
        else if (DamageInfo.IsPlayer(m_attackSource))
        {
            wpn_DamageType = DamageInfo.DamageType.PlayerBullet;
        }
        else if (DamageInfo.IsPartner(m_attackSource) || DamageInfo.IsPvpPartner(m_attackSource))
        {
            wpn_DamageType = DamageInfo.DamageType.PartnerBullet;
        }
        else
        {
            wpn_DamageType = DamageInfo.DamageType.PartnerBullet;
        }

        int mask;
        // Example: an enemy bullet in PvE uses RobotBlockers; a non-enemy bullet in PUBG uses
        // BulletBlockers.
        if (DamageInfo.IsEnemy(m_attackSource))
        {
            if (GlobalLevelData.Instance.IsPve())
            {
                mask = Layers.Mask.RobotBlockers;
            }
            else if (GlobalLevelData.Instance.IsPvp())
            {
                mask = Layers.Mask.BulletBlockers;
            }
            else
            {
                mask = Layers.Mask.EnemyBlockers;
            }
        }
        else
        {
            if (GlobalLevelData.Instance.IsPvp() || GlobalLevelData.Instance.IsPUBG())
            {
                mask = Layers.Mask.BulletBlockers;
            }
            else
            {
                mask = Layers.Mask.PlayerBlockers;
            }
        }
        if (DamageInfo.IsEnemy(m_attackSource))
        {
			EnemyModel em = (EnemyModel)m_attackSource;
			if (null != em)
			{
				// When GuidFire is not "-1", the mask becomes the Police layer only and the bullet
				// turns to face the player's hit point before the attack.
				if (!"-1".Equals(em.GuidFire))
				{
					mask = 1 << Layers.Police;
					PlayerData playerControl = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
					HitPoint targetHit = playerControl.HitPoint;
					base.transform.LookAt(targetHit.transform);
				}
			}
            
        }

        DamageInfo damage = new DamageInfo(m_attackSource, wpn_DamageType, transform, 0f);
        // Fills damage.Hit when something within m_range is struck.
        BattleUtil.AttackOnePoint(damage, m_range, mask);
        if (damage.Hit != null)
        {
            // A collider with no damage root gets a surface effect; a character-layer hit only
            // hides the renderer here, with no effect spawned.
            GameObject rootHit =  ColliderCache.Instance.GetRootDamages(damage.Hit.hit.gameObject);
            if (rootHit == null)
            {
                PlayEffect(damage);
            }
            else if (damage.Hit.hit.gameObject.layer == Layers.Police
                || damage.Hit.hit.gameObject.layer == Layers.People
                || damage.Hit.hit.gameObject.layer == Layers.Enemy
                || damage.Hit.hit.gameObject.layer == Layers.Partner)
            {
                m_Transform.renderer.enabled = false;
            }
        }
        else
        {
            // A miss deactivates the bullet, but it is still registered with DecalManager below.
            gameObject.SetActive(false);
        }
        DecalManager.Instance.Add(gameObject);
    }

    //播放命中特效
    private void PlayEffect(DamageInfo damage)
    {
        m_Transform.position = damage.Hit.hit_pos;
        m_Transform.rotation = Quaternion.LookRotation(damage.Hit.hit_normal);

        if (damage.Hit.hit.transform.lossyScale == Vector3.one)
        {
            m_Transform.Rotate(Vector3.forward, Random.Range(0, 360), Space.World);
        }
        int layer = damage.Hit.hit.gameObject.layer;

        if (layer == Layers.Enemy
            || layer == Layers.Police
            || layer == Layers.Partner)
        {
            m_Transform.renderer.enabled = false;
        }
        //玩家和路人命中人体的特效                    
        if (layer == Layers.Police)
        {
			m_Transform.renderer.enabled = false;
        }
        else if (layer == Layers.Enemy || layer == Layers.People || layer == Layers.Partner)
        {
            // Character hits forward the hit transform to the root object's ENEMY_HIT_EFFECT
            // handler.
            GameObject hitRoot = ColliderCache.
                    Instance.GetRootDamages(damage.Hit.hit.gameObject);
            vp_TargetEvent<Transform>.Send(hitRoot, EventName.ENEMY_HIT_EFFECT,
                damage.Hit.hit.transform, vp_TargetEventOptions.DontRequireReceiver);
        }
        else if (layer == Layers.Sand)
        {
            if (m_attackCount % 5 <= 0)
            {
                GameObject go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.EF_SHADAI,
                    m_Transform.position, m_Transform.rotation);
                DecalManager.Instance.AddEffect(go);
            }
        }
        else if (layer == Layers.DropDown)
        {
            GameObject go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.EF_DROPDOWNHURT,
                m_Transform.position, m_Transform.rotation);
            DecalManager.Instance.AddEffect(go);
        }
        else
        {
            if (m_attackCount % 5 <= 0)
            {
                GameObject go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.EF_DIMIAN,
                    m_Transform.position, m_Transform.rotation);
                DecalManager.Instance.AddEffect(go);
            }
        }
        if (DamageInfo.IsPlayer(m_attackSource) && m_attackSource != null)
        {
            PlayerData pd = (PlayerData)m_attackSource;
            //添加枪械自己特效.
            HeroWeaponData heroweapondata = pd.WeaponData;
            string bullethitpfb = heroweapondata.wpn_Mesh_effect;
            // A player's weapon adds its own impact effect unless its effect name is "-1".
            if (bullethitpfb != "-1")
            {
                GameObject go = ResoucesLoading.Instance.Instantiate(bullethitpfb,
                    m_Transform.position, m_Transform.rotation);
                DecalManager.Instance.AddEffect(go);
            }
        }       
        // Police body-impact sound plays only when the count is a multiple of 10, while Enemy and
        // Partner hits play it every time.
        if (damage.Hit.hit.gameObject.layer == Layers.Police)
        {            
            if(m_attackCount % 10 <= 0)
            {
				AudioMusicManager.Play3DEffectByID("Bullet_BodyImpact", audio, false);
            }            
        }
        else if (damage.Hit.hit.gameObject.layer == Layers.Enemy 
            || damage.Hit.hit.gameObject.layer == Layers.Partner)
        {
			AudioMusicManager.Play3DEffectByID("Bullet_BodyImpact", audio, false);
        }
    }

    private void OnDestroy()
    {
        vp_TargetEvent<object, int>.Unregister(gameObject, EventName.CREATE_BULLET, SetDmp);
        vp_TargetEvent<DamageInfo>.Unregister(transform, EventName.SHOW_BULLETEFFECT, PlayEffect);
    }
}

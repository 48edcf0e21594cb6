/*
 * Turns an explosion request into area damage, a visual effect and a sound. Two target events
 * registered on this GameObject in Awake lead to Create or RobotCreate, and both run SetData and
 * then DoExplode, so damage, radius and item data are always filled before the blast uses them.
 * DoExplode chooses an effect by item type, chooses a layer mask by damage type and game mode, and
 * hands the damage to BattleUtil.AttackMulti. The spawned effect is cleared later by a timer
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class Explosion : MonoBehaviour
{

    public GameObject m_bombEffectSource;
    GameObject bombEffect;//爆炸特效
    [SerializeField]
    float m_damageF = 1000;//伤害值
    float m_Radius = 5;//爆炸半径
    DamageInfo.DamageType m_ExplosionType;

    Quaternion m_rotation = Quaternion.Euler(270, 0, 0);
    ItemUseData m_itemData;
    object m_attackSource;

    void Awake()
    {
        // Listeners are registered on this GameObject, so only sends aimed at this object trigger
        // an explosion; OnDestroy must unregister the same delegates.
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Register(gameObject, EventName.EXPLOSION_CREATE, Create);

        vp_TargetEvent<DamageInfo.DamageType, ItemUseData, object>.Register(gameObject, EventName.ROBOT_EXPLOSION_CREATE, RobotCreate);
    }

    void OnDestroy()
    {
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Unregister(gameObject, EventName.EXPLOSION_CREATE, Create);

        vp_TargetEvent<DamageInfo.DamageType, ItemUseData, object>.Unregister(gameObject, EventName.ROBOT_EXPLOSION_CREATE, RobotCreate);
    }
    void Create(DamageInfo.DamageType t, ItemUseData itemData)
    {
        SetData(t, itemData);

        DoExplode();
    }

    /// <summary>
    /// Fills the per-blast fields in a fixed order; each later mode check overwrites the damage set
    /// before it, so the last matching rule wins.
    /// </summary>
    void SetData(DamageInfo.DamageType t, ItemUseData itemData)
    {
        m_ExplosionType = t;

        m_itemData = itemData;

        // PUBG ignores the item's configured range and uses a fixed radius of 4.
        if (GlobalLevelData.Instance.IsPUBG())
        {
            m_Radius = 4;
        }
        else
        {
            m_Radius = m_itemData.Item_range;
        }
        // Base damage is a random float between the item's lower and upper bounds, scaled by
        // AddFactor; for example, bounds 100 to 200 and factor 1.5 give 150 to 300.
        m_damageF = Random.Range((float)m_itemData.Item_damage_lower, (float)m_itemData.Item_damage_upper);

        m_damageF *= m_itemData.AddFactor;

        if (GlobalLevelData.Instance.IsPve() && t == DamageInfo.DamageType.PlayerExplosion)
        {
            m_damageF = pve_level_mode.Instance().getFloatById(PveManager.Instance.GetModeId(),
                "items_demage");
        }

        if (GlobalLevelData.Instance.IsBossCLG() && PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Ride 
            && t == DamageInfo.DamageType.PlayerExplosion)
        {
            // While riding in the boss mode, a player blast deals 2% of the current target's HP;
            // for example, 50000 HP gives 1000.
            m_damageF = BossCLGGameMgr.Instance.GetTarget().enemy_HP *0.02f;
        }

        if (GlobalLevelData.Instance.IsPvp())
        {
            // In PvP, every explosion type deals 30% of the PvP player HP; for example, 1000 HP
            // gives 300.
            m_damageF = (int)PvpManager.PvpPlayerHp * 0.3f;
        }

        if (GlobalLevelData.Instance.IsPUBG() && t == DamageInfo.DamageType.PartnerExplosion)
        {
            m_damageF = 10000;
        }
        if (GlobalLevelData.Instance.IsPUBG() && t == DamageInfo.DamageType.PlayerExplosion)
        {
            m_damageF = 10000;
        }
    }

    void RobotCreate(DamageInfo.DamageType t, ItemUseData itemData, object attackSource)
    {
        // Stored so DoExplode credits the damage to the robot's source instead of this component.
        m_attackSource = attackSource;

        SetData(t, itemData);
        DoExplode();
    }

    void DoExplode()//物理爆炸
    {

        // The effect lives 5 seconds by default; smoke keeps 10 so its cloud lasts longer.
        float delay = 5f;
        if (m_itemData.Item_type == ItemUseData.ItemType.Bomb)   //根据物体类型判断是否生成特效爆炸
        {
            bombEffect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.OIL_BOMB);
        }
        else if (m_itemData.Item_type == ItemUseData.ItemType.RPG && PlayerDataManager.GetInstance().m_gameState != GameDefine.E_GameState.E_Ride)
        {
            bombEffect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.RPG_BOMB);
        }
        else if (m_itemData.Item_type == ItemUseData.ItemType.RPG && PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Ride)
        {
            bombEffect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.RPG_BOMB_BLUE);
        }
        else if (m_itemData.Item_type == ItemUseData.ItemType.MutilRPG)
        {
            bombEffect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.OIL_BOMB);
        }
        else if (m_itemData.Item_type == ItemUseData.ItemType.BigBomb
               || m_itemData.Item_type == ItemUseData.ItemType.EscortRPG
            )
        {

        }
        else if (m_itemData.Item_type == ItemUseData.ItemType.EnemyClearBomb)
        {
            bombEffect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.AVATAR_BOMBEFFECT);
        }
        else if (m_itemData.Item_type == ItemUseData.ItemType.SmogBomb)
        {
            bombEffect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.SMOGBOMB);
            delay = 10f;
        }
        else if (m_itemData.Item_type == ItemUseData.ItemType.LuckFireworks)
        {
            // Fireworks send a global event instead of spawning an effect object.
            vp_GlobalEvent.Send(EventName.PLAY_HELICOPTER_FLASH);
        }
        else if (m_itemData.Item_type == ItemUseData.ItemType.ZombieBomb)
        {
            // The zombie effect comes from the inspector prefab, not from ResoucesLoading, so it
            // is destroyed directly later instead of being returned through Remove.
            bombEffect = GameObject.Instantiate(m_bombEffectSource) as GameObject;
        }
        else
        {
            bombEffect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.RPG_BOMB);
        }

        if (bombEffect != null)
        {
            bombEffect.transform.position = transform.position;
            bombEffect.transform.rotation = transform.rotation;
            // localRotation is set last, so the fixed Euler(270,0,0) orientation replaces the
            // rotation copied on the previous line.
            bombEffect.transform.localRotation = m_rotation;

            if (m_itemData.Item_type == ItemUseData.ItemType.ZombieBomb)
            {
                TimerUtil.In(delay, RealDisapear, bombEffect);
            }
            else if (bombEffect != null)
            {
                TimerUtil.In(delay, Disapear, bombEffect);
            }

        }

        // BulletBlockers is the fallback mask for any damage type not matched below.
        int layerMask = Layers.Mask.BulletBlockers;

        if (m_ExplosionType == DamageInfo.DamageType.PlayerExplosion)
        {
            CSVReader globalConfig = GlobalLevelData.Instance.GetLevelConfigData();
            string levelId = EnemyBornManager.Instance.GetLevelConfigId();

            // The level multiplier is applied after SetData's overrides, so a PvP player blast of
            // 300 with items_multiply 1.5 becomes 450; PUBG keeps its fixed 10000.
            float damageMultiply = globalConfig.getFloatById(levelId, "items_multiply");

            if (GlobalLevelData.Instance.IsPUBG())
            {
                m_damageF = m_damageF;

            }
            else
            {
                m_damageF *= damageMultiply;
            }

            if (GlobalLevelData.Instance.IsPvp())
            {
                layerMask = Layers.Mask.BulletBlockers;
            }
            else if (GlobalLevelData.Instance.IsPUBG())
            {
                layerMask = Layers.Mask.BulletBlockers;
            }
            else
            {
                layerMask = Layers.Mask.PlayerBlockers;
            }
        }
        else if (m_ExplosionType == DamageInfo.DamageType.EnemyExplosion)
        {
            if (GlobalLevelData.Instance.IsPve())
            {
                layerMask = Layers.Mask.RobotBlockers;
            }
            else if (GlobalLevelData.Instance.IsPvp())
            {
                layerMask = Layers.Mask.BulletBlockers;
            }
            else
            {
                layerMask = Layers.Mask.EnemyBlockers;
            }
        }
        else if (m_ExplosionType == DamageInfo.DamageType.PartnerExplosion)
        {
            if (GlobalLevelData.Instance.IsPvp())
            {
                layerMask = Layers.Mask.BulletBlockers;
            }
            else if (GlobalLevelData.Instance.IsPUBG())
            {
                layerMask = Layers.Mask.EnemyBlockers;
            }
            else
            {
                layerMask = Layers.Mask.PlayerBlockers;
            }
        }
        else if (m_ExplosionType == DamageInfo.DamageType.AllExplosion)
        {
            // Builds the mask by OR-ing single-layer bits, so the blast hits all four of these
            // layers.
            layerMask = 1 << Layers.Enemy | 1 << Layers.People | 1 << Layers.Police | 1 << Layers.Partner;
        }
        else if (m_ExplosionType == DamageInfo.DamageType.ZombieExplosion)
        {
            layerMask = 1 << Layers.People | 1 << Layers.Police | 1 << Layers.Partner;
        }
        else if (m_ExplosionType == DamageInfo.DamageType.OilExplosion)
        {
            layerMask = 1 << Layers.Enemy;
        }
        else if (m_ExplosionType == DamageInfo.DamageType.MineExplosion)
        {
            layerMask = Layers.Mask.BulletBlockers;
        }

        // Falls back to this component as the damage source when no robot source was stored.
        object _attackSource = m_attackSource == null ? (object)this : m_attackSource;

        DamageInfo info = new DamageInfo(_attackSource, m_ExplosionType, transform, m_damageF);
        BattleUtil.AttackMulti(info, m_Radius, layerMask, m_itemData);//造成伤害

        // Smoke and zombie effects play no explosion sound, and no sound plays when no effect
        // object exists to carry the AudioSource.
        if (bombEffect != null && m_itemData.Item_type != ItemUseData.ItemType.SmogBomb &&
            m_itemData.Item_type != ItemUseData.ItemType.ZombieBomb)
        {
            AudioMusicManager.Play3DEffectByID("fight_bomb", bombEffect.audio, false);

        }

    }

    /// <summary>
    /// Used only for the zombie effect, which was created with Instantiate and so is destroyed
    /// outright.
    /// </summary>
    void RealDisapear(System.Object bom)
    {
        GameObject m_bom = (GameObject)bom;
        GameObject.Destroy(m_bom);
    }
    /// <summary>
    /// Gives pooled or loaded effects back to ResoucesLoading by their transform instead of
    /// destroying them.
    /// </summary>
    void Disapear(System.Object bom)
    {
        if (bom != null)
        {
            GameObject m_bom = (GameObject)bom;
            ResoucesLoading.Instance.Remove(m_bom.transform);
        }
    }
}

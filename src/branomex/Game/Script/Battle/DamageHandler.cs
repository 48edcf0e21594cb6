/*
 * Applies incoming hits to a game object's health. Awake subscribes to targeted damage,
 * last-bullet-end and resurgence events, and Start and each resurgence reset health from the enemy
 * model or from player data fetched by global event. Damage first computes the amount in
 * GetDamage, which subtracts a per-body-part defense from the attack figures and writes the result
 * back into the DamageInfo. It then lowers health according to the layer of the struck collider,
 * and for enemy hits packs a MessageStu that is finished at once through DelaySend or, for certain
 * killing player bullets, passed out through global events. Die updates PVE kill and score tallies
 * and tells the enemy model it died.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using LogSystem;

public class DamageHandler : MonoBehaviour
{
    /// <summary>
    /// Defaults to 5 until RestBlood replaces it with the enemy's HP or the hero's current HP.
    /// </summary>
    float MaxHealth = 5f;
    /// <summary>
    /// Mirrors the enemy model's current HP after each enemy or People hit; other layers reduce it
    /// directly. Zero or less makes Damage ignore further hits.
    /// </summary>
    float m_CurrentHealth;

    private EnemyModel m_enemyModel;
    private PlayerData m_playerData;

    public void Awake()
    {
        // Each registration is tied to this game object and undone with the same name and handler
        // in OnDestroy.
        vp_TargetEvent<object>.Register(gameObject, EventName.LASTBULLETEND, EventLastbulletEnd);
        vp_TargetEvent<DamageInfo>.Register(gameObject, EventName.DAMAGE, Damage);
        vp_TargetEvent.Register(gameObject, EventName.RESURGENCE, RestBlood);
    }

    public void Start()
    {
        // Health is filled here and again on each RESURGENCE event.
        RestBlood();
    }

    private void RestBlood()
    {
        // Objects on neither layer below keep whatever MaxHealth already holds, which is 5 on the
        // first call.
        m_CurrentHealth = MaxHealth;

        if (gameObject.layer == Layers.Enemy)
        {
            m_enemyModel = GetComponent<EnemyModel>();
            MaxHealth = m_enemyModel.enemy_HP;
            m_CurrentHealth = MaxHealth;
        }

        else if (gameObject.layer == Layers.Police)
        {
            m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
            // The hero's current HP is truncated to a whole number, so 57.8 becomes 57.
            MaxHealth = (int)m_playerData.HeroData1.hero_cur_HP;
            m_CurrentHealth = MaxHealth;
        }
    }

    /// <summary>
    /// The invincibility and dead checks run before GetDamage, so a skipped hit never has its
    /// DamageF rewritten. The layer tested is that of the collider in damage.Hit, and it picks
    /// which branch runs.
    /// </summary>
    public virtual void Damage(DamageInfo damage)
    {
        int objlayer = damage.Hit.hit.gameObject.layer;
        if (objlayer == Layers.Enemy)
        {
            // Invincible or not yet loaded enemies take no damage at all.
            if (m_enemyModel.State == EnemyModel.E_ENEMY_STATE.Invincible || !m_enemyModel.Loaded)
            {
                return;
            }
        }

        // A dead object neither loses health nor reports hits here.
        if (m_CurrentHealth <= 0f)
        {
            return;
        }

        BattleUtil.AttackStu stu = new BattleUtil.AttackStu();
        // GetDamage overwrites damage.DamageF, so the sender's value is discarded and every later
        // read sees the computed figure.
        GetDamage(damage, stu);
        if (objlayer == Layers.People)
        {
            // In game mode 3 only player bullets and player explosions lower this health; other
            // types return after DamageF was already computed.
            if (GameModeManager.GameMode == 3 && !DamageInfo.IsHurtFromPlayer(damage.Type))
            {
                //计数器模式对敌人不会扣血
                return;
            }

            // HP is clamped at zero: 30 HP hit for 45 becomes 0, not -15.
            m_enemyModel.Enemy_CurrentHp = Mathf.Max(m_enemyModel.Enemy_CurrentHp - damage.DamageF, 0f);
            m_enemyModel.Enemy_CurrentHp = m_enemyModel.Enemy_CurrentHp;

            m_CurrentHealth = m_enemyModel.Enemy_CurrentHp;
            if (m_CurrentHealth <= 0f)
            {
                Die(stu.Iscrit, damage);
            }
        }
        else if (objlayer == Layers.Enemy)
        {

            // The struck collider's position is kept for the hit message and the distance test
            // below.
            Vector3 hitPos = damage.Hit.hit.transform.position;
            m_enemyModel.Enemy_CurrentHp = Mathf.Max(m_enemyModel.Enemy_CurrentHp - damage.DamageF, 0f);
            m_enemyModel.Enemy_CurrentHp = m_enemyModel.Enemy_CurrentHp;

            m_CurrentHealth = m_enemyModel.Enemy_CurrentHp;
            MessageStu ms;
            ms.beAttacked = m_enemyModel.gameObject;
            ms.iscrit = stu.Iscrit;

            ms.hitPos = hitPos;
            ms.damage = damage;
            // On a killing hit, the enemy's Shooter, when present, is told to show effect -1.
            if (m_CurrentHealth <= 0f && m_enemyModel.Shooter && m_enemyModel.Shooter) {
                m_enemyModel.Shooter.ShowEffect(-1);
            }
            if (damage.Type == DamageInfo.DamageType.PlayerBullet && GameModeManager.GameMode == 6 && m_enemyModel.enemy_type == 13)
            {
                //雪原幻王-尸王 被打 boss扣血
                vp_TargetEvent.Send(m_enemyModel.gameObject, EventName.BOSS_HURT, vp_TargetEventOptions.DontRequireReceiver);
            }

            // Only a killing player bullet can take the last-bullet route; every other hit goes
            // straight to DelaySend.
            if (damage.Type == DamageInfo.DamageType.PlayerBullet && m_CurrentHealth <= 0)
            {
                // The route is taken when the ISLASTENMEY query says so, when mode 4 reports zero
                // enemies of type 9, in story levels of mode 6 for enemy types 13, 14, 15 or 25,
                // for enemy type 28 in base levels, or in any boss CLG level.
                if (vp_GlobalEventReturn<bool>.Send(EventName.ISLASTENMEY) 
                    || (GameModeManager.GameMode == 4 && vp_GlobalEventReturn<int,int>.Send(EventName.ENEMY_TYPE_COUNT, 9) == 0)
                    || (GlobalLevelData.Instance.IsStory() && GameModeManager.GameMode == 6 && (m_enemyModel.enemy_type == 14 || m_enemyModel.enemy_type == 15 || m_enemyModel.enemy_type == 13 || m_enemyModel.enemy_type == 25))
                    || ((GlobalLevelData.Instance.IsBase() && m_enemyModel.enemy_type == 28) || GlobalLevelData.Instance.IsBossCLG())
                ) {
                    // The bullet's renderer is hidden before the message is handled.
                    damage.AttackItem.renderer.enabled = false;

                    // The enemy branch of RestBlood never sets m_playerData, so it is fetched on
                    // first need.
                    if(m_playerData == null)
                        m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
                    // Within 10 units of the player the kill is finished at once; farther away the
                    // message goes out through BULLETTARGET and related events, and Die is reached
                    // only if a LASTBULLETEND event later delivers it to EventLastbulletEnd.
                    if (Vector3.Distance(m_playerData.transform.position, ms.hitPos) < 10f)
                    {
                        DelaySend(ms);
                    }
                    else
                    {
                        vp_GlobalEvent<object>.Send(EventName.BULLETTARGET, ms);
                        vp_GlobalEvent.Send(EventName.LASTBULLET);
                        vp_GlobalEvent.Send(EventName.FIREUP);
                        vp_GlobalEvent<GameObject>.Send(EventName.ENEMYTARGET, this.gameObject);
                    }
                }
                else
                {
                    DelaySend(ms);
                }
            }
            else
            {
                DelaySend(ms);
            }
        }
        else
        {
            // Any other layer just loses the amount, clamped at zero, with no death handling here.
            m_CurrentHealth = Mathf.Max(m_CurrentHealth - damage.DamageF, 0f);
        }
    }

    #region 伤害计算
    /// <summary>
    /// Damage is max(attack - defense, 1) times weight times crit multiplier, plus a random whole
    /// 0, 1 or 2 for player and partner bullets. Example: attack 20, defense 25, weight 1.5, crit 2
    /// gives max(-5, 1) = 1, then 1 x 1.5 x 2 = 3, and 3 to 5 for a player bullet.
    /// </summary>
    void GetDamage(DamageInfo damage, BattleUtil.AttackStu attackStu)
    {
        float def = GetDef(damage);
        BattleUtil.Instance.GetAttackStu(damage, attackStu);
        // The floor of 1 keeps a hit from dealing zero or negative base damage however high the
        // defense.
        float num = Mathf.Max(attackStu.attack - def, 1f) * attackStu.attackWeight * attackStu.critDamage;
        if (damage.Type == DamageInfo.DamageType.PlayerBullet || damage.Type == DamageInfo.DamageType.PartnerBullet)
        {
            num += UnityEngine.Random.Range(0, 3);
        }
        damage.DamageF = num;
    }


    /// <summary>
    /// Defense applies only to player bullets outside boss CLG levels and to enemy bullets; every
    /// other damage type, and player bullets in boss CLG levels, gets zero. The body part comes
    /// from which component the struck collider carries.
    /// </summary>
    float GetDef(DamageInfo damage)
    {
        float num = 0f;

        if (((!GlobalLevelData.Instance.IsBossCLG()) && damage.Type == DamageInfo.DamageType.PlayerBullet)
            || damage.Type == DamageInfo.DamageType.EnemyBullet)
        {
            int objlayer = damage.Hit.hit.gameObject.layer;
            if (objlayer == Layers.Enemy || objlayer == Layers.People)
            {
                num = GetEnemyDef(damage);
            }
            else if (objlayer == Layers.Police)
            {
                num = GetPlayerDef(damage);
            }
        }
        else if(GlobalLevelData.Instance.IsBossCLG() && damage.Type == DamageInfo.DamageType.PlayerBullet)
        {
            num = 0;
        }

        return num;
    }

    /// <summary>
    /// A collider with HitPoint counts as head, one with BodyPoint as body, anything else as limbs,
    /// and the chosen factor is scaled by the hero's total defense. Example: head factor 0.5 and
    /// total 40 give 20.
    /// </summary>
    float GetPlayerDef(DamageInfo damage)
    {

        float num;

        if (damage.Hit.hit.GetComponent<HitPoint>())
        {
            num = m_playerData.HeroData1.hero_cur_def_head * m_playerData.HeroData1.hero_total_def;
        }
        else if (damage.Hit.hit.GetComponent<BodyPoint>())
        {
            num = m_playerData.HeroData1.hero_cur_def_body * m_playerData.HeroData1.hero_total_def;
        }
        else
        {
            num = m_playerData.HeroData1.hero_cur_def_limbs * m_playerData.HeroData1.hero_total_def;
        }


        return num;
    }

    /// <summary>
    /// Uses the same HitPoint, BodyPoint, else-limbs order as GetPlayerDef but returns the enemy's
    /// values unscaled.
    /// </summary>
    private float GetEnemyDef(DamageInfo damage)
    {
        float num;

        if (damage.Hit.hit.GetComponent<HitPoint>())
        {
            num = m_enemyModel.Enemy_def_head;
        }
        else if (damage.Hit.hit.GetComponent<BodyPoint>())
        {
            num = m_enemyModel.Enemy_def_body;
        }
        else
        {
            num = m_enemyModel.Enemy_def_limbs;
        }
        return num;
    }

    #endregion

    private void HitPlayerVoice()
    {
        int num = UnityEngine.Random.Range(1, 3);
        if (num % 2 == 0)
        {
            TimerUtil.In(0.25f, HitPlayerVoice);
            AudioMusicManager.Play3DEffectByID("hit_player1", audio);
        }
        else
        {
            AudioMusicManager.Play3DEffectByID("hit_player2", audio);
        }
    }

    /// <summary>
    /// A null message is ignored; otherwise the deferred kill is finished through DelaySend.
    /// </summary>
    private void EventLastbulletEnd(object ms)
    {
        if(ms != null)
            DelaySend(ms);
    }

    /// <summary>
    /// Takes object so it can also serve the LASTBULLETEND handler; the argument is unboxed as a
    /// MessageStu.
    /// </summary>
    private void DelaySend(object mso)
    {
        MessageStu ms = (MessageStu)mso;
        DamageInfo damageInfo = ms.damage;
        if (damageInfo.Type == DamageInfo.DamageType.PlayerBullet ||
                damageInfo.Type == DamageInfo.DamageType.PartnerBullet)
        {
            Transform attackItem = damageInfo.AttackItem;
            //子弹特效
            vp_TargetEvent<DamageInfo>.Send(attackItem, EventName.SHOW_BULLETEFFECT, damageInfo, vp_TargetEventOptions.DontRequireReceiver);
        }

        int iscrit = ms.iscrit;
        float damagef = ms.damage.DamageF;
        Vector3 hitPos = ms.hitPos;
        // Only player-sourced hits are reported to the enemy with crit flag, amount and position.
        if (DamageInfo.IsPlayer(damageInfo.AttackSource))
        {
            vp_TargetEvent<int, float, Vector3>.Send(m_enemyModel.gameObject, EventName.PLAYERHITENEMY, iscrit, damagef, hitPos, vp_TargetEventOptions.DontRequireReceiver);
        }
        // Health is read at call time, so a deferred call kills only if nothing, such as a
        // RESURGENCE, restored health in the meantime.
        if (m_CurrentHealth <= 0f)
        {
            Die(iscrit, damageInfo);
        }
    }

    /// <summary>
    /// In PVE levels the enemy's point value is added, with one kill, to the partner that scored it
    /// or to the first player-team entry, and the score display is refreshed; a partner whose model
    /// is null gets no tally.
    /// </summary>
    private void Die(int iscrit, DamageInfo damageInfo)
    {
        if(GlobalLevelData.Instance.IsPve())
        {
            int scorePoint = enemy.Instance().getIntById(m_enemyModel.enemy_ID, "enemy_points");
            if (DamageInfo.IsPartner(damageInfo.AttackSource))
            {
                Robot.IRobotData robotData = damageInfo.AttackSource as Robot.IRobotData;
                EnemyModel partner = robotData.GetModel();
                if (partner != null)
                {
                    partner.RobotData.m_kill += 1;
                    partner.RobotData.m_score += scorePoint;
                    if (FunctionSwitch.m_isDebug)
                    {
                        vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVE_DEBUG, partner.RobotData);
                    }
                }
            }
            else if (DamageInfo.IsPlayer(damageInfo.AttackSource))
            {
                PveManager.Instance.PlayerTeam[0].m_kill += 1;
                PveManager.Instance.PlayerTeam[0].m_score += scorePoint;
                if (FunctionSwitch.m_isDebug)
                {
                    vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVE_DEBUG, PveManager.Instance.PlayerTeam[0]);
                }
            }
            vp_GlobalEvent.Send(EventName.PVE_REFRESH_SCORE);
        }
        // Outside PVE only this step runs, and a missing enemy model skips it.
        if (m_enemyModel)
        {
            m_enemyModel.Dead(iscrit, damageInfo);
        }
    }

    /// <summary>
    /// Being a struct, it is boxed when sent as object and unboxed in DelaySend, so each holder
    /// works on its own copy.
    /// </summary>
    public struct MessageStu
    {
        public GameObject beAttacked;

        public int iscrit;

        public Vector3 hitPos;

        public DamageInfo damage;
    }

    protected virtual void OnDestroy()
    {
        vp_TargetEvent<DamageInfo>.Unregister(gameObject, EventName.DAMAGE, Damage);
        vp_TargetEvent<object>.Unregister(gameObject, EventName.LASTBULLETEND, EventLastbulletEnd);
        vp_TargetEvent.Unregister(gameObject, EventName.RESURGENCE, RestBlood);
    }
}

/// <summary>
/// Carries one hit's data; DamageF starts as the sender's value and is overwritten by
/// DamageHandler.GetDamage. Hit is not set by the constructor and must be assigned before Damage
/// reads it.
/// </summary>
public class DamageInfo
{

    public BulletType m_bulletType;
    private DamageType m_type;

    private object m_attackSource;

    private Hit m_hit;

    private float m_damageF;

    private Transform m_attackItem;

    public DamageInfo(object attackSource, DamageType type, Transform attackItem, float damageF)
    {
        m_attackSource = attackSource;
        m_type = type;
        m_attackItem = attackItem;
        m_damageF = damageF;
    }

    public enum BulletType
    {
        E_Commom,
        E_Dragon,
        E_Max
    }

    public enum DamageType
    {
        Unknown,
        EnemyBullet,
        PlayerBullet,
        EnemyExplosion,
        PlayerExplosion,
        OilExplosion,
        MineExplosion,
        EnemyAxe,
        PartnerBullet,
        EnemyFireGround,
        AllExplosion,
        ZombieExplosion,
        EnemyHand,
        ZombieStorm,
        SkillBuffDamage,
        EnemySmog,
        EnemyFlash,
        BuffDamage,
        Spikes,
        PartnerExplosion,
        PlayerRpgRocket,
        PlayerSmokeBullet,
    }

    /// <summary>
    /// Only PlayerBullet and PlayerExplosion count; partner damage and the other player types do
    /// not.
    /// </summary>
    public static bool IsHurtFromPlayer(DamageType type)
    {
        return type == DamageInfo.DamageType.PlayerBullet || type == DamageInfo.DamageType.PlayerExplosion;
    }

    public DamageType Type
    {
        get { return m_type; }
        set { m_type = value; }
    }

    public object AttackSource
    {
        get { return m_attackSource; }
        set { m_attackSource = value; }
    }

    public Hit Hit
    {
        get { return m_hit; }
        set { m_hit = value; }
    }

    public float DamageF
    {
        get { return m_damageF; }
        set { m_damageF = value; }
    }


    public Transform AttackItem
    {
        get { return m_attackItem; }
        set { m_attackItem = value; }
    }

    /// <summary>
    /// The source checks compare the exact runtime type, so a subclass does not match, and a null
    /// source throws.
    /// </summary>
    public static bool IsEnemy(object attackSource)
    {
        return attackSource.GetType() == typeof(EnemyModel);
    }

    public static bool IsPlayer(object attackSource)
    {
        return attackSource.GetType() == typeof(PlayerData);
    }

    public static bool IsPartner(object attackSource)
    {
        return attackSource.GetType() == typeof(Robot.PvePartner);
    }

    public static bool IsPvpPartner(object attackSource)
    {
        return attackSource.GetType() == typeof(Robot.PvpPartner);
    }

    public static bool IsPlayerItem(object attackSource)
    {
        return attackSource.GetType() == typeof(Cannon);
    }

    public static bool IsHurtFromEnemy(DamageType type)
    {
        return type == DamageInfo.DamageType.EnemyBullet || type == DamageInfo.DamageType.EnemyExplosion;
    }

    /// <summary>
    /// Covers player and partner bullets and explosions; the rocket and smoke-bullet types are not
    /// included.
    /// </summary>
    public static bool HurtFromPlayerTeam(DamageType type)
    {
        return type == DamageInfo.DamageType.PlayerBullet || type == DamageInfo.DamageType.PlayerExplosion
            || type == DamageInfo.DamageType.PartnerBullet || type == DamageInfo.DamageType.PartnerExplosion;
    }

    public static bool IsHurtFromPartner(DamageType type)
    {
        return type == DamageInfo.DamageType.PartnerBullet || type == DamageInfo.DamageType.PartnerExplosion;
    }
}

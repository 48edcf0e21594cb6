/*
 * Tracks hit points for one breakable piece of cover and breaks it when bullets wear it down.
 * Awake hooks Damage to this object's DAMAGE event and DamageBlindage to a global event, and
 * OnDestroy removes both hooks. Start reads the max HP from the parent's BlindageHP. At zero HP
 * the piece is deactivated rather than destroyed, so BlindageHP can reactivate and refill it on a
 * new level.
 */
using UnityEngine;

public class BlindageDamage : MonoBehaviour {

    [SerializeField]
    float m_maxHp;
    [SerializeField]
    float m_currentHp;

    GameObject m_boomEffect;
    AudioSource m_audio;
    public float MaxHp {
        get {
            return m_maxHp;
        }
        set {
            m_maxHp = value;
        }
    }

    public float CurrentHp {
        get {
            return m_currentHp;
        }
        set {
            m_currentHp = value;
        }
    }

    void Awake()
    {
        vp_TargetEvent<DamageInfo>.Register(this.gameObject, EventName.DAMAGE, Damage);
        m_audio = GetComponentInParent<AudioSource>();

        ColliderCache.Instance.Add(this.gameObject, this.gameObject);

        vp_GlobalEvent<string, bool>.Register(EventName.RANDOM_BLINDAGE_DAMAGE, DamageBlindage);
    }
    void Start() {
        // Current HP starts full. BlindageHP.ResetBlidage later overwrites both values through the
        // properties.
        m_maxHp = transform.parent.GetComponent<BlindageHP>().MaxHp;
        m_currentHp = m_maxHp;

        m_boomEffect = gameObject.transform.parent.Find("ef_yanti_posui").gameObject;
    }

    /// <summary>
    /// A source of "Enemy" affects only pieces tagged PlayerBlindage, and "Player" affects only
    /// those tagged EnemyBlindage; any other source is ignored. Renderer and collider follow _Show,
    /// but the break sound and effect play either way.
    /// </summary>
    private void DamageBlindage(string _Source, bool _Show) {
        //敌人
        if (_Source == "Enemy") {
            if (gameObject.CompareTag("PlayerBlindage")) {
                GetComponent<MeshRenderer>().enabled = _Show;
                GetComponent<BoxCollider>().enabled = _Show;

                AudioMusicManager.Play3DEffectByID("fight_stone_broken", m_audio);
                m_boomEffect.SetActive(true);
                m_boomEffect.GetComponent<ParticleSystem>().Play();
            }
        }
        else if (_Source == "Player") {
            if (gameObject.CompareTag("EnemyBlindage")) {
                GetComponent<MeshRenderer>().enabled = _Show;
                GetComponent<BoxCollider>().enabled = _Show;
                AudioMusicManager.Play3DEffectByID("fight_stone_broken", m_audio);
                m_boomEffect.SetActive(true);
                m_boomEffect.GetComponent<ParticleSystem>().Play();
            }
        }
    }

    /// <summary>
    /// HP at or below zero means the piece is already broken, so further hits are ignored and the
    /// break effect cannot replay.
    /// </summary>
    public virtual void Damage(DamageInfo damage) {
        if (m_currentHp <= 0) {
            return;
        }
        // In PvP, player, partner and enemy bullets all count against pieces whose parent name
        // starts with "barrier".
        if (GlobalLevelData.Instance.IsPvp() && (damage.Type == DamageInfo.DamageType.PlayerBullet || damage.Type == DamageInfo.DamageType.PartnerBullet || damage.Type == DamageInfo.DamageType.EnemyBullet) && transform.parent.name.StartsWith("barrier")) {
            // Only player bullets ask the attacking item to show its bullet effect, and no
            // receiver is required for the send.
            if (damage.Type == DamageInfo.DamageType.PlayerBullet) {
                var tran = damage.AttackItem;
                vp_TargetEvent<DamageInfo>.Send(tran, EventName.SHOW_BULLETEFFECT, damage, vp_TargetEventOptions.DontRequireReceiver);
            }

            BattleUtil.AttackStu attackStu = new BattleUtil.AttackStu();
            GetDamage(damage, attackStu);

            // HP is clamped at zero, so 40 HP hit for 61 becomes 0, not -21. A zero or negative
            // DamageF leaves HP unchanged.
            if (damage.DamageF > 0) {
                m_currentHp = Mathf.Max(m_currentHp - damage.DamageF, 0);
            }
            if (m_currentHp <= 0) {
                AudioMusicManager.Play3DEffectByID("fight_stone_broken", m_audio);
                m_boomEffect.SetActive(true);
                m_boomEffect.GetComponent<ParticleSystem>().Play();
                Disappear(this.gameObject);
                if (!GlobalLevelData.Instance.IsPvp()) {
                    checkOtherBreak();
                }
            }
            else {
                TimerUtil.In(0.25f, HitVoice);
            }
        }
        else if ((damage.Type == DamageInfo.DamageType.PlayerBullet || damage.Type == DamageInfo.DamageType.PartnerBullet) && transform.parent.name.StartsWith("blindage")
            || damage.Type == DamageInfo.DamageType.EnemyBullet && transform.parent.name.StartsWith("barrier")) {
            // Because && binds tighter than ||, this branch takes player or partner bullets on
            // pieces under a "blindage" parent, or enemy bullets under a "barrier" parent. Other
            // combinations do nothing.
            if (damage.Type == DamageInfo.DamageType.PlayerBullet) {
                var tran = damage.AttackItem;
                vp_TargetEvent<DamageInfo>.Send(tran, EventName.SHOW_BULLETEFFECT, damage, vp_TargetEventOptions.DontRequireReceiver);

            }

            BattleUtil.AttackStu attackStu = new BattleUtil.AttackStu();
            GetDamage(damage, attackStu);
            if (damage.DamageF > 0) {
                m_currentHp = Mathf.Max(m_currentHp - damage.DamageF, 0);
            }
            if (m_currentHp <= 0) {
                AudioMusicManager.Play3DEffectByID("fight_stone_broken", m_audio);
                m_boomEffect.SetActive(true);
                m_boomEffect.GetComponent<ParticleSystem>().Play();
                Disappear(this.gameObject);
                if (!GlobalLevelData.Instance.IsPvp()) {
                    checkOtherBreak();
                }
            }
            else {
                TimerUtil.In(0.25f, HitVoice);
            }
        }
    }

    /// <summary>
    /// Sets DamageF to max(attack - 0, 1) × attackWeight × critDamage plus an integer from 0 to 4.
    /// For example, attack 20, weight 1.5 and crit 2 give 60 to 64, and an attack of 0 still counts
    /// as 1.
    /// </summary>
    private void GetDamage(DamageInfo damage, BattleUtil.AttackStu attackStu)
    {
        float enemyDecract = 0;
        BattleUtil.Instance.GetAttackStu(damage, attackStu);
        float realDamage = Mathf.Max(attackStu.attack - enemyDecract, 1) * attackStu.attackWeight * attackStu.critDamage + Random.Range(0, 5);
        damage.DamageF = realDamage;
    }

    private void HitVoice()
    {
    }

    /// <summary>
    /// Breaking break_1, break_3 or break_5 also hides its partner break_2, break_4 or break_6
    /// under the same parent. Other names hide nothing.
    /// </summary>
    private void checkOtherBreak() {
        if (gameObject.name == "break_1") {
            Disappear(gameObject.transform.parent.Find("break_2").gameObject);
        }
        if (gameObject.name == "break_3") {
            Disappear(gameObject.transform.parent.Find("break_4").gameObject);
        }
        if (gameObject.name == "break_5") {
            Disappear(gameObject.transform.parent.Find("break_6").gameObject);
        }

    }
    /// <summary>
    /// Deactivating keeps the object and its components, so it can be found and reactivated later.
    /// </summary>
    private void Disappear(GameObject o) {
        o.SetActive(false);
    }

    void OnDestroy() {
        vp_TargetEvent<DamageInfo>.Unregister(this.gameObject, EventName.DAMAGE, Damage);
        vp_GlobalEvent<string, bool>.Unregister(EventName.RANDOM_BLINDAGE_DAMAGE, DamageBlindage);
    }


}

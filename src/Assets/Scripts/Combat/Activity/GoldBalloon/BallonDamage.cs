/*
 * Damageable balloon target. It listens for DAMAGE events on its own object and turns each hit
 * into a health loss. When health reaches zero it announces the destruction, can spawn an
 * explosion and score events, sends its gold amount, adds that gold to drops, and removes itself
 * through ResoucesLoading. SetData must run before use to restore full health and set the payouts.
 */
using System;
using UnityEngine;

public class BallonDamage : MonoBehaviour
{
    public float m_MaxHealth = 1f;

    private float m_CurrentHealth = 1f;

    private int m_goldNum;

    private int m_score;

    private bool m_isCD;

    public BallonDamage()
    {
    }

    private void Awake()
    {
        this.RegisterAllMessage();
    }

    private void OnDestroy()
    {
        this.UnRegisterAllMessage();
    }

    private void OnEnable()
    {
        // Maps the object to itself in ColliderCache each time it is enabled.
        ColliderCache.Instance.Add(base.gameObject, base.gameObject);
    }

    private void RegisterAllMessage()
    {
        vp_TargetEvent<DamageInfo>.Register(base.gameObject, EventName.DAMAGE, new Action<DamageInfo>(this.Damage));
    }

    private void UnRegisterAllMessage()
    {
        vp_TargetEvent<DamageInfo>.Unregister(base.gameObject, EventName.DAMAGE, new Action<DamageInfo>(this.Damage));
    }

    private void Start()
    {
        if (!this.Init())
        {
            global::LogSystem.Logger.LogError("Init failed !");
        }
    }

    public virtual void Damage(DamageInfo damage)
    {
        // Hits on an already emptied balloon are ignored, so death runs only once per SetData.
        if (this.m_CurrentHealth <= 0f)
        {
            return;
        }
        BattleUtil.AttackStu attackStu = new BattleUtil.AttackStu();
        // GetDamage overwrites damage.DamageF with this balloon's own calculation before it is
        // subtracted.
        this.GetDamage(damage, attackStu);
        if (damage.DamageF > 0f)
        {
            // Health is clamped at zero. For example, with the default maximum of 1, a hit of 1 or
            // more drops health to 0.
            this.m_CurrentHealth = Mathf.Max(this.m_CurrentHealth - damage.DamageF, 0f);
        }
        if (this.m_CurrentHealth <= 0f)
        {
            vp_TargetEvent<GameDefine.MessageType, object>.Send(base.gameObject, "TargetMessageType", GameDefine.MessageType.MSG_DESTORYSCENEOBJ, "1", vp_TargetEventOptions.DontRequireReceiver);
            this.Die();
        }
    }

    private void Disappear(GameObject o)
    {
        // The explosion and score events happen only when SetData was given _isCD as true.
        if (this.m_isCD)
        {
            this.CreateExplosion();
            vp_GlobalEvent<int>.Send(EventName.CATDOG_SCORE, this.m_score);
            vp_GlobalEvent<int>.Send(EventName.CREATE_CATDOG_SCORE, this.m_score);
        }
        vp_TargetEvent<int>.Send(base.gameObject, EventName.GOLDEFFECTCREATE, this.m_goldNum, vp_TargetEventOptions.DontRequireReceiver);
        DropItemDataManger.Instance.AddDropRealItemNumByType(99999, this.m_goldNum);
        ResoucesLoading.Instance.Remove(base.transform);
    }

    private void CreateExplosion()
    {
        GameObject gameObject = ResoucesLoading.Instance.Instantiate(ResoucesLoading.BALLOON_EXPLOSION, base.gameObject.transform.position + base.gameObject.transform.up * 1.5f, Quaternion.identity);
        gameObject.GetComponent<BallonExplosion>().Init();
    }

    private void GetDamage(DamageInfo damage, BattleUtil.AttackStu attackStu)
    {
        float defense = 0f;
        BattleUtil.Instance.GetAttackStu(damage, attackStu);
        // Defense is fixed at 0, so the base is attack floored at 1, and the integer Random.Range
        // adds 0 to 4. Example: attack 10, weight 1 and crit 2 give 20 plus 0 to 4.
        float damageValue = Mathf.Max(attackStu.attack - defense, 1f) * attackStu.attackWeight * attackStu.critDamage + UnityEngine.Random.Range(0, 5);
        damage.DamageF = damageValue;
    }

    private bool Init()
    {
        return true;
    }

    public virtual void Die()
    {
        // Die does nothing if the object is destroyed, disabled or inactive.
        if (!base.gameObject || !base.enabled || !base.gameObject.activeSelf)
        {
            return;
        }
        this.Disappear(base.gameObject);
    }

    public void SetData(int _gold, int _score = 0, bool _isCD = false)
    {
        this.m_CurrentHealth = this.m_MaxHealth;
        this.m_goldNum = _gold;
        this.m_score = _score;
        this.m_isCD = _isCD;
    }
}

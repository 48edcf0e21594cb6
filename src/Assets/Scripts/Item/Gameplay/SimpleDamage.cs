/*
 * Gives a prop health loaded from its item data, takes per-object damage events, and removes the
 * prop from view once health reaches zero. Damage is recomputed from attack stats before being
 * subtracted. At zero health a guide event is sent and Die acts by layer: crates count and
 * explode, enemies spawn gold, and billboards drop a bomb on a timer. Hiding disables renderers
 * and the collider without destroying the object.
 */
using UnityEngine;
using static ItemUseData;

public class SimpleDamage : MonoBehaviour 
{
    private ItemUseData m_itemData;
    public string m_itemId;
    public Renderer[] m_renders;
    private float m_MaxHealth = 10f;
    private float m_CurrentHealth = 10f;
    
    public float m_delayPlayTime  = 2;
    public float m_delayDisappear = 1;
   
   
	void Awake()
    {
        // Cached once here. Disappear hides only these renderers, so children added later stay
        // visible.
        m_renders = transform.GetComponentsInChildren<Renderer>();
        vp_GlobalEvent.Register(EventName.NEWLEVEL, new vp_GlobalCallback(ResetBlidage));
        vp_TargetEvent<DamageInfo>.Register(gameObject, EventName.DAMAGE, Damage);
        m_itemData     = new ItemUseData();
        // m_itemId must already be set when Awake runs, because max health comes from this loaded
        // data.
        m_itemData.LoadDataById(m_itemId);
        m_MaxHealth    = m_itemData.Item_HP;
        m_CurrentHealth = m_MaxHealth;
        
        ColliderCache.Instance.Add(gameObject, gameObject);
    }
   
 
    void ResetBlidage()
    {
       
    }

    //傷害
    public virtual void Damage(DamageInfo damage)
    {
        // Crates ignore oil-explosion damage, including blasts that Die sends from other crates.
        if (gameObject.layer == Layers.Crate && damage.Type == DamageInfo.DamageType.OilExplosion)
        {
            return;
        }

        // Hits after death are ignored, so Die is reached from here only once.
        if (m_CurrentHealth <= 0)
            return;

        BattleUtil.AttackStu attackStu = new BattleUtil.AttackStu();
        // Replaces any DamageF the sender supplied with a value computed from attack stats.
        GetDamage(damage, attackStu);

        if (damage.DamageF > 0)
            m_CurrentHealth = Mathf.Max(m_CurrentHealth - damage.DamageF, 0);

        if (m_CurrentHealth <= 0)
        {
            if (m_itemData.Item_type == ItemType.Billboard)
            {
                vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "BillboardDropped", this.name);
                vp_GlobalEvent<string, string>.Send("GuideSystemStateName", "State_BillboardCanDrop", this.name);
            }
            else
            {
                vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "JerricanBomb", this.name);
                vp_GlobalEvent<string, string>.Send("GuideSystemStateName", "State_JerricanBomb", this.name);
            }
            Die(1);
        }

    }

    //是否死亡
    public bool isDie()
    {
        return m_CurrentHealth <= 0;
    }

    //伤害计算
    private void GetDamage(DamageInfo damage, BattleUtil.AttackStu attackStu)
    {
        float defence = 0;
        BattleUtil.Instance.GetAttackStu(damage, attackStu);
        // Attack below 1 counts as 1, and defence is 0. Example: attack 8, weight 1.5, crit 2
        // gives 24, plus an integer from 0 to 4, so 24 to 28.
        float damageF = Mathf.Max((attackStu.attack - defence), 1) * attackStu.attackWeight * attackStu.critDamage + UnityEngine.Random.Range(0, 5);

        // Written back onto the shared DamageInfo, so the caller sees the final value.
        damage.DamageF = damageF;
    }

    //死亡
    public virtual void Die(int iscrit)
    {
        // Skips objects that are destroyed, disabled or inactive.
        if (!(bool)gameObject || !enabled || !gameObject.activeSelf)
            return;

        if (gameObject.layer == Layers.Crate)
        {
            GameStatistics.addCrateCount(1);
            vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(gameObject, EventName.EXPLOSION_CREATE, DamageInfo.DamageType.OilExplosion, m_itemData, vp_TargetEventOptions.DontRequireReceiver);

        }
        else if (gameObject.layer == Layers.Enemy)
        {
            vp_TargetEvent<int>.Send(gameObject, EventName.GOLDEFFECTCREATE, 3, vp_TargetEventOptions.DontRequireReceiver);

        }
        else
        {
            if (m_itemData.Item_type == ItemType.Billboard)
            {
                vp_TargetEvent<int>.Send(gameObject, EventName.ENEMYDEAD,iscrit, vp_TargetEventOptions.DontRequireReceiver);
                // With the defaults the bomb drops after 2 seconds and the prop hides after 3.
                TimerUtil.In(this.m_delayPlayTime, DropDownBomb);
                TimerUtil.In(this.m_delayPlayTime + this.m_delayDisappear, Disappear, gameObject);
                return;
            }
        }

        Disappear(gameObject);
    }

    void DropDownBomb()
    {
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(gameObject, EventName.EXPLOSION_CREATE, DamageInfo.DamageType.OilExplosion, m_itemData, vp_TargetEventOptions.DontRequireReceiver);
    }

    void Disappear(System.Object o)
    {
        for (int i = 0; i < this.m_renders.Length; i++)
        {
            this.m_renders[i].enabled = false;
        }
        GameObject gameobj = (GameObject)o;
        // Requires a collider on the object passed in.
        gameobj.collider.enabled = false;
    }

    
    /// <summary>
    /// 注销
    /// </summary>
    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.NEWLEVEL, new vp_GlobalCallback(ResetBlidage));
         vp_TargetEvent<DamageInfo>.Unregister(gameObject, EventName.DAMAGE, Damage);
    }

}

/*
 * Runs a damage-over-time effect on its own GameObject. A targeted debuff-create event fills
 * BuffInfo and a working DamageInfo from one of three sources, chosen by damage type: item data
 * plus the boss skill "param_4" value, a SkillInfo, or a BuffConfig row keyed by a buff id.
 * FixedUpdate then counts down the total time. Each time the tick timer runs out it applies one
 * hit: a zombie explosion damages this object itself, while both buff types strike enemies within
 * a radius around it.
 */
using UnityEngine;
using System.Collections.Generic;


public class DebufDamage : MonoBehaviour {

	/// <summary>
	/// Holds the active effect; m_checktime here is the tick interval, and m_totaltime is used to
	/// reset the countdown when the effect ends.
	/// </summary>
	public struct BuffInfo
	{
		public Transform m_releaseTra;
		public float m_totaltime;
		public float m_checktime;
		public float m_buffdamage;
		public float m_range;
		public string m_effectsound;
		
	}
	public BuffInfo m_BuffInfo;

    void Awake()
    {     
		m_BuffInfo = new BuffInfo();
		vp_TargetEvent<DamageInfo, object>.Register(gameObject, EventName.DEBUFF_CREATE, CreateDebuff);
    }

    void OnDestroy()
    {
        vp_TargetEvent<DamageInfo, object>.Unregister(gameObject, EventName.DEBUFF_CREATE, CreateDebuff);
    }

	private ItemUseData m_itemData;
    private bool m_IsBurnning;
    private float m_totaltime;//totaltime
    private float m_checktime;//checktime
	private DamageInfo m_damage;

    void CreateDebuff(DamageInfo _damage,object _parms)
    {
		switch(_damage.Type)
		{
		case DamageInfo.DamageType.ZombieExplosion:
			// _parms must hold an ItemUseData for this type, or the cast throws.
			ItemUseData _item = (ItemUseData)_parms;
			m_itemData = _item;
			// Both bounds read the same "param_4" column, so the Random.Range result below equals
			// that value.
			m_itemData.Item_damage_lower = boss_skill.Instance().getFloatById(m_itemData.Item_ID,"param_4");
			m_itemData.Item_damage_upper = boss_skill.Instance().getFloatById(m_itemData.Item_ID,"param_4");
			m_IsBurnning = true;
			m_totaltime = m_itemData.Shot_time;
			// A check time of 0 makes the first hit land on the next FixedUpdate.
			m_checktime = 0;
			m_damage = _damage;
			m_damage.DamageF = Random.Range(m_itemData.Item_damage_lower,m_itemData.Item_damage_upper);
			m_BuffInfo.m_releaseTra = transform;
			m_BuffInfo.m_buffdamage = m_damage.DamageF;
			m_BuffInfo.m_totaltime = m_itemData.Shot_time;
			m_BuffInfo.m_checktime = m_itemData.Shot_gap;
			m_BuffInfo.m_range = 5.0f;
			break;
		case DamageInfo.DamageType.SkillBuffDamage:
			// A skill buff is ignored while any effect is running, whereas the other two types
			// overwrite a running effect.
			if (m_IsBurnning) 
			{
				return;
			}
			SkillInfo _Info = (SkillInfo)_parms;
			m_BuffInfo.m_releaseTra = _Info.m_ReleaseTransform;
			m_BuffInfo.m_buffdamage = _Info.mbf_damage;
			m_BuffInfo.m_totaltime = _Info.mbf_duration;
			m_BuffInfo.m_checktime = _Info.mbf_buff_space;
			m_BuffInfo.m_range = 5.0f;
			m_BuffInfo.m_effectsound = _Info.mres_Hit_body_sound;
			m_IsBurnning = true;
			m_totaltime = m_BuffInfo.m_totaltime;
			m_checktime = 0;
			m_damage = _damage;
			m_damage.DamageF = m_BuffInfo.m_buffdamage;
			break;
		case DamageInfo.DamageType.BuffDamage:
			// _parms must be a boxed int buff id here, or the unboxing throws.
			int bufId = (int)_parms;
			m_BuffInfo.m_releaseTra = transform;
			m_BuffInfo.m_buffdamage = BuffConfig.Instance().getFloatById(bufId.ToString(),"buff_damage");
			m_BuffInfo.m_totaltime = BuffConfig.Instance().getFloatById(bufId.ToString(),"buff_duration");
			m_BuffInfo.m_checktime = BuffConfig.Instance().getFloatById(bufId.ToString(),"buff_space");
			m_BuffInfo.m_range = BuffConfig.Instance().getFloatById(bufId.ToString(),"Buff_Radius");
			m_IsBurnning = true;
			m_totaltime = m_BuffInfo.m_totaltime;
			// Unlike the other cases, the tick timer starts at the full interval, so the first hit
			// comes one interval after creation.
			m_checktime = m_BuffInfo.m_checktime;
			m_damage = _damage;
			m_damage.DamageF = m_BuffInfo.m_buffdamage;
			m_IsBurnning = true;
			break;
		}

    }


    void FixedUpdate()
    {
        DoContinuedHurtUpdate();
    }


    void DoContinuedHurtUpdate()
    {
        if (m_IsBurnning)
        {
            if (m_totaltime > 0)
            {
                m_totaltime -= Time.deltaTime;
                // Worked example: total 3 s and interval 1 s, starting at check 0, give a hit at
                // once and then about one hit per second until the total reaches zero.
                // Time.deltaTime inside FixedUpdate is the fixed step.
                if (m_checktime <= 0)
                {
					m_checktime = m_BuffInfo.m_checktime;
                    DoDamage();
                }
                else
                {
                    m_checktime -= Time.deltaTime;
                }

            }
            else
            {
				// Restores the configured duration and stops; only a new debuff-create event
				// starts the effect again.
				m_totaltime = m_BuffInfo.m_totaltime;
                m_IsBurnning = false;
            }
        }
    }


    public void DoDamage()
    {    
		switch(m_damage.Type)
		{
		case DamageInfo.DamageType.ZombieExplosion:
			vp_TargetEvent<DamageInfo>.Send(gameObject, EventName.DAMAGE, m_damage, vp_TargetEventOptions.DontRequireReceiver);
			break;
		case DamageInfo.DamageType.SkillBuffDamage:
			// Bit mask for the Enemy layer only; skill buff hits are sent as the PlayerBullet
			// damage type.
			int layer = 1 << Layers.Enemy;
			DamageInfo.DamageType _t = DamageInfo.DamageType.PlayerBullet;
			DamageInfo info = new DamageInfo (m_BuffInfo.m_releaseTra, _t, transform, m_BuffInfo.m_buffdamage);
			// m_itemData is whatever the last ZombieExplosion event stored, or null if there was
			// none.
			BattleUtil.AttackMulti(info, m_BuffInfo.m_range,layer, m_itemData);
			AudioMusicManager.PlayEffectByID (m_BuffInfo.m_effectsound);
			break;
		case DamageInfo.DamageType.BuffDamage:
			int skill_layer = 1 << Layers.Enemy;
			DamageInfo.DamageType _t1 = DamageInfo.DamageType.BuffDamage;
			DamageInfo info1 = new DamageInfo (m_BuffInfo.m_releaseTra, _t1, transform, m_BuffInfo.m_buffdamage);
			BattleUtil.AttackMulti(info1, m_BuffInfo.m_range,skill_layer, m_itemData);
			// The BuffDamage case never sets m_effectsound, so it holds what an earlier skill buff
			// left, or null.
			if(null != m_BuffInfo.m_effectsound){
				AudioMusicManager.PlayEffectByID (m_BuffInfo.m_effectsound);
			}
			break;
		}
    }


    public void OnDestroyByCustom()
    {
        // Gives the transform back to the resource loader instead of destroying it directly.
        ResoucesLoading.Instance.Remove(transform);
    }

}

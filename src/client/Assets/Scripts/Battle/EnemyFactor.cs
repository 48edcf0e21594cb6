/*
 * Adjusts an enemy's stats when a SET_ENEMY_OTHER_DATA event reaches its game object, with the
 * handler registered in Awake and removed in OnDestroy. In infinite levels, HP and attack grow
 * with the scroll level count. In base fights, the fight's PVP factors are stored in the fields
 * and multiplied by its Power to set damage, defence and HP. Both branches run if both level
 * checks pass.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class EnemyFactor : MonoBehaviour
{
	private ObscuredFloat m_nItemPowerF;

	private ObscuredFloat m_nWeaponAttackF;

	private ObscuredFloat m_nSnipeAttackF;

	private ObscuredFloat m_cannonAttackF;

	private ObscuredFloat m_nDefendF;

	private ObscuredFloat m_normalBloodF;

	private ObscuredFloat m_cannonBloodF;

	private ObscuredFloat m_mainBloodF;

	public ObscuredFloat NItemPowerF
	{
		get
		{
			return this.m_nItemPowerF;
		}
		set
		{
			this.m_nItemPowerF = value;
		}
	}

	public ObscuredFloat NWeaponAttackF
	{
		get
		{
			return this.m_nWeaponAttackF;
		}
		set
		{
			this.m_nWeaponAttackF = value;
		}
	}

	public ObscuredFloat NSnipeAttackF
	{
		get
		{
			return this.m_nSnipeAttackF;
		}
		set
		{
			this.m_nSnipeAttackF = value;
		}
	}

	public ObscuredFloat CannonAttackF
	{
		get
		{
			return this.m_cannonAttackF;
		}
		set
		{
			this.m_cannonAttackF = value;
		}
	}

	public ObscuredFloat NDefendF
	{
		get
		{
			return this.m_nDefendF;
		}
		set
		{
			this.m_nDefendF = value;
		}
	}

	public ObscuredFloat NormalBloodF
	{
		get
		{
			return this.m_normalBloodF;
		}
		set
		{
			this.m_normalBloodF = value;
		}
	}

	public ObscuredFloat CannonBloodF
	{
		get
		{
			return this.m_cannonBloodF;
		}
		set
		{
			this.m_cannonBloodF = value;
		}
	}

	public ObscuredFloat MainBloodF
	{
		get
		{
			return this.m_mainBloodF;
		}
		set
		{
			this.m_mainBloodF = value;
		}
	}

	public void Awake()
	{
		this.Register();
	}

	public void OnDestroy()
	{
		this.Unregister();
	}

	public void Register()
	{
		vp_TargetEvent<EnemyModel>.Register(base.gameObject, EventName.SET_ENEMY_OTHER_DATA, new Action<EnemyModel>(this.SetEnemyOtherData));
	}

	public void Unregister()
	{
		vp_TargetEvent<EnemyModel>.Unregister(base.gameObject, EventName.SET_ENEMY_OTHER_DATA, new Action<EnemyModel>(this.SetEnemyOtherData));
	}

	private void SetEnemyOtherData(EnemyModel e)
	{
		if (GlobalLevelData.Instance.IsInfinite())
		{
			int num = Mathf.Max(66, (int)GlobalLevelData.Instance.GetScrollLevelCount());
			// The multiplier is 1 + 0.02 per level above 66. For example, a count of 76 gives 1.2,
			// and any count of 66 or below is clamped to give 1.
			e.enemy_HP *= 1f + 0.02f * (float)(num - 66);
			// Current HP is reset so the enemy starts at its scaled maximum.
			e.Enemy_CurrentHp = e.enemy_HP;
			e.enemy_atk *= 1f + 0.02f * (float)(num - 66);
		}
		if (GlobalLevelData.Instance.IsBase())
		{
			PVP_factor factor = BaseData.Instance.BaseFightData.Factor;
			float defendExtra = (float)BaseData.Instance.BaseFightData.DefendExtra;
			this.m_nItemPowerF = factor.enemy_item_demage;
			this.m_nWeaponAttackF = factor.enemy_atk_demage;
			this.m_nSnipeAttackF = factor.enemy_sniper_demage;
			// Defence and all three HP factors scale by (1 + DefendExtra), while damage factors do
			// not. For example, DefendExtra 0.5 gives 1.5 times the factor.
			this.m_nDefendF = factor.enemy_defense * (1f + defendExtra);
			this.m_normalBloodF = factor.enemy_hp * (1f + defendExtra);
			this.m_cannonAttackF = factor.enemy_connon_demage;
			this.m_cannonBloodF = factor.enemy_connon_hp * (1f + defendExtra);
			this.m_mainBloodF = factor.enemy_fort_hp * (1f + defendExtra);
			ObscuredFloat power = BaseData.Instance.BaseFightData.Power;
			// Lower and upper are set equal, so item damage has no spread.
			e.ItemData.Item_damage_lower = power * (float)this.NItemPowerF;
			e.ItemData.Item_damage_upper = power * (float)this.NItemPowerF;
			e.WpnPower = power * (float)this.NWeaponAttackF;
			// The default weapon power is set first, then type 3 overrides it with the snipe
			// factor. Type 27 likewise overrides item damage with the cannon factor.
			if (e.enemy_type == 3)
			{
				e.WpnPower = power * (float)this.NSnipeAttackF;
			}
			if (e.enemy_type == 27)
			{
				e.ItemData.Item_damage_lower = power * (float)this.CannonAttackF;
				e.ItemData.Item_damage_upper = power * (float)this.CannonAttackF;
			}
			// Part defences are set to -1 while Enemy_def carries the scaled value.
			e.Enemy_def_body = -1f;
			e.Enemy_def_head = -1f;
			e.Enemy_def_limbs = -1f;
			e.Enemy_def = power * (float)this.NDefendF;
			// Mathf.Max keeps HP at least 1 even when Power or the factor is zero or negative.
			e.enemy_HP = Mathf.Max(1f, power * (float)this.NormalBloodF);
			e.Enemy_CurrentHp = e.enemy_HP;
			if (e.enemy_type == 27)
			{
				e.enemy_HP = Mathf.Max(1f, power * (float)this.CannonBloodF);
				e.Enemy_CurrentHp = e.enemy_HP;
			}
			if (e.enemy_type == 28)
			{
				e.enemy_HP = Mathf.Max(1f, power * (float)this.MainBloodF);
				e.Enemy_CurrentHp = e.enemy_HP;
			}
			// The "playername" placeholder is replaced with the defender's name plus a fixed
			// suffix.
			e.enemy_name = e.enemy_name.Replace("playername", BaseData.Instance.DefenderInfo.m_name + "的");
		}
	}
}

/*
 * Builds one hero's combat stats from CSV config tables. Base values come from the hero table,
 * per-level bonuses from the hero_up row keyed by hero ID times 1000 plus level, defense
 * percentages from the defense table, and equipment bonuses are summed over five slots. A
 * constructor calls initAllData, which fills the slots, sets ID, level and weapon, then runs
 * LoadHeroData. That runs LoadHeroUpData, LoadDefenseData, InitEquipData and InitTotalData in that
 * order, because totals read every earlier result. HeroAddExp and UpgradeEquip reload only what
 * they change and then recompute totals.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using Logger = LogSystem.Logger;

public class HeroData
{
	public ObscuredInt hero_ID;

	public ObscuredFloat hero_model;

	public string hero_name;

	/// <summary>
	/// Base stats read from the hero table row for the hero ID; they have no level or equipment
	/// bonus.
	/// </summary>
	private ObscuredInt hero_BaseHP;

	private ObscuredFloat hero_Basespeed;

	private ObscuredFloat hero_Basecrit;

	private ObscuredFloat hero_Basewpn;

	private ObscuredFloat hero_Basedef;

	private ObscuredInt hero_Type;

	private ObscuredFloat hero_all_ID;

	public ObscuredFloat hero_MaxEXP;

	public ObscuredFloat hero_TotalEXP;

	/// <summary>
	/// Per-level bonuses from the hero_up row; LoadHeroUpData clamps negative values to zero.
	/// </summary>
	private ObscuredInt hero_HP_add;

	private ObscuredFloat hero_speed_add;

	private ObscuredFloat hero_crit_add;

	private ObscuredFloat hero_wpn_add;

	private ObscuredFloat hero_def_add;

	public ObscuredFloat hero_Energy_max;

	public ObscuredInt hero_cur_level;

	/// <summary>
	/// Experience gathered toward the next level; HeroAddExp carries any overflow into the
	/// following level.
	/// </summary>
	public ObscuredInt hero_cur_EXP = 0;

	/// <summary>
	/// Current values are base plus level bonus, without equipment.
	/// </summary>
	public ObscuredInt hero_cur_HP;

	public ObscuredFloat hero_cur_speed;

	public ObscuredFloat hero_cur_crit;

	public ObscuredFloat hero_cur_wpn;

	public ObscuredFloat hero_cur_def;

	public ObscuredFloat hero_cur_def_head;

	public ObscuredFloat hero_cur_def_body;

	public ObscuredFloat hero_cur_def_limbs;

	public ObscuredInt hero_cur_weaponID;

	public ObscuredInt hero_Unique_weaponID;

	public ObscuredInt hero_cur_weaponStar;

	/// <summary>
	/// Sums over the five equipment slots, rebuilt from zero by InitEquipData.
	/// </summary>
	public ObscuredFloat hero_Equip_HP;

	public ObscuredFloat hero_Equip_speed;

	public ObscuredFloat hero_Equip_crit;

	public ObscuredFloat hero_Equip_wpn;

	public ObscuredFloat hero_Equip_def;

	public ObscuredFloat hero_Equip_item_cool;

	public ObscuredFloat hero_Equip_reload_speed;

	public ObscuredFloat hero_Equip_item_power;

	public ObscuredFloat hero_Equip_combat_add;

	/// <summary>
	/// Final values: current value plus the equipment sum, or equipment alone for the item and
	/// reload stats.
	/// </summary>
	public ObscuredInt hero_total_HP;

	public ObscuredFloat hero_total_speed;

	public ObscuredFloat hero_total_crit;

	public ObscuredFloat hero_total_wpn;

	public ObscuredFloat hero_total_def;

	public ObscuredFloat hero_total_item_cool;

	public ObscuredFloat hero_total_reload_speed;

	public ObscuredFloat hero_total_item_power;

	public ObscuredFloat hero_total_ExpAdd;

	/// <summary>
	/// Holds five slots once initAllData has run; InitEquipData and UpgradeEquip index it directly.
	/// </summary>
	public EquipData[] m_equipsData;

	public HeroData()
	{
		// Uses the first hero row's ID, level 1 and the first wpn_up row's weapon ID.
		initAllData((int)hero.Instance().getFloat(0, "hero_ID"), 1, (int)wpn_up.Instance().getFloat(0, "wpn_all_ID"));
	}

	public HeroData(ObscuredInt _roleID, ObscuredInt _level)
	{
		initAllData(_roleID, _level, (int)wpn_up.Instance().getFloat(0, "wpn_all_ID"));
	}

	public HeroData(ObscuredInt _roleID, ObscuredInt _level, ObscuredInt[] _equip)
	{
		initAllData(_roleID, _level, (int)wpn_up.Instance().getFloat(0, "wpn_all_ID"), _equip);
	}

	public HeroData(ObscuredInt _roleID, ObscuredInt _level, ObscuredInt _weaponID, ObscuredInt[] _equip)
	{
		initAllData(_roleID, _level, _weaponID, _equip);
	}

	private void initAllData()
	{
		LoadHeroData();
	}

	public void initAllData(ObscuredInt _roleID, ObscuredInt _level, ObscuredInt _weaponID)
	{
		// The array is new, so every slot is null and gets filled from the player's saved
		// m_equipID, which must hold at least five IDs.
		m_equipsData = new EquipData[5];
		for (int i = 0; i < 5; i++)
		{
			if (m_equipsData[i] == null)
			{
				m_equipsData[i] = new EquipData(PlayerDataManager.GetInstance().P_playerData.m_equipID[i]);
			}
		}
		hero_ID = _roleID;
		hero_cur_level = _level;
		hero_cur_weaponID = _weaponID;
		initAllData();
	}

	public void initAllData(ObscuredInt _roleID, ObscuredInt _level, ObscuredInt _weaponID, ObscuredInt[] _equip)
	{
		// An array with fewer than five IDs is replaced by the player's saved IDs; _equip itself
		// must not be null.
		if (_equip.Length < 5)
		{
			_equip = PlayerDataManager.GetInstance().P_playerData.m_equipID;
		}
		m_equipsData = new EquipData[5];
		for (int i = 0; i < 5; i++)
		{
			if (m_equipsData[i] == null)
			{
				m_equipsData[i] = new EquipData(_equip[i]);
			}
		}
		hero_ID = _roleID;
		hero_cur_level = _level;
		hero_cur_weaponID = _weaponID;
		initAllData();
	}

	public void LoadHeroData()
	{
		LoadHeroData(hero_ID);
	}

	public void LoadHeroData(int _heroID)
	{
		LoadHeroData(_heroID, hero_cur_level);
	}

	public void LoadHeroData(int _heroID, int _level)
	{
		hero_cur_level = _level;
		hero_model = hero.Instance().getFloatById(_heroID.ToString(), "hero_model");
		hero_name = hero.Instance().getById(_heroID.ToString(), "hero_name");
		hero_BaseHP = hero.Instance().getIntById(_heroID.ToString(), "hero_HP");
		hero_Basespeed = hero.Instance().getFloatById(_heroID.ToString(), "hero_speed");
		hero_Basecrit = hero.Instance().getFloatById(_heroID.ToString(), "hero_crit");
		hero_Basewpn = hero.Instance().getFloatById(_heroID.ToString(), "hero_wpn");
		hero_Basedef = hero.Instance().getFloatById(_heroID.ToString(), "hero_def");
		hero_Type = hero.Instance().getIntById(_heroID.ToString(), "hero_type");
		// The level row key is built from the hero_ID field, e.g. hero 3 at level 12 gives 3012.
		hero_all_ID = hero_ID * 1000 + hero_cur_level;
		// Order matters: InitTotalData adds the level bonuses and equipment sums loaded by these
		// earlier calls.
		LoadHeroUpData((int)(float)hero_all_ID);
		LoadDefenseData();
		InitEquipData();
		InitTotalData();
	}

	public void LoadHeroUpData(int _heroAllID)
	{
		// Overwrites ID and level with the values stored in the looked-up row.
		hero_ID = hero_up.Instance().getIntById(_heroAllID.ToString(), "hero_ID");
		hero_cur_level = hero_up.Instance().getIntById(_heroAllID.ToString(), "hero_LV");
		hero_MaxEXP = hero_up.Instance().getFloatById(_heroAllID.ToString(), "hero_MaxEXP");
		hero_TotalEXP = hero_up.Instance().getFloatById(_heroAllID.ToString(), "hero_TotalEXP");
		hero_HP_add = hero_up.Instance().getIntById(_heroAllID.ToString(), "hero_HP_add");
		// Each bonus read below is clamped to zero when the table gives a negative value.
		if (hero_HP_add < 0)
		{
			hero_HP_add = 0;
		}
		hero_speed_add = hero_up.Instance().getFloatById(_heroAllID.ToString(), "hero_speed_add");
		if (hero_speed_add < 0f)
		{
			hero_speed_add = 0f;
		}
		hero_crit_add = hero_up.Instance().getFloatById(_heroAllID.ToString(), "hero_crit_add");
		if (hero_crit_add < 0f)
		{
			hero_crit_add = 0f;
		}
		hero_wpn_add = hero_up.Instance().getFloatById(_heroAllID.ToString(), "hero_wpn_add");
		if (hero_wpn_add < 0f)
		{
			hero_wpn_add = 0f;
		}
		hero_def_add = hero_up.Instance().getFloatById(_heroAllID.ToString(), "hero_def_add");
		if (hero_def_add < 0f)
		{
			hero_def_add = 0f;
		}
		hero_Energy_max = hero_up.Instance().getFloatById(_heroAllID.ToString(), "hero_renew_max");
		if (hero_Energy_max < 0f)
		{
			hero_Energy_max = 0f;
		}
	}

	public void LoadDefenseData()
	{
		// Always reads defense row "1", so these values do not depend on the hero or level.
		hero_cur_def_head = defense.Instance().getFloatById("1", "def_head");
		if (hero_cur_def_head < 0f)
		{
			hero_cur_def_head = 0f;
		}
		hero_cur_def_body = defense.Instance().getFloatById("1", "def_body");
		if (hero_cur_def_body < 0f)
		{
			hero_cur_def_body = 0f;
		}
		hero_cur_def_limbs = defense.Instance().getFloatById("1", "def_limbs");
		if (hero_cur_def_limbs < 0f)
		{
			hero_cur_def_limbs = 0f;
		}
	}

	public int GetHeroMaxHP()
	{
		return hero_total_HP;
	}

	public bool HeroAddExp(ObscuredFloat _value)
	{
		// Returns false without any change when hero_MaxEXP is negative or the gain is negative.
		if (hero_MaxEXP < 0f)
		{
			return false;
		}
		if (_value < 0f)
		{
			Logger.LogWarning("Max level !");
			return false;
		}
		// The gain is truncated to an int, so 2.9 adds 2.
		hero_cur_EXP += (int)(float)_value;
		if ((int)hero_cur_EXP >= (float)hero_MaxEXP)
		{
			// Overflow carries: 120 experience against a maximum of 100 leaves 20 and raises the
			// level by one, then reloads that level's bonuses and MaxEXP.
			hero_cur_EXP = (int)((int)hero_cur_EXP - (float)hero_MaxEXP);
			hero_cur_level += 1;
			hero_all_ID = hero_ID * 1000 + hero_cur_level;
			LoadHeroUpData((int)(float)hero_all_ID);
			InitTotalData();
			// Reports the new level to DRAccount after the stats are recomputed.
			DRAccount.setLevel(hero_cur_level);
			// If the carried amount still reaches the new maximum, a call with zero gain runs
			// another level-up. The return stays true either way.
			if ((int)hero_cur_EXP >= (float)hero_MaxEXP)
			{
				HeroAddExp(0f);
			}
			return true;
		}
		return false;
	}

	public void UpgradeEquip(int _id, int _level)
	{
		// _id is a slot index from 0 to 4. Equipment sums and totals are rebuilt after the
		// upgrade.
		m_equipsData[_id].EquipUpGrade((float)_level);
		InitEquipData();
		InitTotalData();
	}

	public void InitEquipData()
	{
		hero_Equip_HP = 0f;
		hero_Equip_speed = 0f;
		hero_Equip_crit = 0f;
		hero_Equip_wpn = 0f;
		hero_Equip_item_cool = 0f;
		hero_Equip_def = 0f;
		hero_Equip_reload_speed = 0f;
		hero_Equip_item_power = 0f;
		hero_Equip_combat_add = 0f;
		// A value of -1 in a slot means the stat is absent, so it is skipped instead of
		// subtracted.
		for (int i = 0; i < 5; i++)
		{
			if (m_equipsData[i].hero_HP_add != -1f)
			{
				hero_Equip_HP += m_equipsData[i].hero_HP_add;
			}
			if (m_equipsData[i].hero_speed_add != -1f)
			{
				hero_Equip_speed += m_equipsData[i].hero_speed_add;
			}
			if (m_equipsData[i].hero_crit_add != -1f)
			{
				hero_Equip_crit += m_equipsData[i].hero_crit_add;
			}
			if (m_equipsData[i].hero_wpn_add != -1f)
			{
				hero_Equip_wpn += m_equipsData[i].hero_wpn_add;
			}
			if (m_equipsData[i].hero_item_cool_add != -1f)
			{
				hero_Equip_item_cool += m_equipsData[i].hero_item_cool_add;
			}
			if (m_equipsData[i].hero_def_add != -1f)
			{
				hero_Equip_def += m_equipsData[i].hero_def_add;
			}
			if (m_equipsData[i].hero_reload_speed_add != -1f)
			{
				hero_Equip_reload_speed += m_equipsData[i].hero_reload_speed_add;
			}
			if (m_equipsData[i].hero_item_power_add != -1f)
			{
				hero_Equip_item_power += m_equipsData[i].hero_item_power_add;
			}
			// The combat bonus is gated on equipUp_equip_combat_add but adds the slot's
			// equip_combat value.
			if (m_equipsData[i].equipUp_equip_combat_add != -1f)
			{
				hero_Equip_combat_add += m_equipsData[i].equip_combat;
			}
		}
	}

	public void InitTotalData()
	{
		// Current stats are base plus level bonus, e.g. base HP 500 with bonus 60 gives 560.
		hero_cur_HP = hero_BaseHP + hero_HP_add;
		hero_cur_speed = hero_Basespeed + hero_speed_add;
		hero_cur_crit = hero_Basecrit + hero_crit_add;
		hero_cur_wpn = hero_Basewpn + hero_wpn_add;
		hero_cur_def = hero_Basedef + hero_def_add;
		// In PUBG mode HP is fixed at 100000 and ignores base, level and equipment.
		if (GlobalLevelData.Instance.IsPUBG())
		{
			hero_total_HP = 100000;
		}
		else
		{
			// The float sum is truncated, so 560 plus 12.7 equipment HP gives 572.
			hero_total_HP = (int)((float)hero_cur_HP + hero_Equip_HP);
		}
		hero_total_speed = hero_cur_speed + hero_Equip_speed;
		hero_total_crit = hero_cur_crit + hero_Equip_crit;
		hero_total_wpn = hero_cur_wpn + hero_Equip_wpn;
		hero_total_def = hero_cur_def + hero_Equip_def;
		// These three come only from equipment, and the experience multiplier is fixed at 1.
		hero_total_item_cool = hero_Equip_item_cool;
		hero_total_reload_speed = hero_Equip_reload_speed;
		hero_total_item_power = hero_Equip_item_power;
		hero_total_ExpAdd = 1f;
	}

	public static string GetHeroResourceId(int roleId)
	{
		return hero.Instance().getById(roleId.ToString(), "hero_res");
	}

	public static Vector3 GetHeroLocalPos(int heroId)
	{
		return hero.Instance().GetVect3ById(heroId.ToString(), "hero_local_pos");
	}

	public static float GetHeroDropFactor(int heroId)
	{
		return hero.Instance().getFloatById(heroId.ToString(), "hero_drop");
	}

	public static string GetHeroIcon(int heroId)
	{
		return hero.Instance().getById(heroId.ToString(), "hero_icon");
	}

	public static Vector3 GetHeroRightAngle(int heroId)
	{
		return hero.Instance().GetVect3ById(heroId.ToString(), "hero_right_angle");
	}

	public static BuyManager.EN_KindType GetHeroBuyID(int heroId)
	{
		return (BuyManager.EN_KindType)hero.Instance().getIntById(heroId.ToString(), "hero_product");
	}

	/// <summary>
	/// Makes one entry per hero table row, paired with whether the save holds that role, and sorts
	/// by Id ascending.
	/// </summary>
	public static List<HeroPossession> GetHeroPossessionList()
	{
		List<HeroPossession> list = new List<HeroPossession>();
		List<Dictionary<string, string>> dataList = hero.Instance().DataList;
		for (int i = 0; i < dataList.Count; i++)
		{
			// The hero_ID column must parse as an int, or int.Parse throws.
			int num = int.Parse(dataList[i]["hero_ID"]);
			HeroPossession heroPossession = default(HeroPossession);
			heroPossession.Id = num;
			heroPossession.Has = SaveManager.Instance.HaveRole(num);
			HeroPossession item = heroPossession;
			list.Add(item);
		}
		list.Sort();
		return list;
	}
}
/// <summary>
/// Orders by Id only and ignores Has. CompareTo throws if given anything other than a
/// HeroPossession.
/// </summary>
public struct HeroPossession : System.IComparable
{
	public ObscuredInt Id;
	public ObscuredBool Has;

	public int CompareTo(object obj)
	{
		HeroPossession heroPossession = (HeroPossession)obj;
		if ((int)Id < (int)heroPossession.Id)
		{
			return -1;
		}
		if ((int)Id > (int)heroPossession.Id)
		{
			return 1;
		}
		return 0;
	}
}

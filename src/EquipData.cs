/*
 * Builds one equipment item's stats from two CSV tables. The equip_up table is keyed by a full
 * upgrade ID and gives the item's base ID, level and upgrade bonuses. The equip table is keyed by
 * that base ID and gives type, name, picture, combat value and base bonuses. Both constructors run
 * LoadUpData, which reads the upgrade fields, then LoadDataByID, then InitAllData, which adds base
 * and upgrade bonuses into the hero_*_add totals; the totals depend on fields that both loads set
 * first. EquipUpGrade raises the level, rebuilds the full ID, reloads everything and saves the new
 * ID into the player data.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class EquipData
{
	//数值随等级提升而变化
	public ObscuredFloat equip_ID;				//装备ID
	public ObscuredFloat equip_type;			//装备类型
	public string equip_name;				//名称
	public string equip_pic;					//装备图片
	public ObscuredFloat equip_combat;			//装备战斗力
	public ObscuredFloat hero_Base_HP_add;		//基础HP
	public ObscuredFloat hero_Base_def_add;		//基础防御
	public ObscuredFloat hero_Base_crit_add;		//基础暴击
	public ObscuredFloat hero_Base_reload_speed_add; //基础换弹速度
	public ObscuredFloat hero_Base_item_cool_add;		//基础道具冷却
	public ObscuredFloat hero_Base_speed_add;			//基础移动速度
	public ObscuredFloat hero_Base_item_power_add;		//基础道具威力
	public ObscuredFloat hero_Base_wpn_add;			//枪械专精


	//强化数据
	public ObscuredFloat equipUp_equip_all_ID;	//装备完整ID
	public ObscuredFloat equipUp_equip_combat_add; //装备战斗力
	public ObscuredFloat equipUp_equip_money; //装备强化花费货币
	public ObscuredFloat equipUp_hero_HP_add;		//强化HP
	public ObscuredFloat equipUp_hero_def_add;		//强化防御
	public ObscuredFloat equipUp_hero_crit_add;		//强化暴击
	public ObscuredFloat equipUp_hero_reload_speed_add; //强化换弹速度
	public ObscuredFloat equipUp_hero_item_cool_add;		//强化道具冷却
	public ObscuredFloat equipUp_hero_speed_add;			//强化移动速度
	public ObscuredFloat equipUp_hero_item_power_add;		//强化道具威力

	/// <summary>
	/// Level comes from the equip_LV column and changes only through EquipUpGrade, which also
	/// rebuilds the full ID from it.
	/// </summary>
	ObscuredFloat m_equip_curExp;	//装备当前经验
	ObscuredFloat m_equip_curlevel;	//装备当前等级

	//数值加强
	public ObscuredFloat hero_HP_add;		//HP加成
	public ObscuredFloat hero_def_add;		//防御加成
	public ObscuredFloat hero_crit_add;		//暴击加成
	public ObscuredFloat hero_reload_speed_add; //换弹速度加成
	public ObscuredFloat hero_item_cool_add;		//道具冷却加成
	public ObscuredFloat hero_speed_add;			//移动速度加成
	public ObscuredFloat hero_item_power_add;		//道具威力加成
	public ObscuredFloat hero_wpn_add;			//枪械专精加成

	/// <summary>
	/// Reads equip_all_ID at index 0 of equip_up and loads that entry, so a no-argument instance
	/// starts as whatever item that row describes.
	/// </summary>
	public EquipData()
	{
		equipUp_equip_all_ID = equip_up.Instance().getFloat(0, "equip_all_ID");
		LoadUpData((int)equipUp_equip_all_ID);
	}

	//强化等级
	public EquipData(ObscuredInt _id)
	{
		LoadUpData(_id);
	}

	/// <summary>
	/// Stores the full ID first because every lookup below uses its string form as the row key.
	/// </summary>
	void LoadUpData(ObscuredInt _all_ID)
	{
		equipUp_equip_all_ID = (int)_all_ID;
		equip_ID = equip_up.Instance().getFloatById(equipUp_equip_all_ID.ToString(), "equip_ID");
		m_equip_curlevel = equip_up.Instance().getFloatById(equipUp_equip_all_ID.ToString(), "equip_LV");
		equipUp_equip_combat_add = equip_up.Instance().getFloatById(equipUp_equip_all_ID.ToString(), "equip_combat_add");
		equipUp_hero_HP_add = equip_up.Instance().getFloatById(equipUp_equip_all_ID.ToString(), "hero_HP_add");
		equipUp_hero_def_add = equip_up.Instance().getFloatById(equipUp_equip_all_ID.ToString(), "hero_def_add");
		equipUp_hero_crit_add = equip_up.Instance().getFloatById(equipUp_equip_all_ID.ToString(), "hero_crit_add");
		equipUp_hero_reload_speed_add = equip_up.Instance().getFloatById(equipUp_equip_all_ID.ToString(), "hero_reload_speed_add");
		equipUp_hero_item_cool_add = equip_up.Instance().getFloatById(equipUp_equip_all_ID.ToString(), "hero_item_cool_add");
		equipUp_hero_speed_add = equip_up.Instance().getFloatById(equipUp_equip_all_ID.ToString(), "hero_speed_add");
		equipUp_hero_item_power_add = equip_up.Instance().getFloatById(equipUp_equip_all_ID.ToString(), "hero_item_power_add");

		// Base stats must be loaded before InitAllData, which adds them to the upgrade values read
		// above.
		LoadDataByID(equip_ID);
		InitAllData();
	}

	//获取数据
	public void LoadDataByID(ObscuredFloat _id)
	{
		equip_type = equip.Instance().getFloatById(_id.ToString(), "equip_type");
		equip_name = equip.Instance().getById(_id.ToString(), "equip_name");
		equip_pic = equip.Instance().getById(_id.ToString(), "equip_pic");
		equip_combat = equip.Instance().getFloatById(_id.ToString(), "equip_combat");
		hero_Base_HP_add = equip.Instance().getFloatById(_id.ToString(), "hero_HP_add");
		hero_Base_def_add = equip.Instance().getFloatById(_id.ToString(), "hero_def_add");
		hero_Base_crit_add = equip.Instance().getFloatById(_id.ToString(), "hero_crit_add");
		hero_Base_reload_speed_add = equip.Instance().getFloatById(_id.ToString(), "hero_reload_speed_add");
		hero_Base_item_cool_add = equip.Instance().getFloatById(_id.ToString(), "hero_item_cool_add");
		hero_Base_speed_add = equip.Instance().getFloatById(_id.ToString(), "hero_speed_add");
		hero_Base_item_power_add = equip.Instance().getFloatById(_id.ToString(), "hero_item_power_add");
		hero_Base_wpn_add = equip.Instance().getFloatById(_id.ToString(), "hero_wpn_add");
	}

	//初始化
	void InitAllData()
	{
		//hero属性加成
		hero_HP_add = hero_Base_HP_add + equipUp_hero_HP_add;
		hero_def_add = hero_Base_def_add + equipUp_hero_def_add;
		hero_crit_add = hero_Base_crit_add + equipUp_hero_crit_add;
		hero_reload_speed_add = hero_Base_reload_speed_add + equipUp_hero_reload_speed_add;
		hero_item_cool_add = hero_Base_item_cool_add + equipUp_hero_item_cool_add;
		hero_speed_add = hero_Base_speed_add + equipUp_hero_speed_add;
		hero_item_power_add = hero_Base_item_power_add + equipUp_hero_item_power_add;
		// Gun mastery has no upgrade column, so its total is the base value alone.
		hero_wpn_add = hero_Base_wpn_add;

		//装备战斗力
		if (equip_combat < 0)
		{
			equip_combat = 0;
		}
		equip_combat = equip_combat + equipUp_equip_combat_add;
	}

	//强化
	public void EquipUpGrade(ObscuredFloat _addlevel)
	{
		m_equip_curlevel = m_equip_curlevel + _addlevel;
		// Full ID is base ID times 1000 plus level, e.g. base 203 at level 4 upgraded by 1 gives
		// 203005.
		equipUp_equip_all_ID = equip_ID * 1000 + m_equip_curlevel;
		
		LoadUpData((int)equipUp_equip_all_ID);
		//更新玩家数据
		PlayerDataManager.GetInstance().P_playerData.m_equipID[(int)(equip_ID-201)] = (int)equipUp_equip_all_ID;
		SaveManager.Instance.SavePlayerData(PlayerDataManager.GetInstance().P_playerData);
	}
}

/*
 * Static helpers for the PVP screens. They total the player's combat power from PlayerDataManager,
 * map a score, experience or power value onto rows of the config tables by scanning ascending
 * thresholds, and pick division sprites through IconManager. They also build the statistics and
 * client-info messages. EnterLevel and Revenge take the server's reply and unpack its compressed
 * CSV strings and factor data into the BaseData singleton. Only after that do they call
 * PvpNetManager.GotoBattle, so the battle starts with everything filled in. The class holds no
 * state of its own, and all shared data lives in those singletons.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Network;
using pvp;
using UnityEngine;

public class PVP_PublicMethod
{
	/// <summary>
	/// Adds Weapon_all_combat for each of the slots 0, 1 and 2 whose wpn_ID is positive, so empty
	/// slots count as zero. The total is kept as a float and truncated once at the end.
	/// m_weaponData must hold at least three entries.
	/// </summary>
	public static int GetWeaponPower()
	{
		float power = 0f;
		if ((int)PlayerDataManager.GetInstance().m_weaponData[0].wpn_ID > 0)
		{
			power += (float)PlayerDataManager.GetInstance().m_weaponData[0].Weapon_all_combat;
		}
		if ((int)PlayerDataManager.GetInstance().m_weaponData[1].wpn_ID > 0)
		{
			power += (float)PlayerDataManager.GetInstance().m_weaponData[1].Weapon_all_combat;
		}
		if ((int)PlayerDataManager.GetInstance().m_weaponData[2].wpn_ID > 0)
		{
			power += (float)PlayerDataManager.GetInstance().m_weaponData[2].Weapon_all_combat;
		}
		return (int)power;
	}

	/// <summary>
	/// Equipment combat counts only when a hero is set. The hero_up lookup runs either way.
	/// </summary>
	public static int GetDefensePower()
	{
		float power = 0f;
		if ((int)PlayerDataManager.GetInstance().m_playerData.hero_ID != 0)
		{
			power += (float)PlayerDataManager.GetInstance().m_playerData.hero_Equip_combat_add;
		}
		// The row id packs hero and level as hero_ID*1000+level, so hero 3 at level 12 gives
		// "3012". With hero_ID 0 the id is just the level.
		string id = ((int)PlayerDataManager.GetInstance().m_playerData.hero_ID * 1000 + (int)PlayerDataManager.GetInstance().m_playerData.hero_cur_level).ToString();
		float heroCombatAdd = hero_up.Instance().getIntById(id, "hero_combat_add");
		power += heroCombatAdd;
		return (int)power;
	}

	/// <summary>
	/// Holds the same sums as GetWeaponPower plus GetDefensePower, but truncates once at the end
	/// instead of once per part.
	/// </summary>
	public static int GetFightCapital()
	{
		float power = 0f;
		if ((int)PlayerDataManager.GetInstance().m_weaponData[0].wpn_ID > 0)
		{
			power += (float)PlayerDataManager.GetInstance().m_weaponData[0].Weapon_all_combat;
		}
		if ((int)PlayerDataManager.GetInstance().m_weaponData[1].wpn_ID > 0)
		{
			power += (float)PlayerDataManager.GetInstance().m_weaponData[1].Weapon_all_combat;
		}
		if ((int)PlayerDataManager.GetInstance().m_weaponData[2].wpn_ID > 0)
		{
			power += (float)PlayerDataManager.GetInstance().m_weaponData[2].Weapon_all_combat;
		}
		if ((int)PlayerDataManager.GetInstance().m_playerData.hero_ID != 0)
		{
			power += (float)PlayerDataManager.GetInstance().m_playerData.hero_Equip_combat_add;
		}
		string id = ((int)PlayerDataManager.GetInstance().m_playerData.hero_ID * 1000 + (int)PlayerDataManager.GetInstance().m_playerData.hero_cur_level).ToString();
		float heroCombatAdd = hero_up.Instance().getIntById(id, "hero_combat_add");
		power += heroCombatAdd;
		return (int)power;
	}

	/// <summary>
	/// Checks against the PVP_points_online thresholds. A score at or above the last row's
	/// total_points gets that row's drop. Otherwise it finds the index i with row i &lt;= score
	/// &lt; row i+1 and returns the drop whose id is i+1. With thresholds 0, 100 and 200, a score
	/// of 150 stops at i=1 and reads id "2". A score below the first threshold returns 0.
	/// </summary>
	public static ObscuredInt GetPvpDrop(ObscuredInt _score)
	{
		if ((int)_score >= PVP_points_online.Instance().getIntById(PVP_points_online.Instance().num().ToString(), "total_points"))
		{
			return PVP_points_online.Instance().getIntById(PVP_points_online.Instance().num().ToString(), "pvp_drop");
		}
		for (int i = 0; i < PVP_points_online.Instance().num() - 1; i++)
		{
			int lower = PVP_points_online.Instance().getInt(i, "total_points");
			int upper = PVP_points_online.Instance().getInt(i + 1, "total_points");
			if ((int)_score >= lower && (int)_score < upper)
			{
				return PVP_points_online.Instance().getIntById((i + 1).ToString(), "pvp_drop");
			}
		}
		return 0;
	}

	/// <summary>
	/// Sorts in place with a selection sort, largest m_battleID first. Equal keys may change order.
	/// Lists of zero or one item are left untouched.
	/// </summary>
	public static void SelectSort(List<BaseRankData> _list)
	{
		int count = _list.Count;
		for (int i = 0; i < count - 1; i++)
		{
			int maxIndex = i;
			for (int j = i + 1; j < count; j++)
			{
				if (_list[j].m_battleID > _list[maxIndex].m_battleID)
				{
					maxIndex = j;
				}
			}
			if (maxIndex != i)
			{
				// Swaps the item holding the largest remaining m_battleID into position i.
				BaseRankData temp = new BaseRankData();
				temp = _list[maxIndex];
				_list[maxIndex] = _list[i];
				_list[i] = temp;
			}
		}
	}

	/// <summary>
	/// Returns a 1-based division. The thresholds come from PVP_points_online, but the top case
	/// returns the row count of PVP_points. Between two thresholds the result is i+1. For example,
	/// thresholds 0, 100 and 200 with a score of 120 give 2. A score below the first threshold
	/// gives 0.
	/// </summary>
	public static int GetPVPDivision(int _score)
	{
		int topPoints = PVP_points_online.Instance().getIntById(PVP_points_online.Instance().num().ToString(), "total_points");
		if (_score >= topPoints)
		{
			return PVP_points.Instance().num();
		}
		for (int i = 0; i < PVP_points_online.Instance().num() - 1; i++)
		{
			int lower = PVP_points_online.Instance().getInt(i, "total_points");
			int upper = PVP_points_online.Instance().getInt(i + 1, "total_points");
			if (_score >= lower && _score < upper)
			{
				return i + 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Uses the same scan as GetPVPDivision, all on PVP_points. A score at or above the last row's
	/// total_points returns num(). A score inside [row i, row i+1) returns i+1, and one below row 0
	/// returns 0.
	/// </summary>
	public static int GetDivision(int _score)
	{
		if (_score >= PVP_points.Instance().getIntById(PVP_points.Instance().num().ToString(), "total_points"))
		{
			return PVP_points.Instance().num();
		}
		for (int i = 0; i < PVP_points.Instance().num() - 1; i++)
		{
			int lower = PVP_points.Instance().getInt(i, "total_points");
			int upper = PVP_points.Instance().getInt(i + 1, "total_points");
			if (_score >= lower && _score < upper)
			{
				return i + 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Uses the same threshold scan over chiji_points. It returns a 1-based row number, the row
	/// count at or above the top threshold, and 0 below the first one.
	/// </summary>
	public static int Getchiji(int _score)
	{
		int count = chiji_points.Instance().num();
		int topPoints = chiji_points.Instance().getIntById(count.ToString(), "total_points");
		if (_score >= topPoints)
		{
			return chiji_points.Instance().num();
		}
		for (int i = 0; i < chiji_points.Instance().num() - 1; i++)
		{
			int lower = chiji_points.Instance().getInt(i, "total_points");
			int upper = chiji_points.Instance().getInt(i + 1, "total_points");
			if (_score >= lower && _score < upper)
			{
				return i + 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Five divisions share one tier, found by (division-1)/5. Divisions 1–5 are Bronze, 6–10
	/// Silver, 11–15 Golden, 16–20 Diamond, and 21 and above Superior. Division 0 gives -1/5, which
	/// C# truncates to 0, so it shows Bronze.
	/// </summary>
	public static Sprite GetDivisionLogo(int _division)
	{
		int tier = (_division - 1) / 5;
		switch (tier)
		{
		case 0:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Bronze_Division_Logo");
		case 1:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Silver_Division_Logo");
		case 2:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Golden_Division_Logo");
		case 3:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Diamond_Division_Logo");
		case 4:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Superior_Division_Logo");
		default:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Superior_Division_Logo");
		}
	}

	/// <summary>
	/// Uses the same five-per-tier grouping as GetDivisionLogo, but returns the tier's name sprite
	/// instead of its logo.
	/// </summary>
	public static Sprite GetDivisionType(int _division)
	{
		int tier = (_division - 1) / 5;
		switch (tier)
		{
		case 0:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Bronze_Division");
		case 1:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Silver_Division");
		case 2:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Golden_Division");
		case 3:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Diamond_Division");
		case 4:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Superior_Division");
		default:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Superior_Division");
		}
	}

	/// <summary>
	/// step is the 1–5 position inside the tier, and it maps to the sprites in reverse. Division 7
	/// gives tier 1 and step 2, which shows Lv4. Division 10 gives step 5, which shows Lv1.
	/// Division 0 gives step 0 and falls to the default Lv1.
	/// </summary>
	public static Sprite GetDivisionTLv(int _division)
	{
		int tier = (_division - 1) / 5;
		int step = _division - tier * 5;
		switch (step)
		{
		case 1:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Division_Lv5");
		case 2:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Division_Lv4");
		case 3:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Division_Lv3");
		case 4:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Division_Lv2");
		case 5:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Division_Lv1");
		default:
			return IconManager.Instance.GetSpriteByImgName("BaseUI/Division_Lv1");
		}
	}

	/// <summary>
	/// Unlike the division lookups, this reads rows by 0-based index and returns the base_level of
	/// the lower-bound row i, not i+1. With EXP_total values 0, 50 and 120, an exp of 60 returns
	/// row 1's base_level. Exp at or above the last row returns the last row's level, and exp below
	/// row 0 returns 0.
	/// </summary>
	public static int GetBaseLevel(int _exp)
	{
		if (_exp >= PVP_base_level.Instance().getInt(PVP_base_level.Instance().num() - 1, "EXP_total"))
		{
			return PVP_base_level.Instance().getInt(PVP_base_level.Instance().num() - 1, "base_level");
		}
		for (int i = 0; i < PVP_base_level.Instance().num() - 1; i++)
		{
			int lower = PVP_base_level.Instance().getInt(i, "EXP_total");
			int upper = PVP_base_level.Instance().getInt(i + 1, "EXP_total");
			if (_exp >= lower && _exp < upper)
			{
				return PVP_base_level.Instance().getInt(i, "base_level");
			}
		}
		return 0;
	}

	/// <summary>
	/// Compares the string with ranking_ID on rows 0 to num()-2. A match gives id i+1. Each miss
	/// sets the id to num(), so when nothing matches the last row's name is used. If the table has
	/// one row or none, the loop never runs and the id stays 0.
	/// </summary>
	public static string GetRankTitle(string _rankNum)
	{
		int titleId = 0;
		for (int i = 0; i < rank_name.Instance().num() - 1; i++)
		{
			if (_rankNum == rank_name.Instance().get(i, "ranking_ID"))
			{
				titleId = i + 1;
				break;
			}
			titleId = rank_name.Instance().num();
		}
		return rank_name.Instance().getById(titleId.ToString(), "ranking_name");
	}

	/// <summary>
	/// Chooses a row by player_ce. Power at or above the last threshold takes the last row, and
	/// power below row 0 takes row 0. Otherwise it takes the upper-bound row i, where row i-1 &lt;=
	/// power &lt; row i. With thresholds 0, 1000 and 5000, a power of 2000 and a power of 6000 both
	/// land on row 2.
	/// </summary>
	public static PVP_factor GetFactor(int _power)
	{
		PVP_factor factor = new PVP_factor();
		int row = 0;
		if (_power >= PVP_factor.Instance().getInt(PVP_factor.Instance().num() - 1, "player_ce"))
		{
			row = PVP_factor.Instance().num() - 1;
		}
		else if (_power < PVP_factor.Instance().getInt(0, "player_ce"))
		{
			row = 0;
		}
		else
		{
			for (int i = 1; i < PVP_factor.Instance().num(); i++)
			{
				int lower = PVP_factor.Instance().getInt(i - 1, "player_ce");
				int upper = PVP_factor.Instance().getInt(i, "player_ce");
				if (_power >= lower && _power < upper)
				{
					row = i;
					break;
				}
			}
		}
		// The column names, spellings included, must match the PVP_factor table headers exactly.
		// Eight float columns are copied into a new PVP_factor object.
		factor.enemy_item_demage = PVP_factor.Instance().getFloat(row, "enemy_item_demage");
		factor.enemy_atk_demage = PVP_factor.Instance().getFloat(row, "enemy_atk_demage");
		factor.enemy_sniper_demage = PVP_factor.Instance().getFloat(row, "enemy_sniper_demage");
		factor.enemy_connon_demage = PVP_factor.Instance().getFloat(row, "enemy_connon_demage");
		factor.enemy_defense = PVP_factor.Instance().getFloat(row, "enemy_defense");
		factor.enemy_hp = PVP_factor.Instance().getFloat(row, "enemy_hp");
		factor.enemy_connon_hp = PVP_factor.Instance().getFloat(row, "enemy_connon_hp");
		factor.enemy_fort_hp = PVP_factor.Instance().getFloat(row, "enemy_fort_hp");
		return factor;
	}

	/// <summary>
	/// Only builds the request from the two helpers below. Nothing is sent here.
	/// </summary>
	public static CommitStatisticsReq CommitStatistics()
	{
		return new CommitStatisticsReq
		{
			statistics_info = PVP_PublicMethod.GetRMBStatisticsInfo(),
			clientinfo = PVP_PublicMethod.GetClientInfo()
		};
	}

	/// <summary>
	/// Takes the money totals from SaveManager and the uid and pay platform from the global
	/// settings. The honor cost value is converted to float and then to uint.
	/// </summary>
	public static RMBStatisticsInfo GetRMBStatisticsInfo()
	{
		return new RMBStatisticsInfo
		{
			etatistics_uid = FunctionSwitch.UID,
			total_money = (uint)SaveManager.Instance.LoadCostMoney(),
			cur_money = (uint)(float)SaveManager.Instance.LoadHonorCostMoney(),
			pay_platform_type = (string)GlobalData.PayPlatform
		};
	}

	/// <summary>
	/// Takes a snapshot of currencies, hero HP and defence, lifetime gold and diamond spending, and
	/// one GunInfo for each occupied slot among 0 to 2. Empty slots are skipped, so guninfo can
	/// hold zero to three entries.
	/// </summary>
	public static ClientInfo GetClientInfo()
	{
		ClientInfo clientInfo = new ClientInfo();
		clientInfo.gold = (int)PlayerDataManager.GetInstance().GoldMoney;
		clientInfo.diamond = (int)PlayerDataManager.GetInstance().Diamonds;
		clientInfo.health = (int)PlayerDataManager.GetInstance().m_playerData.hero_total_HP;
		clientInfo.defend = (int)(float)PlayerDataManager.GetInstance().m_playerData.hero_total_def;
		clientInfo.consume_gold = (int)SaveManager.Instance.LoadCostGold();
		clientInfo.consume_diamond = (int)SaveManager.Instance.LoadCostDiamond();
		for (int i = 0; i < 3; i++)
		{
			if ((int)PlayerDataManager.GetInstance().m_weaponData[i].wpn_ID > 0)
			{
				GunInfo gunInfo = new GunInfo();
				gunInfo.id = (int)PlayerDataManager.GetInstance().m_weaponData[i].gunData.WeaponID;
				gunInfo.star = (int)PlayerDataManager.GetInstance().m_weaponData[i].gunData.WeaponStar;
				// The gun level comes from WeaponDataManager's parts for that weapon ID, not from
				// the slot data.
				gunInfo.level = (int)WeaponDataManager.instance.GetParts((int)PlayerDataManager.GetInstance().m_weaponData[i].gunData.WeaponID).m_gunLevel;
				// A weapon with no skill (skillID 0 or less) reports skill level 0.
				if ((int)PlayerDataManager.GetInstance().m_weaponData[i].skillID > 0)
				{
					gunInfo.skill = (int)PlayerDataManager.GetInstance().m_weaponData[i].skillLevel;
				}
				else
				{
					gunInfo.skill = 0;
				}
				gunInfo.damage = (int)(float)PlayerDataManager.GetInstance().m_weaponData[i].Weapon_fire_power;
				gunInfo.type = PlayerDataManager.GetInstance().m_weaponData[i].gunData.WeaponType;
				clientInfo.guninfo.Add(gunInfo);
			}
		}
		return clientInfo;
	}

	/// <summary>
	/// Handles the server's reply to entering a PVP level. status 0 means success. A null
	/// deserialize result or any other status shows a network error, using -2 when the reply could
	/// not be parsed.
	/// </summary>
	public static bool EnterLevel(uint _cmd, byte[] _content)
	{
		bool result = false;
		EnterLevelRes enterLevelRes = PackCodec.Deserialize<EnterLevelRes>(_content);
		if (enterLevelRes != null && enterLevelRes.status == 0)
		{
			int fort_num = enterLevelRes.fortinfo.fort_num;
			BaseData.Instance.Fortnum = fort_num;
			string fort_level = enterLevelRes.fortinfo.fort_level;
			// Each fort field goes through the same steps: decode the string, uncompress the
			// bytes, read them as UTF-8, and wrap the text in a CSVReader. fort_level,
			// fort_level_all and fort_mode each go into their own BaseData slot.
			byte[] levelPacked = HttpUtility.Instance.Decode(fort_level);
			byte[] levelRaw = HttpUtility.Instance.UncompressBuffer(levelPacked);
			string levelText = global::System.Text.Encoding.UTF8.GetString(levelRaw);
			BaseData.Instance.LevelConfigData = new CSVReader("fort_level", levelText);
			string fort_level_all = enterLevelRes.fortinfo.fort_level_all;
			byte[] levelAllPacked = HttpUtility.Instance.Decode(fort_level_all);
			byte[] levelAllRaw = HttpUtility.Instance.UncompressBuffer(levelAllPacked);
			string levelAllText = global::System.Text.Encoding.UTF8.GetString(levelAllRaw);
			BaseData.Instance.LevelData = new CSVReader("fort_level_all", levelAllText);
			string fort_mode = enterLevelRes.fortinfo.fort_mode;
			byte[] modePacked = HttpUtility.Instance.Decode(fort_mode);
			byte[] modeRaw = HttpUtility.Instance.UncompressBuffer(modePacked);
			string modeText = global::System.Text.Encoding.UTF8.GetString(modeRaw);
			BaseData.Instance.Fortmode = new CSVReader("fort_mode", modeText);
			BaseData.Instance.BattleID = enterLevelRes.battle_id;
			BaseFightData baseFightData = new BaseFightData();
			BaseData.Instance.BaseFightData = baseFightData;
			string level_config = enterLevelRes.level_config;
			// level_config is only decoded, not uncompressed, before it is deserialized into the
			// fight's PVP_factor.
			byte[] factorBytes = HttpUtility.Instance.Decode(level_config);
			PVP_factor factor = PackCodec.Deserialize<PVP_factor>(factorBytes);
			baseFightData.Factor = factor;
			baseFightData.Power = (float)enterLevelRes.defend.power;
			baseFightData.DefendExtra = enterLevelRes.defend.defense_extra;
			BaseData.Instance.setUserInfo(BaseData.Instance.AttackerInfo, enterLevelRes.attack.name, enterLevelRes.attack.uid, enterLevelRes.attack.power, enterLevelRes.attack.score);
			BaseData.Instance.setUserInfo(BaseData.Instance.DefenderInfo, enterLevelRes.defend.name, enterLevelRes.defend.uid, enterLevelRes.defend.power, enterLevelRes.defend.score);
			BaseData.Instance.PvpAttackInfo = enterLevelRes.attack;
			// The attacker's defence is taken from clientinfo. Its attack is then rebuilt as the
			// sum of the gun damage values in the loop below, so two guns with 120 and 80 give
			// 200.
			BaseData.Instance.PvpAttackInfo.defend = enterLevelRes.clientinfo.defend;
			BaseData.Instance.PvpAttackInfo.attack = 0;
			for (int i = 0; i < enterLevelRes.clientinfo.guninfo.Count; i++)
			{
				BaseData.Instance.PvpAttackInfo.attack += enterLevelRes.clientinfo.guninfo[i].damage;
			}
			BaseData.Instance.PvpDefenderInfo = enterLevelRes.defend;
			BaseData.Instance.ClientInfo = enterLevelRes.clientinfo;
			// Counts this entry through SaveManager. Revenge does not do this.
			SaveManager.Instance.SaveEnterPVPCount(1);
			// Runs last, after every BaseData field the battle reads has been set.
			PvpNetManager.Instance.GotoBattle();
			result = true;
		}
		else
		{
			PopUiManager.GetInstance().ShowNetError((enterLevelRes != null) ? enterLevelRes.status : -2);
		}
		return result;
	}

	/// <summary>
	/// Follows the same decode-and-store flow as EnterLevel, but for a TakeRevengeRes reply. It
	/// differs in three ways: the attacker's power comes from attack plus defend, no entry count is
	/// saved, and a failure shows a fixed network-error dialog instead of the status code.
	/// </summary>
	public static bool Revenge(uint _cmd, byte[] _content)
	{
		bool result = false;
		TakeRevengeRes takeRevengeRes = PackCodec.Deserialize<TakeRevengeRes>(_content);
		if (takeRevengeRes != null && takeRevengeRes.status == 0)
		{
			int fort_num = takeRevengeRes.fortinfo.fort_num;
			BaseData.Instance.Fortnum = fort_num;
			string fort_level = takeRevengeRes.fortinfo.fort_level;
			byte[] levelPacked = HttpUtility.Instance.Decode(fort_level);
			byte[] levelRaw = HttpUtility.Instance.UncompressBuffer(levelPacked);
			string levelText = global::System.Text.Encoding.UTF8.GetString(levelRaw);
			BaseData.Instance.LevelConfigData = new CSVReader("fort_level", levelText);
			string fort_level_all = takeRevengeRes.fortinfo.fort_level_all;
			byte[] levelAllPacked = HttpUtility.Instance.Decode(fort_level_all);
			byte[] levelAllRaw = HttpUtility.Instance.UncompressBuffer(levelAllPacked);
			string levelAllText = global::System.Text.Encoding.UTF8.GetString(levelAllRaw);
			BaseData.Instance.LevelData = new CSVReader("fort_level_all", levelAllText);
			string fort_mode = takeRevengeRes.fortinfo.fort_mode;
			byte[] modePacked = HttpUtility.Instance.Decode(fort_mode);
			byte[] modeRaw = HttpUtility.Instance.UncompressBuffer(modePacked);
			string modeText = global::System.Text.Encoding.UTF8.GetString(modeRaw);
			BaseData.Instance.Fortmode = new CSVReader("fort_mode", modeText);
			BaseData.Instance.BattleID = takeRevengeRes.battle_id;
			BaseFightData baseFightData = new BaseFightData();
			BaseData.Instance.BaseFightData = baseFightData;
			baseFightData.Power = (float)takeRevengeRes.defend.power;
			baseFightData.DefendExtra = takeRevengeRes.defend.defense_extra;
			string level_config = takeRevengeRes.level_config;
			byte[] factorBytes = HttpUtility.Instance.Decode(level_config);
			PVP_factor factor = PackCodec.Deserialize<PVP_factor>(factorBytes);
			baseFightData.Factor = factor;
			// Uses the attack and defend values from the response as received, before they are
			// reassigned below from clientinfo and the gun damage total.
			BaseData.Instance.setUserInfo(BaseData.Instance.AttackerInfo, takeRevengeRes.attack.name, takeRevengeRes.attack.uid, takeRevengeRes.attack.attack + takeRevengeRes.attack.defend, takeRevengeRes.attack.score);
			BaseData.Instance.setUserInfo(BaseData.Instance.DefenderInfo, takeRevengeRes.defend.name, takeRevengeRes.defend.uid, takeRevengeRes.defend.power, takeRevengeRes.defend.score);
			BaseData.Instance.PvpAttackInfo = takeRevengeRes.attack;
			BaseData.Instance.PvpAttackInfo.defend = takeRevengeRes.clientinfo.defend;
			BaseData.Instance.PvpAttackInfo.attack = 0;
			for (int i = 0; i < takeRevengeRes.clientinfo.guninfo.Count; i++)
			{
				BaseData.Instance.PvpAttackInfo.attack += takeRevengeRes.clientinfo.guninfo[i].damage;
			}
			BaseData.Instance.PvpDefenderInfo = takeRevengeRes.defend;
			BaseData.Instance.ClientInfo = takeRevengeRes.clientinfo;
			// Runs only after the fort tables, factor and both player records are stored in
			// BaseData.
			PvpNetManager.Instance.GotoBattle();
			result = true;
		}
		else
		{
			// The dialog text is fixed and does not include the status value.
			PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "网络异常\n\n请检查网络", false, 0);
		}
		return result;
	}
}

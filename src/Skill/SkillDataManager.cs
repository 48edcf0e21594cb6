/*
 * Keeps a lazily created singleton list of weapon skill records loaded from SaveManager, together
 * with a running counter that supplies unique IDs. Records are looked up by weapon or by unique
 * ID. A weapon without a record gets one created at level 1 and saved, while the no-save variant
 * creates one at the configured highest level that exists only in memory. The upgrade and cost
 * helpers change the level and spend gold, diamonds or items through other managers.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
public class SkillDataManager {
	private static SkillDataManager m_instance;
	private static readonly object lockHelper = new object();
	public static SkillDataManager Instance {
		get {
			if (m_instance == null) {
				lock (lockHelper) {
					// The second check inside the lock stops two threads that both passed the
					// first check from each creating an instance.
					if (m_instance == null) {
						m_instance = new SkillDataManager();
					}
				}
			}
			return m_instance;
		}
	}
	public SkillDataManager(){
		dataList = SaveManager.Instance.LoadGunSkillData();
		indexID = SaveManager.Instance.LoadGunSkillDataIndex();
	}
	
	
	List<SkillData> dataList;
	ObscuredInt indexID;

	public void AddID(){
		// The counter is saved on every increment, so the next record's ID is one above the last
		// saved value.
		indexID++;
		SaveManager.Instance.SaveGunSkillDataIndex(indexID);
	}
	/// <summary>
	/// 添加武器带的技能
	/// </summary>
	/// <returns>The skill.</returns>
	/// <param name="weaponID">Weapon I.</param>
	public SkillData AddSkill(int weaponID){
		AddID();
		SkillData data = new SkillData();
		data.UniqueID = indexID;
		data.WeaponID = weaponID;
		data.SkillID = wpnConfig.Instance().getIntById(weaponID.ToString(),"skill_ID");
		data.SkillLevel = 1;
		dataList.Add(data);
		SaveManager.Instance.SaveGunSkillData(data);
		return data;
	}

	public ObscuredInt GetSkillUniqueID(int weaponID){
		SkillData data = GetSkillDataByWeaponID(weaponID);
		if(data == null){
			// A weapon seen for the first time gets a new saved level-1 record, so this call never
			// returns without an ID.
			data = AddSkill(weaponID);
		}
		return data.UniqueID;
	}

	public ObscuredInt GetSkillUniqueIDNoSave(int weaponID){
		// The counter moves up in memory only, and neither the counter nor the new record is
		// saved.
		indexID ++;
		SkillData data = new SkillData();
		data.UniqueID = indexID;
		data.WeaponID = weaponID;
		data.SkillID = wpnConfig.Instance().getIntById(weaponID.ToString(),"skill_ID");
		data.SkillLevel = SkillConfig.Instance().getIntById(data.SkillID.ToString(),"skill_highestlevel");
		dataList.Add(data);
		return data.UniqueID;
	}

	/// <summary>
	/// 通过武器ID找到技能
	/// </summary>
	/// <returns>The skill data by weapon I.</returns>
	/// <param name="weaponID">Weapon I.</param>
	public SkillData GetSkillDataByWeaponID(int weaponID){
		int count = dataList.Count;
		SkillData data = null;
		// Scans the whole list, so when several records match, the last one wins. Returns null
		// when none matches.
		for(int i = 0 ; i < count ; i++){
			if(dataList[i].WeaponID == weaponID){
				data =  dataList[i];
			}
		}
		return data;
	}


	/// <summary>
	/// 通过技能ID得到技能信息
	/// </summary>
	/// <returns>The skill data by unique I.</returns>
	/// <param name="uniqueID">Unique I.</param>
	public SkillData GetSkillDataByUniqueID(int uniqueID){
		int count = dataList.Count;
		SkillData data = null;
		for(int i = 0 ; i < count ; i++){
			if (dataList[i].UniqueID == uniqueID){
				data =  dataList[i];
			}
		}
		return data;
	}

	public SkillData GetGetSkillDataStandby(int WeaponID){
		// The record built here is not added to dataList and is not saved.
		SkillData data = new SkillData();
		data.UniqueID = 999;
		data.SkillLevel = 1;
		data.WeaponID = WeaponID;
		data.SkillID = wpnConfig.Instance().getIntById(data.WeaponID.ToString(),"skill_ID");
		return data;
	}


	/// <summary>
	/// 通过技能UID找到技能的等级
	/// </summary>
	/// <returns>The S ki l_ I d_ level.</returns>
	/// <param name="uniqueID">Unique I.</param>
	public string GetSKillIDAndLevel(int uniqueID){
		SkillData data = GetSkillDataByUniqueID(uniqueID);
		if(data == null){
			LogSystem.Logger.Log("找不到此ID: " + uniqueID + "的唯一技能");
			return string.Empty;
		}
		// The result looks like "12_3" for skill 12 at level 3.
		return data.SkillID + "_" + data.SkillLevel;
	}


	public ObscuredInt GetSKillLevel(int uniqueID){
		SkillData data = GetSkillDataByUniqueID(uniqueID);
		if(data == null){
			// -1 stands for an unknown unique ID.
			return -1;
		}
		return data.SkillLevel;
	}



	/// <summary>
	/// 升级武器技能
	/// </summary>
	/// <param name="data">Data.</param>
	public void UpgradeSkill(SkillData data){
		data.SkillLevel += 1;
		// The whole record is saved after each upgrade, so the new level persists.
		SaveManager.Instance.SaveGunSkillData(data);
	}

	public bool IsGoldEnough(int needGold){
		// Passes the cost negated to MoneyChange, and reports the gold use only when that call
		// returns true.
		if (PlayerDataManager.GetInstance().MoneyChange(-needGold))
		{
			DataReportManager.instance.useGold(46, needGold, PlayerDataManager.GetInstance().GoldMoney - needGold);
			return true;
		}
		return false;
	}
	
	public bool IsDiamondEnough(int needDiamond){
		if (PlayerDataManager.GetInstance().DiamondsChange(-needDiamond))
		{
			DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_WEAPONSKILLUP, needDiamond, PlayerDataManager.GetInstance().GoldMoney - needDiamond);
			return true;
		}
		return false;
	}

	public bool IsMaterEnough(ST_MATERS[] maters){
		// Returns false at the first material whose owned count is below the required count. An
		// empty array returns true.
		for (int i = 0; i < maters.Length; i++)
		{
			int itemCount = ItemManager.instance.getItemNumById(maters[i].m_id);
			if(itemCount < maters[i].m_count){
				return false;
			}
		}
		return true;
	}

	public void CosMater(ST_MATERS[] maters){
		for (int i = 0; i < maters.Length; i++)
		{
			// Removes each material by adding its count negated. This method does no count check
			// of its own.
			ItemManager.instance.AddItem(maters[i].m_id, -(int)maters[i].m_count); 
		}
	}
}

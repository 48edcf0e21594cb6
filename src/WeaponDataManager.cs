/*
 * Holds the single weapon-browsing state for the weapon UI: the shown type tab and index, the
 * per-type weapon tables keyed by ids such as 1101, and the compare mode. The constructor counts
 * weapons per type from wpnConfig. weaponDataInitLocal must create the tables before
 * loadWeaponData fills them from saved arrays and copies unlocked entries into GunDataManager.
 * Navigation methods derive the id 1000 + (type + 1) * 100 + index + 1, look it up in the matching
 * table, and send vp_GlobalEvent messages for UI listeners. Stat queries add star data and level
 * data into one ST_WEAPON.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class WeaponDataManager {
    /// <summary>
    /// Static fields initialise in textual order, so this instance is built before WEAPONNUM and
    /// the static fields below it receive their values; the constructor must not read them.
    /// </summary>
    public static readonly WeaponDataManager instance = new WeaponDataManager();
    /// <summary>
    /// weponChange reassigns it to the count of the current type; it is 4 until then. WeaponChange
    /// reads it as the right arrow's limit.
    /// </summary>
    public static int WEAPONNUM = 4;
    public static int WEAPON_TYPE_NUM = 4;
    public static int WEAPONMAXLEVEL = 40;
    public static int WEAPONALLNUM;
    private int WEAPON_TUJI_NUM;
    private int WEAPON_SNIPER_NUM;
    private int WEAPON_MACHINE_NUM;
    private bool m_haveFiveStarGun;

    public CL_WEAPONINFO m_curUiWeapon;
    public bool m_showAllWeapon = false;
    /// <summary>
    /// Index within the current type, starting at 0.
    /// </summary>
    public int m_currentUiWeapon;
    public int m_currentWeaponType;
    public int m_currentDataIndex;
    public int m_compareModel = WEAPONCOMPARELEVEL;
    public static int WEAPONCOMPARELEVEL = 0;
    public static int WEAPONCOMPAREMAX = 1;

    string KeyTujiGun = "tujiGun";
    string KeySniperGun = "sniperGun";
    string KeyMachineGun = "machineGun";
    public static int WEAPONPARTALLNUM = 7;

    public SortedDictionary<int, CL_WEAPONINFO> m_dicWeaponTuji;
    public SortedDictionary<int, CL_WEAPONINFO> m_dicWeaponSniper;
    public SortedDictionary<int, CL_WEAPONINFO> m_dicWeaponMachine;
    public SortedDictionary<int, CL_WEAPONINFO> m_dicWeaponShot;
    public ST_SAVEPARTS[] m_parts;


	private WeaponDataManager()
	{
		WEAPON_TUJI_NUM = 0;
		WEAPON_SNIPER_NUM = 0;
		WEAPON_MACHINE_NUM = 0;
		// Counts only config rows whose id lies in 1000–1999, grouped by wpn_type 1, 2 or 3; any
		// other type adds to no count. For example, id 1203 with type 2 adds one sniper.
		for(int i=0;i<wpnConfig.Instance().num();i++){
			int id = wpnConfig.Instance().getInt(i, "wpn_ID");
			if(id/1000 == 1){
				int type = wpnConfig.Instance().getIntById(id.ToString(),"wpn_type");
				
				switch(type){
				case 1: WEAPON_TUJI_NUM ++; break;
				case 2: WEAPON_SNIPER_NUM ++; break;
				case 3: WEAPON_MACHINE_NUM ++; break;
				default:  break;
				}
				
			}
			
			
		}
		WEAPONALLNUM = WEAPON_TUJI_NUM + WEAPON_SNIPER_NUM + WEAPON_MACHINE_NUM;
	}


    /// <summary>
    /// The tables must exist before loading, because loadDiction adds into them.
    /// </summary>
    public void weaponDataInitLocal() {
        m_dicWeaponTuji = new SortedDictionary<int, CL_WEAPONINFO>();
        m_dicWeaponSniper = new SortedDictionary<int, CL_WEAPONINFO>();
        m_dicWeaponMachine = new SortedDictionary<int, CL_WEAPONINFO>();
        m_dicWeaponShot = new SortedDictionary<int, CL_WEAPONINFO>();

        SaveManager.Instance.loadWeaponData();
    }




    /// <summary>
    /// Returns false without changes when the shown weapon is locked or when its level id (e.g.
    /// 1203 becomes 1203001) is already equipped.
    /// </summary>
    public bool weponEquip() {
        if (m_curUiWeapon.m_isLock) {
            return false;
        }
        if (PlayerDataManager.GetInstance().IsEquipedWeapon(getCurrentWeaponWithLevelId())) {
            return false;
        }
        PlayerDataManager.GetInstance().ChangeWeaponInPackage(m_currentWeaponType, getCurrentWeaponWithLevelId(), (int)m_curUiWeapon.m_star);
        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
        vp_GlobalEvent.Send(EventName.WEAPONEQUIPCHANGE);
        return true;
    }

    public void EquipWeapon(int id) {
        if (!IsNoHaveGunById(id)) {
            // Weapon ids encode the type in the hundreds: 1203 / 100 = 12, minus 11 gives type 1.
            // The star passed comes from the currently shown weapon, not from id.
            int type = (id/100) - 11;
            PlayerDataManager.GetInstance().ChangeWeaponInPackage(type, id * 1000 + 1, (int)m_curUiWeapon.m_star);
            vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
            vp_GlobalEvent.Send(EventName.WEAPONEQUIPCHANGE);
            vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
        }
    }

    public void weponChange(int idsrc) {
        // Type 3 and any unmatched type keep the assault count.
        WEAPONNUM = WEAPON_TUJI_NUM;
        switch (m_currentWeaponType) {
            case 1: WEAPONNUM = WEAPON_SNIPER_NUM; break;
            case 2: WEAPONNUM = WEAPON_MACHINE_NUM; break;
            case 3: break;
        }
        // Moving past either end clamps. With m_showAllWeapon, stepping right past the end of type
        // 0 moves to index 0 of type 1. Stepping left from index 0 of a later type moves to the
        // previous type at index 0. All other cases stay clamped.
        int id = m_currentUiWeapon + idsrc;
        if (id >= WEAPONNUM) {
            id = WEAPONNUM - 1;
            if (m_showAllWeapon) {
                if (m_currentWeaponType < 1) {
                    m_currentWeaponType++;
                    id = 0;
                }
                else {
                    id = WEAPONNUM - 1;
                }
            }
        }
        else if (id < 0) {
            id = 0;
            if (m_showAllWeapon) {
                if (m_currentWeaponType > 0) {
                    m_currentWeaponType--;
                }
                else {
                    id = 0;
                }
            }
        }
        m_currentUiWeapon = id;
        // Uses the WEAPONNUM counted before any type change above. For example, type 1 with 3
        // snipers at index 2 gives 5.
        m_currentDataIndex = m_currentWeaponType * WEAPONNUM + m_currentUiWeapon;
        // Type 1 at index 2 gives 1203. A missing key throws KeyNotFoundException, and type 3
        // leaves m_curUiWeapon as it was.
        int trueId = getWeaponId();
        switch (m_currentWeaponType) {
            case 0: m_curUiWeapon = m_dicWeaponTuji[trueId]; break;
            case 1: m_curUiWeapon = m_dicWeaponSniper[trueId]; break;
            case 2: m_curUiWeapon = m_dicWeaponMachine[trueId]; break;
        }

    }

    /// <summary>
    /// Always shows the first weapon of the new type; for example, type 2 gives 1301.
    /// m_currentDataIndex uses whatever WEAPONNUM the last weponChange set.
    /// </summary>
    public void weponChangeType(int id) {
        m_currentWeaponType = id;
        m_currentUiWeapon = 0;
        m_currentDataIndex = m_currentWeaponType * WEAPONNUM + m_currentUiWeapon;
        int trueId = 1000 + (id+1) * 100 + 1;
        switch (m_currentWeaponType) {
            case 0: m_curUiWeapon = m_dicWeaponTuji[trueId]; break;
            case 1: m_curUiWeapon = m_dicWeaponSniper[trueId]; break;
            case 2: m_curUiWeapon = m_dicWeaponMachine[trueId]; break;
        }
        vp_GlobalEvent.Send(EventName.WEAPONTYPECHANGE);
    }

    /// <summary>
    /// Jumps to an index within the current type without clamping; the table lookup throws if that
    /// index has no entry.
    /// </summary>
    public void weaponGotoIndex(int index) {
        m_currentUiWeapon = index;
        m_currentDataIndex = m_currentWeaponType * WEAPONNUM + m_currentUiWeapon;
        int trueId = 1000 + (m_currentWeaponType + 1) * 100 + index + 1;
        switch (m_currentWeaponType) {
            case 0: m_curUiWeapon = m_dicWeaponTuji[trueId]; break;
            case 1: m_curUiWeapon = m_dicWeaponSniper[trueId]; break;
            case 2: m_curUiWeapon = m_dicWeaponMachine[trueId]; break;
        }
       

        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
    }

    public bool weaponIsLocked() {
        return m_curUiWeapon.m_isLock;
    }

    /// <summary>
    /// Adds the gun at its configured highest star. It equips the gun only when the player's slot
    /// for its type, WeaponType - 1, has no unique id above zero.
    /// </summary>
    public void weaponUnLock(int id) {
        int heig = wpnConfig.Instance().getIntById(id.ToString(),"highest_star");
        GunData gun = GunDataManager.Instance.AddGun(id, heig);
        if ((int)PlayerDataManager.GetInstance().P_weaponData[gun.WeaponType - 1].m_UniqueID <= 0) {
            GunDataManager.Instance.UseGun(gun);
        }
    }


    public int getWeaponId() {
        int id = 1000 + (m_currentWeaponType + 1) * 100 + m_currentUiWeapon + 1;
        return id;
    }

    /// <summary>
    /// The level is fixed at 1, so every level id ends in 001.
    /// </summary>
    public int getCurrentWeaponLevel() {
        return 1;
    }

    public int getCurrentWeaponWithLevelId() {
        return getWeaponId() * 1000 + getCurrentWeaponLevel();
    }

    public int getWeaponHaveNum() {
        return GunDataManager.Instance.GetTotalGun();
    }

    public bool IsNoHaveGunById(int weaponID) {
        GunData gunData = GunDataManager.Instance.GetGunDataByWeaponID(weaponID);
        if (gunData != null) {
            return false;
        }
        return true;
    }

    public int getWeaponStarLevel(int id) {
        return wpnConfig.Instance().getIntById(id.ToString(), "highest_star");
    }

    public void weaponChangeCompareMode(int model) {
        if (m_compareModel != model) {
            m_compareModel = model;
            vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
        }
    }

    /// <summary>
    /// Searches linearly by m_weaponUniteID and requires m_parts to be set. When nothing matches,
    /// it returns a default struct whose m_level is null.
    /// </summary>
    public ST_SAVEPARTS GetParts(int weaponID) {
        for (int i = 0; i < m_parts.Length; i++) {
            if ((int)m_parts[i].m_weaponUniteID == weaponID) {
                return m_parts[i];
            }
        }
        return new ST_SAVEPARTS();
    }

    /// <summary>
    /// Scans every weapon id of the type (e.g. 1201 to 1203) and checks each owned one at its
    /// current star, keyed like "1202_3"; any hit makes the result true. Types other than 1 and 2
    /// use the assault count.
    /// </summary>
    public bool IsWeaponTypeUp(int type) {
        bool isUp = false;
        int id = 0;
        int haveGunNum = instance.WEAPON_TUJI_NUM;
        switch (type) {
            case 1: haveGunNum = instance.WEAPON_SNIPER_NUM; break;
            case 2: haveGunNum = instance.WEAPON_MACHINE_NUM; break;
        }
        for (int j = 0; j < haveGunNum; j++) {
            id = 1000 + (type + 1) * 100 + j + 1;
            if (!IsNoHaveGunById(id)) {
                int star = (int)GunDataManager.Instance.GetGunDataByWeaponID(id).WeaponStar;
                if (IsWeaponUp(id + "_" + star)) {
                    isUp = true;
                }
            }
        }
        return isUp;
    }

    /// <summary>
    /// Assumes each table holds consecutive keys starting at 1101, 1201 or 1301. Returns true when
    /// any entry has m_obtainState 1.
    /// </summary>
    public bool IsHaveNewWeaponByType(int type) {
        switch (type) {
            case 0:
                for (int i = 0; i < m_dicWeaponTuji.Count; i++) {

                    if (m_dicWeaponTuji[1101 + i].m_obtainState == 1) {
                        return true;
                    }
                }
                return false;
            case 1:
                for (int i = 0; i < m_dicWeaponSniper.Count; i++) {
                    if (m_dicWeaponSniper[1201 + i].m_obtainState == 1) {
                        return true;
                    }
                }
                return false;
            case 2:
                for (int i = 0; i < m_dicWeaponMachine.Count; i++) {
                    if (m_dicWeaponMachine[1301 + i].m_obtainState == 1) {
                        return true;
                    }
                }
                return false;
            default:
                return false;
        }
 
    }

    #region 加载保存
    // 保存
    public void saveWeaponData() {
        // Persists three tables; m_dicWeaponShot is not saved.
        saveDiction(m_dicWeaponTuji, KeyTujiGun, WEAPON_TUJI_NUM);
        saveDiction(m_dicWeaponSniper, KeySniperGun, WEAPON_SNIPER_NUM);
        saveDiction(m_dicWeaponMachine, KeyMachineGun, WEAPON_MACHINE_NUM);
    }

	//原始数据
    public void saveDiction(SortedDictionary<int, CL_WEAPONINFO> m_dic, string key, int num) {
        int[] idArr = new int[num];
        bool[] isLockArr = new bool[num];
        int[] starArr = new int[num];
        int i = 0;
        foreach (var gun in m_dic) {
            idArr[i] = gun.Value.m_id;
            isLockArr[i] = gun.Value.m_isLock;
            starArr[i] = gun.Value.m_star;
            int heigh = wpnConfig.Instance().getIntById(gun.Value.m_id.ToString(), "highest_star");
            if (heigh == 5 && !gun.Value.m_isLock) {
                m_haveFiveStarGun = true;
            }

            i++;
            PlayerPrefs.SetInt("obtainState" + gun.Value.m_id, gun.Value.m_obtainState);
        }
        SaveUtilty.SetIntArray(key + "Id", idArr);
        SaveUtilty.SetBoolArray(key + "lock", isLockArr);
        SaveUtilty.SetIntArray(key + "Star", starArr);

    }

    // 加载
    public void loadWeaponData() {
        // Runs only when GunDataManager asks for conversion. The tables must start empty, since
        // Add throws on a repeated id.
        if (GunDataManager.Instance.IsNeedTurnSave()) {
            loadDiction(m_dicWeaponTuji, KeyTujiGun, WEAPON_TUJI_NUM);
            loadDiction(m_dicWeaponSniper, KeySniperGun, WEAPON_SNIPER_NUM);
            loadDiction(m_dicWeaponMachine, KeyMachineGun, WEAPON_MACHINE_NUM);
            // Falls back to the first assault weapon when nothing is selected yet.
            if (m_curUiWeapon == null) {
                m_curUiWeapon = m_dicWeaponTuji[1101];
            }
            TurnSaveData();
        }
    }


    private void loadDiction(SortedDictionary<int, CL_WEAPONINFO> m_dic, string key, int num) {
        int[] idArr = SaveUtilty.GetIntArray(key + "Id");
        bool[] isLockArr = SaveUtilty.GetBoolArray(key + "lock");
        int[] starArr = SaveUtilty.GetIntArray(key + "Star");

        // The prefix 11, 12 or 13 picks the hundreds block for synthesized ids.
        int preId = 11;
        if (key.Equals(KeySniperGun)) {
            preId = 12;
        }
        else if (key.Equals(KeyMachineGun)) {
            preId = 13;
        }
        for (int i = 0; i < num; i++) {
            CL_WEAPONINFO clInfo = new CL_WEAPONINFO();
            // A slot with no saved data, or with id 0, gets id preId * 100 + i + 1; for example,
            // sniper slot 2 becomes 1203. Such slots are locked, except 1101.
            if (i >= isLockArr.Length || idArr[i] == 0) {
                clInfo.m_id = preId * 100 + i + 1;
                clInfo.m_isLock = true;
                if (clInfo.m_id == 1101) {
                    clInfo.m_isLock = false;
                }
            }
            else {
                clInfo.m_id = idArr[i];
                clInfo.m_isLock = isLockArr[i];
            }
                // The default obtain state is 2 for 1101 and 0 for all others; the PlayerPrefs
                // value read below overrides it when one is stored.
                if (clInfo.m_id == 1101) {
                    clInfo.m_obtainState = 2;
                }
                else {
                    clInfo.m_obtainState = 0;
                }
            // A missing or zero saved star falls back to the configured highest_star.
            if (i >= starArr.Length || starArr[i] == 0) {
                ObscuredInt sta = wpnConfig.Instance().getIntById(clInfo.m_id.ToString(), "highest_star");
                clInfo.m_star = sta;
            }
            else {
                clInfo.m_star = starArr[i];
            }
            clInfo.m_obtainState = PlayerPrefs.GetInt("obtainState" + clInfo.m_id, clInfo.m_obtainState);
            m_dic.Add(clInfo.m_id, clInfo);
        }
    }

    /// <summary>
    /// Registers each unlocked weapon from the three tables with GunDataManager at its saved star.
    /// </summary>
    private void TurnSaveData() {
        foreach (var item in m_dicWeaponTuji) {
            if (!item.Value.m_isLock) {
                GunDataManager.Instance.AddGun(item.Value.m_id, item.Value.m_star);
            }
        }

        foreach (var item in m_dicWeaponSniper) {
            if (!item.Value.m_isLock) {
                GunDataManager.Instance.AddGun(item.Value.m_id, item.Value.m_star);
            }
        }

        foreach (var item in m_dicWeaponMachine) {
            if (!item.Value.m_isLock) {
                GunDataManager.Instance.AddGun(item.Value.m_id, item.Value.m_star);
            }
        }
    }

    #endregion

    #region  新加

    /// <summary>
    /// Builds the "id_star" key (e.g. "1203_3") from the gun record, and expects QueryGun to find
    /// one.
    /// </summary>
    public ST_WEAPON GetWeaponDataByUniqueID(int uniqueID) {
        GunData gunData = GunDataManager.Instance.QueryGun(uniqueID);
        string wpnStarID = gunData.WeaponID + "_" + gunData.WeaponStar.ToString();
        ST_WEAPON st = GetWeaponData(wpnStarID);
        return st;
    }

    public ST_WEAPON GetWeaponData(string wpnStarID) {
        ST_WEAPON st_star = WeaponStarManager.Instance.GetWeaponData(wpnStarID);
        ST_WEAPON st_part = GunLevelManager.Instance.GetWeaponData(wpnStarID);
        ST_WEAPON st = StWeaponAdd(ref st_star, ref st_part);
        return st;
    }

    /// <summary>
    /// Star is taken from the star data alone; every other stat is the sum of the two inputs.
    /// </summary>
    private ST_WEAPON StWeaponAdd(ref ST_WEAPON st, ref ST_WEAPON part) {
        return new ST_WEAPON {
            Star = st.Star,
            CE = st.CE + part.CE,
            Attack = st.Attack + part.Attack,
            Penetrate = st.Penetrate + part.Penetrate,
            MagazineSize = st.MagazineSize + part.MagazineSize,
            Crit = st.Crit + part.Crit,
            Recoil = st.Recoil + part.Recoil,
            Accuracy = st.Accuracy + part.Accuracy,
            FireRate = st.FireRate + part.FireRate,
            ReloadSpeed = st.ReloadSpeed + part.ReloadSpeed
        };
    }


    /// <summary>
    /// Base stats at the current star plus the maximum level bonuses.
    /// </summary>
    public ST_WEAPON GetCurStarWeaponMaxData(string wpnStarID) {
        ST_WEAPON st_star = WeaponStarManager.Instance.GetWeaponData(wpnStarID);
        ST_WEAPON st_part = GunLevelManager.Instance.GetMaxWeaponData(wpnStarID);
        ST_WEAPON st = StWeaponAdd(ref st_star, ref st_part);
        return st;
    }

    /// <summary>
    /// Star data is looked up with the id followed by an empty star (e.g. "1203_"), while the level
    /// bonuses still use the full key passed in.
    /// </summary>
    public ST_WEAPON GetMaxStarWeaponMaxData(string wpnStarID) {
        int id = WeaponStarManager.Instance.GetWeaponID(wpnStarID);
        ST_WEAPON st_star = WeaponStarManager.Instance.GetWeaponData(id + "_");//最高星数
        ST_WEAPON st_part = GunLevelManager.Instance.GetMaxWeaponData(wpnStarID);
        ST_WEAPON st = StWeaponAdd(ref st_star, ref st_part);
        return st;
    }

    /// <summary>
    /// Uses level bonuses at the given level instead of the gun's own level.
    /// </summary>
    public ST_WEAPON GetAssignWeaponData(string wpnStarID, ObscuredInt level) {
        ST_WEAPON st_star = WeaponStarManager.Instance.GetWeaponData(wpnStarID);
        ST_WEAPON st_part = GunLevelManager.Instance.GetWeaponData(wpnStarID, level);
        ST_WEAPON st = StWeaponAdd(ref st_star, ref st_part);
        return st;
    }



    /// <summary>
    /// Returns 0 when no gun record matches.
    /// </summary>
    public int GetWeaponStar(int id) {
        GunData gunData = GunDataManager.Instance.QueryGun(id);
        if (gunData != null) {
            return gunData.WeaponStar;
        }
        return 0;
    }

    public void SetWeaponStar(GunData data, int star) {
        GunDataManager.Instance.SetGunStar((int)data.UniqueID, star);
    }

    public int GetAllWeaponUpCount() {
        int count = 0;
        // Only config ids up to 9999 count. Each uses the owned star, or 0 when the gun is
        // missing, giving keys like "1101_0".
        for (int i = 0; i < wpnConfig.Instance().num(); i++) {
            int id = wpnConfig.Instance().getInt(i, "wpn_ID");
            if (id <= 9999) {
                string idstar = id + "_" + GetWeaponStar(id);
                count += GunLevelManager.Instance.GetWeaponCanUpCountByWeapon(idstar);
            }
        }

        return count;
    }

    public bool IsWeaponUp(string wpnStarID) {
        return GunLevelManager.Instance.CanUpgradeByWeaponStarID(wpnStarID);
    }


    /// <summary>
    /// Returns false as soon as any owned gun or table entry has a star above its configured
    /// highest_star. Otherwise it returns true, including when nothing is owned.
    /// </summary>
    public bool IsFirstStarAdvance() {
        List<GunData> list = GunDataManager.Instance.GetTotalGunData();
        for (int i = 0; i < list.Count; i++) {
            ObscuredInt heigh = wpnConfig.Instance().getIntById(list[i].WeaponID.ToString(), "highest_star");
            if ((int)list[i].WeaponStar > heigh) {
                return false;
            }
        }
        if (IsInitStar(m_dicWeaponTuji) && IsInitStar(m_dicWeaponSniper) && IsInitStar(m_dicWeaponMachine)) {
            return true;
        }
        return false;
    }

    bool IsInitStar(SortedDictionary<int, CL_WEAPONINFO> m_dic) {
        foreach (var item in m_dic) {
            ObscuredInt heigh = wpnConfig.Instance().getIntById(item.Value.m_id.ToString(), "highest_star");
            if ((int)item.Value.m_star > heigh) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Compares each lease item at max star and max level, and the first with the highest CE wins.
    /// Returns null when the list is empty or no CE exceeds 0.
    /// </summary>
    public LeaseWeaponData GetMaxCeWithLeaseWeapon() {
        List<LeaseWeaponData> list = ItemManager.instance.GetDataID(ItemManager.TYPE_ITEM.LEASEWEAPON);
        int maxCe = 0;
        LeaseWeaponData data = null;
        for (int i = 0; i < list.Count; i++) {
            ST_WEAPON wpn = GetMaxStarWeaponMaxData(list[i].wpnStarID);
            if (maxCe < wpn.CE) {
                maxCe = wpn.CE;
                data = list[i];
            }
        }
        return data;
    }



    /// <summary>
    /// Lock reads and writes the same m_isLock field.
    /// </summary>
    public class CL_WEAPONINFO {
        public int m_id;
        public bool m_isLock;
        public ObscuredInt m_star;
        public int m_obtainState;
        public bool Lock {
            get { return m_isLock; }
            set { m_isLock = value; }
        }
    }

    public struct ST_SAVEPARTS {
        public ObscuredInt m_weaponUniteID;
        public ObscuredInt m_weaponUniteCount;
        public ObscuredInt m_count;
        public ObscuredInt[] m_level;
        public ObscuredInt m_gunLevel;
    }


    /// <summary>
    /// Values below 10 get the "weaponStart" sprite; 10 and above get "weaponStart3".
    /// </summary>
    public void SetStars(Image stars,int love)
    {
        if(love<10)
        {
            stars.sprite = IconManager.Instance.GetSpriteByImgName("weaponStart");
        }
        else
        {
            stars.sprite = IconManager.Instance.GetSpriteByImgName("weaponStart3");
        }
    }

#endregion
}

/// <summary>
/// Lease item record; wpnStarID is passed as the star key to the stat lookups above.
/// </summary>
public class LeaseWeaponData {
    public ObscuredInt ItemID;
    public string wpnStarID;
}

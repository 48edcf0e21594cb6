/*
 * Keeps the player's runtime state in one lazily created instance. It holds the saved records
 * (role, three weapons, three items, player info and game data), the hero and weapon objects built
 * from them, and gold, diamonds and strength as ObscuredInt values. LoadPlayerData restores the
 * records from SaveManager, and initDefaultData overwrites them with values from the initial_info
 * table. Init then builds the hero from the role record and the first weapon, binds the three
 * weapon objects to it, and registers game-over, music and effect handlers; Destory removes those
 * handlers. Gold, diamond and experience changes send PLAYERDATACHANGE and write back through
 * SaveManager, while GameBegin and BattleOver switch the game state and the aim-assist gate.
 */
using UnityEngine;
using System.Threading;
using CodeStage.AntiCheat.ObscuredTypes;
using static GameDefine;
using LogSystem;

public class PlayerDataManager
{
    /// <summary>
    /// The only instance, created on the first GetInstance call; the constructor is private, so
    /// nothing else can create one.
    /// </summary>
    private static PlayerDataManager m_PlayerDatamanager;

    public E_GameState m_gameState;

    /// <summary>
    /// Guards the null check and the construction in GetInstance so that concurrent first calls
    /// still create a single instance.
    /// </summary>
    private static readonly System.Object locker = new System.Object();//对象锁  
    public int m_PlayerweaponID = 1101001;     //default equiped weapon
    public P_RoleData P_playerData;
    private HeroData Lv_herodata;
    /// <summary>
    /// The cap and floor rules live in MoneyChange, DiamondsChange and StrengthChange.
    /// SavePlayerData copies gold and diamonds into P_playerinfo but does not copy strength.
    /// </summary>
    private ObscuredInt m_GoldMoney;
    private ObscuredInt m_Diamonds;
    private ObscuredInt m_Strength;

    /// <summary>
    /// These are read-only views; change the values through the *Change methods, which enforce the
    /// bounds and send the change events.
    /// </summary>
    public ObscuredInt GoldMoney { get => m_GoldMoney; }
    public ObscuredInt Diamonds { get => m_Diamonds; }
    public ObscuredInt Strength { get => m_Strength; }

    private bool m_IsPopBuyUI = true;
    /// <summary>
    /// The setter writes the value into P_playerinfo and saves it immediately, so P_playerinfo must
    /// be loaded before the first assignment.
    /// </summary>
    public bool IsPopBuyUI { 
        get { return m_IsPopBuyUI; }
        set { m_IsPopBuyUI = value;
            P_playerinfo.m_IsPopBuyUI = m_IsPopBuyUI;
            SaveManager.Instance.SavePlayerInfo(P_playerinfo);
        }
    }

    /// <summary>
    /// The runtime hero, built from P_playerData and the first weapon's ID; the three m_weaponData
    /// entries attach to it through PlayerAdd.
    /// </summary>
    public HeroData m_playerData;//player data
    /// <summary>
    /// Runtime weapons share their index with the saved records in P_weaponData.
    /// </summary>
    public HeroWeaponData[] m_weaponData;
    public P_WeaponData[] P_weaponData;
    public P_ItemData[] P_itemData;

    public bool m_IsGameOver = false;

    //关卡数据
    public int m_battlebuffID = 0;
    public float m_battlebuffValue = 0;

    public bool m_IsPlayerShoot = false;

    //自动瞄准开关
    private bool m_isAssistAnim = true;
    /// <summary>
    /// This is the saved gate, and m_isAssistAnim holds the chosen state. The getter returns true
    /// only when both are true; for example, gate false and choice true gives false.
    /// </summary>
    public bool m_SaveIsAssistAaim = false;
    public bool IsAssistAim {
        get {
            if (!m_SaveIsAssistAaim)
            {
                return false;
            }
            return m_isAssistAnim;
        }
        set {
            // Goes through SetIsAssistAim, which drops the value while the gate is closed.
            SetIsAssistAim(value, false);
        }
    }

    public P_PlayerInfo P_playerinfo;
    public P_GameData P_gameData;
    /// <summary>
    /// Runs once, from GetInstance. It creates five zeroed equipment slots, allocates three item
    /// and three weapon slots without creating their entries, and creates three empty runtime
    /// weapons.
    /// </summary>
    private PlayerDataManager()
    {
        m_gameState = E_GameState.E_UI;
        P_playerData = new P_RoleData
        {
            m_UniqueID = 1,
            m_equipID = new ObscuredInt[5],
        };
        for (int i = 0; i < 5; i++)
            P_playerData.m_equipID[i] = 0;
        P_itemData = new P_ItemData[3];
        P_weaponData = new P_WeaponData[3];
        // When the role ID is unset or the level is at or below zero, both are taken from row 0 of
        // the hero and hero_up tables.
        if (P_playerData.m_roleID == 0)
        {
            P_playerData.m_roleID = (int)hero.Instance().getFloat(0, "hero_ID");
        }
        if (P_playerData.m_level <= 0)
        {
            P_playerData.m_level = (int)hero_up.Instance().getFloat(0, "hero_LV");
        }
        m_weaponData = new HeroWeaponData[3];
        m_weaponData[0] = new HeroWeaponData();
        m_weaponData[1] = new HeroWeaponData();
        m_weaponData[2] = new HeroWeaponData();
    }

    /// <summary>
    /// Must stay paired with UnregisterAll1 so that Destory removes exactly what Init added.
    /// </summary>
    private void RegisterAll1()
    {
        vp_GlobalEvent.Register(EventName.GAMEOVER, BattleOver);

        vp_GlobalEvent<bool>.Register(EventName.MUSIC, SwitchMusic);
        vp_GlobalEvent<bool>.Register(EventName.EFFECT, SwitchEffect);
    }

    private void UnregisterAll1()
    {
        vp_GlobalEvent.Unregister(EventName.GAMEOVER, BattleOver);

        vp_GlobalEvent<bool>.Unregister(EventName.MUSIC, SwitchMusic);
        vp_GlobalEvent<bool>.Unregister(EventName.EFFECT, SwitchEffect);
    }

    /// <summary>
    /// Thread-safe singleton access
    /// </summary>
    public static PlayerDataManager GetInstance()
    {
        // Every call takes the lock, not only the first one.
        lock (locker)
        {
            if (m_PlayerDatamanager == null)
            {
                m_PlayerDatamanager = new PlayerDataManager();
            }
        }

        return m_PlayerDatamanager;
    }

    /// <summary>
    /// 内存数据初始化
    /// </summary>
    public void Init()
    {
        // The order matters. initWeapenData logs an error and binds nothing unless initPlayerData
        // has already created m_playerData. Both of them read P_weaponData, so the weapon records
        // must exist first. initItemData then recreates the three item entries.
        initPlayerData();
        initWeapenData();
        initItemData();
        RegisterAll1();
    }

    /// <summary>
    /// 初始化角色数据
    /// </summary>
    public void initPlayerData()
    {
        if (m_playerData == null)
        {
            m_playerData = new HeroData();//角色数据
        }
        initPlayerData(P_playerData);
    }

    /// <summary>
    /// 初始化角色数据
    /// </summary>
    public void initPlayerData(P_RoleData _role)
    {
        P_playerData = _role;
        if (m_playerData == null)
        {
            // On the first call the hero is constructed and then initialised again below. A role
            // ID of 0 falls back to the table's hero_ID at level 1.
            m_playerData = new HeroData(_role.m_roleID, _role.m_level, P_weaponData[0].m_weaponID, P_playerData.m_equipID);
        }
        if (_role.m_roleID == 0)
        {
            m_playerData.initAllData((int)hero.Instance().getFloat(0, "hero_ID"), 1,
                    P_weaponData[0].m_weaponID, P_playerData.m_equipID);
        }
        else
        {
            m_playerData.initAllData(_role.m_roleID, _role.m_level, P_weaponData[0].m_weaponID, P_playerData.m_equipID);
        }

        // The experience is copied from the record after initAllData has run.
        m_playerData.hero_cur_EXP = P_playerData.m_curExp;
    }

    /// <summary>
    /// Works like initPlayerData, but it has no fallback for a role ID of 0, and it reuses the
    /// existing hero when there is one.
    /// </summary>
    public void SetPlayerData(P_RoleData _data)
    {
        P_playerData = _data;
        if (m_playerData != null)
        {
            m_playerData.initAllData(P_playerData.m_roleID, P_playerData.m_level, P_weaponData[0].m_weaponID, P_playerData.m_equipID);
        }
        else {
            m_playerData = new HeroData(P_playerData.m_roleID, P_playerData.m_level, P_weaponData[0].m_weaponID, P_playerData.m_equipID);
        }
        m_playerData.hero_cur_EXP = _data.m_curExp;
    }

    public void initWeapenData()
    {
        initWeapenData(P_weaponData);
    }

    public void initWeapenData(P_WeaponData[] _wpnID)
    {
        if (m_playerData != null)//玩家数据已初始化
        {
            for (int i = 0; i < 3; i++)//绑定武器数据到玩家数据
            {
                // The runtime weapon is loaded by the record's m_UniqueID, not by m_weaponID.
                // _wpnID must hold at least three entries.
                m_weaponData[i].LoadDataById((int)_wpnID[i].m_UniqueID);
                m_weaponData[i].PlayerAdd(m_playerData);
            }
        }
        else LogSystem.Logger.LogError("playerData is null !!!");
    }

    public void SetWeaponData(P_WeaponData[] _data)
    {
        P_weaponData = _data;
        if (m_weaponData != null)
        {
            for (int i = 0; i < 3; i++)
            {
                // A missing runtime slot is recreated before loading. If m_playerData is null at
                // this point, PlayerAdd receives null.
                if (m_weaponData[i] == null)//still default data
                {
                    m_weaponData[i] = new HeroWeaponData();
                }
                m_weaponData[i].LoadDataById((int)_data[i].m_UniqueID);
                m_weaponData[i].PlayerAdd(m_playerData);
            }
        }
    }

    /// <summary>
    /// （测试代码，替换装备武器）
    /// </summary>
    /// <param name="_pos">替换位置，0 1 2代表3把武器顺序</param>
    /// <param name="_weaponID">武器ID=X权限/1000</param>
    public void ChangeWeaponInPackage(int _pos,int _weaponID,int _star)
    {
        // _pos must be 0 to 2. The runtime weapon reloads by m_UniqueID, which this method leaves
        // unchanged, and then every record is saved.
        P_weaponData[_pos].m_weaponID = _weaponID;
        P_weaponData[_pos].m_weaponStar = _star;

        //初始化数值
        m_weaponData[_pos].LoadDataById((int)P_weaponData[_pos].m_UniqueID);
        m_weaponData[_pos].PlayerAdd(m_playerData);

        SavePlayerData();
    }

    /// <summary>
    /// 初始化装备道具数据
    /// </summary>
    public void initItemData()
    {
        // Only the IDs are set here, so the counts keep their defaults. AddItemNum finds entries
        // by these IDs.
        P_itemData[0] = new P_ItemData();
        P_itemData[0].m_itemID = 401;
        P_itemData[1] = new P_ItemData();
        P_itemData[1].m_itemID = 402;
        P_itemData[2] = new P_ItemData();
        P_itemData[2].m_itemID = 403;
    }

    /// <summary>
    /// get hero and player data by level
    /// </summary>
    public HeroData GetHeroDataByLevel(int _level)
    {
        // One cached object is reused. After calling GetHeroDataByLevel(3) and then
        // GetHeroDataByLevel(5), both calls return the same instance, which now holds level 5.
        if (Lv_herodata == null)
        {
            Lv_herodata = new HeroData(P_playerData.m_roleID, _level);
        }
        else
            Lv_herodata.LoadHeroData(P_playerData.m_roleID, _level);
        return Lv_herodata;
    }

    public float GetPlayerLevel()
    {
        if (m_playerData == null)
        {
            LogSystem.Logger.LogError("GetPlayerLevel Failed");
            // Returns 1 as a fallback level when the hero has not been built.
            return 1;
        }
        return m_playerData.hero_cur_level;
    }

    public int GetFirstWeaponIDs()
    {
        // The length checks cover saved arrays that are shorter than three; a missing slot returns
        // 0.
        if (P_weaponData.Length > 0)
        {
            return P_weaponData[0].m_weaponID;
        }
        return 0;
    }

    public int GetSecondWeaponIDs()
    {
        if (P_weaponData.Length > 1)
        {
            return P_weaponData[1].m_weaponID;
        }
        return 0;
    }

    public int GetThirdWeaponIDs()
    {
        if (P_weaponData.Length > 2)
        {
            return P_weaponData[2].m_weaponID;
        }
        return 0;
    }

    public bool IsEquipedWeapon(int id)
    {
        // The comparison is against the weapon ID divided by 1000 with integer division. For
        // example, weapon ID 2003015 gives 2003, so IsEquipedWeapon(2003) is true.
        if (id == GetFirstWeaponIDs() / 1000)return true;
        if (id == GetSecondWeaponIDs() / 1000)return true;
        if (id == GetThirdWeaponIDs() / 1000)return true;
        return false;
    }

    /// <summary>
    /// 金币改变
    /// </summary>
    public bool MoneyChange(ObscuredInt _value)
    {
        // Example: gold 9999000 plus 5000 exceeds the cap, so gold becomes 9999999 and the method
        // returns false with no event and no save. Gold 100 minus 150 would go below zero, so it
        // returns false and gold is unchanged. Otherwise it applies the change, notifies
        // listeners, saves every record and records any spend as a positive amount.
        if (m_GoldMoney + _value > 9999999)
        {
            m_GoldMoney = 9999999;
            return false;
        }
        else if (m_GoldMoney + _value < 0)
        {
            return false;
        }

        m_GoldMoney += _value;
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
        SavePlayerData();
        if (_value < 0)
        {
            SaveManager.Instance.SaveCostGold(-(float)_value);
        }
        return true;
    }

    public bool MoneyEnough(ObscuredInt _value)
    {
        // True when gold is at least _value; nothing is changed.
        if (m_GoldMoney-_value<0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 体力改变
    /// </summary>
    public bool StrengthChange(ObscuredInt _value)
    {
        // Only a lower bound is checked, with no cap, and nothing is saved here.
        if (m_Strength + _value < 0)
        {
            return false;
        }
        m_Strength += _value;

        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        return true;
    }

    /// <summary>
    /// 钻石改变
    /// </summary>
    public bool DiamondsChange(ObscuredInt _value)
    {
        // Uses the same cap and floor as MoneyChange. On success only P_playerinfo is saved. A
        // spend is reported as a positive amount, a gain sends CHANGE_DIAMOND, and a change of
        // zero does neither.
        if (m_Diamonds + _value > 9999999)
        {
            m_Diamonds = 9999999;
            return false;
        }
        else if (m_Diamonds + _value < 0)
        {
            return false;
        }

        m_Diamonds += _value;
        P_playerinfo.m_Diamonds = m_Diamonds;
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        SaveManager.Instance.SavePlayerInfo(P_playerinfo);
        if (_value<0)
        {
            UDActMgr.Instance.StatisticsData(EN_CDTYPE.CostDiamond, -_value);
            SaveManager.Instance.SaveCostDiamond(-(float)_value);
        }
        if (_value>0)
        {
            vp_GlobalEvent.Send(EventName.CHANGE_DIAMOND);
        }
        return true;
    }


    /// <summary>
    /// 角色添加经验
    /// </summary>
    public bool AddExp(ObscuredFloat _value)
    {
        // Negative experience is rejected. A negative hero_MaxEXP also returns false with nothing
        // changed. PLAYERDATACHANGE is sent before HeroAddExp runs.
        if (_value < 0)return false;
        
        if (m_playerData.hero_MaxEXP < 0)
        {
            return false;
        }

        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);

        bool isLevelUp = m_playerData.HeroAddExp(_value);
        // The hero's experience and level are truncated to int and copied back into the saved
        // record.
        P_playerData.m_curExp = (int)m_playerData.hero_cur_EXP;
        P_playerData.m_level = (int)m_playerData.hero_cur_level;

        /// 假人由于不会死亡，1级开启不开自动瞄准
        if (P_playerData.m_level > 1)
        {
            // Takes effect only if the aim-assist gate is already open.
            IsAssistAim = true;
        }    
        // Only the role record is saved. The method returns whether HeroAddExp reported a
        // level-up.
        SaveManager.Instance.SavePlayerData(GetInstance().P_playerData);//日志 账号等级 用于统计

        if (isLevelUp)
        {
            return true;
        }
        return false;
    }

    public bool SetIsAssistAim(bool value, bool needSave = false)
    {
        // While the gate is closed the value is not stored and the method returns false. Otherwise
        // it stores the value and returns it.
        if (!m_SaveIsAssistAaim)
        {
            return false;
        }
        m_isAssistAnim = value;

        return IsAssistAim;
    }

    public void GameBegin()
    {
        // Golden levels read aim_assist for the current mode from golden_mode; 1 opens the gate
        // and any other value closes it, and the result is saved. Other levels leave the gate as
        // it is.
        m_gameState = E_GameState.E_GamePlay;
        m_IsGameOver = false;
        m_IsPlayerShoot = false;
        //设定金奖关卡自动瞄准
        if (GlobalLevelData.Instance.IsGolden()) 
        {
            int assitIsOn = golden_mode.Instance().getIntById( ((int)GlobalLevelData.Instance.CurModeType).ToString()  , "aim_assist");
            if (assitIsOn == 1)
            {
                GetInstance().m_SaveIsAssistAaim = true;
                SaveManager.Instance.SaveAssistAim(true);
            }
            else
            {
                GetInstance().m_SaveIsAssistAaim = false;
                SaveManager.Instance.SaveAssistAim(false);
            }
    
        }
    }
    public void BattleOver()
    {
        // Reached through the GAMEOVER event that Init registers. After a golden level the gate is
        // reopened and saved, whatever GameBegin set.
        if (GlobalLevelData.Instance.IsGolden())
        {
            GetInstance().m_SaveIsAssistAaim = true;
            SaveManager.Instance.SaveAssistAim(true);
        }
        m_IsPlayerShoot = false;
        m_battlebuffID = 0;
        m_battlebuffValue = 0;
        m_IsGameOver = true;
        m_gameState = E_GameState.E_GameOver;
        BattleUIManager.Instance.GameOver();

    }

    /// <summary>
    /// True means effects are closed, so every effect pauses; false recovers them. The flag is
    /// saved either way.
    /// </summary>
    private void SwitchEffect(bool _value)
    {
        P_playerinfo.m_IsEffectclose = _value;
        AudioMusicManager.IsEffectClose = _value;
        if (_value)
        {
            AudioMusicManager.PauseAllEffect();
        }
        else
        {
            AudioMusicManager.RecoverAllEffect();

        }
        SaveManager.Instance.SavePlayerInfo(GetInstance().P_playerinfo);
    }

    private void SwitchMusic(bool _value)
    {
        // The flag is saved before MUSICSTOP is broadcast with the same value.
        P_playerinfo.m_IsMusicClose = _value;
        AudioMusicManager.IsMusicClose = _value;
        SaveManager.Instance.SavePlayerInfo(GetInstance().P_playerinfo);
        vp_GlobalEvent<bool>.Send(EventName.MUSICSTOP, _value);
    }

    public void AddItemNum(ObscuredInt _id, ObscuredInt _num)
    {
        for (int i = 0; i < P_itemData.Length; i++)
        {
            if ((int)P_itemData[i].m_itemID == (int)_id)
            {
                // Sets the count to _num rather than adding to it, for every entry with a matching
                // ID.
                P_itemData[i].m_itemNum = _num;
            }
        }
    }

    /// <summary>
    /// 数据保存
    /// </summary>
    public void SavePlayerData()
    {
        // Gold and diamonds are copied into P_playerinfo before it is saved, so the saved info
        // matches the current amounts.
        SaveManager.Instance.SavePlayerData(P_playerData);
        SaveManager.Instance.SaveWeaponData(P_weaponData);
        SaveManager.Instance.SaveItemData(P_itemData);
        P_playerinfo.m_Diamonds = m_Diamonds;
        P_playerinfo.m_GoldMoney = m_GoldMoney;
        SaveManager.Instance.SavePlayerInfo(P_playerinfo);
        SaveManager.Instance.SaveGameData(P_gameData);
    }

    public void LoadPlayerData()
    {
        P_playerData = SaveManager.Instance.LoadPlayerData();
        if (P_playerData.m_level > 1) //假人由于不会死亡，1级开启不开自动瞄准
        {
            IsAssistAim = true;
        }
        // Each Load call runs twice, once for the check and once for the assignment. When the save
        // returns null, the arrays allocated in the constructor are kept.
        if (SaveManager.Instance.LoadWeapondata() != null)
        {
            P_weaponData = SaveManager.Instance.LoadWeapondata();
        }	
        if (SaveManager.Instance.LoadItemData() != null)
        {
            P_itemData = SaveManager.Instance.LoadItemData();
        }
        P_playerinfo = SaveManager.Instance.LoadPlayerInfo();	
        // Assigning through the property also writes the value back and saves P_playerinfo.
        GetInstance().IsPopBuyUI = P_playerinfo.m_IsPopBuyUI;
        m_Diamonds = P_playerinfo.m_Diamonds;
        m_GoldMoney = P_playerinfo.m_GoldMoney;

        P_gameData = SaveManager.Instance.LoadGameData();


        GetInstance().m_SaveIsAssistAaim = SaveManager.Instance.GetAssistAim();
        SaveManager.Instance.loadLuckBag();
    }

    public void initDefaultData()//ChuShi_shuju
    {
        //initial info data


        float one_roleID = initial_info.Instance().getFloat(0, "hero_all_ID");
        // Row 0's hero_all_ID is used as the row key in hero_up to get the role ID and level.
        P_playerData.m_roleID = (int)hero_up.Instance().getFloatById(one_roleID.ToString(),"hero_ID");
        P_playerData.m_curExp = initial_info.Instance().getInt(0, "hero_EXP");
        P_playerData.m_level = (int)hero_up.Instance().getFloatById(one_roleID.ToString(), "hero_LV");

        P_playerinfo.m_Diamonds= initial_info.Instance().getInt(0, "diamond_nub");
        P_playerinfo.m_GoldMoney= initial_info.Instance().getInt(0, "gold_nub");
        // The sensitivity is looked up by device model, and -1 falls back to initial_info's value.
        // int.Parse throws if the cell is not numeric.
        ObscuredInt _sen = int.Parse(TouchSen.Instance().getById(SystemInfo.deviceModel, "sensitivity"));
        if (_sen == -1)
        {
            P_playerinfo.m_TouchSen = initial_info.Instance().getInt(0, "sensitivity");
        }
        else
        {
            P_playerinfo.m_TouchSen = _sen;
        }
        // Screens 1000 pixels wide or narrower get 60, which overrides both sources above.
        if (Screen.width <= 1000) { P_playerinfo.m_TouchSen = 60; }
        m_Diamonds = P_playerinfo.m_Diamonds;
        m_GoldMoney = P_playerinfo.m_GoldMoney;
        P_playerinfo.m_IsMusicClose = false;
        // A table value of 0 means off; this applies to sound_effect below as well.
        if (initial_info.Instance().getInt(0, "music") == 0)
        {
            P_playerinfo.m_IsMusicClose = true;
        }
        P_playerinfo.m_IsEffectclose = false;
        if (initial_info.Instance().getInt(0, "sound_effect") == 0)
        {
            P_playerinfo.m_IsEffectclose = true;
        }
        P_playerinfo.m_IsPopBuyUI = true;

        P_playerData.m_equipID[0] = initial_info.Instance().getInt(0, "equip_all_ID1");
        P_playerData.m_equipID[1] = initial_info.Instance().getInt(0, "equip_all_ID2");
        P_playerData.m_equipID[2] = initial_info.Instance().getInt(0, "equip_all_ID3");
        P_playerData.m_equipID[3] = initial_info.Instance().getInt(0, "equip_all_ID4");
        P_playerData.m_equipID[4] = initial_info.Instance().getInt(0, "equip_all_ID5");

        P_weaponData[0].m_weaponID= initial_info.Instance().getInt(0, "wpn_all_ID1");
        P_weaponData[0].m_weaponStar = initial_info.Instance().getInt(0, "wpn_star1");
        P_weaponData[1].m_weaponID = initial_info.Instance().getInt(0, "wpn_all_ID2");
        P_weaponData[1].m_weaponStar= initial_info.Instance().getInt(0, "wpn_star2");
        P_weaponData[2].m_weaponID = initial_info.Instance().getInt(0, "wpn_all_ID3");
        P_weaponData[2].m_weaponStar = initial_info.Instance().getInt(0, "wpn_star3");

        P_itemData[0].m_itemID = initial_info.Instance().getInt(0, "item_ID1");
        P_itemData[0].m_itemNum = initial_info.Instance().getInt(0, "item_nub1");
        P_itemData[1].m_itemID = initial_info.Instance().getInt(0, "item_ID2");
        P_itemData[1].m_itemNum = initial_info.Instance().getInt(0, "item_nub2");
        P_itemData[2].m_itemID = initial_info.Instance().getInt(0, "item_ID3");
        P_itemData[2].m_itemNum = initial_info.Instance().getInt(0, "item_nub3");

        P_gameData.m_level_no_s = initial_info.Instance().getInt(0,"level_no");

        for (int i = 0; i < 3; i++)
        {
            // A weapon ID of -1 stops the loop, so the later slots are skipped. For example, ID
            // 2003015 with star 2 gives key "2003_2" and gun level 2003015 % 100 = 15.
            if (P_weaponData[i].m_weaponID == -1) break;
            int gunId = P_weaponData[i].m_weaponID / 1000;
            
            int gunStar = initial_info.Instance().getInt(0, "wpn_star"+ (i+1));
            int gunLevel = P_weaponData[i].m_weaponID % 100;
            string key = gunId + "_" + gunStar;
            P_weaponData[i].m_weaponStar = gunStar;
            GunLevelManager.Instance.SetGunLevel(key, gunLevel);
        }

        int aim_assist = initial_info.Instance().getInt(0, "aim_assist");
        // A value of 1 opens the aim-assist gate and anything else closes it. The gate is saved,
        // followed by the weapon levels and locks.
        if (aim_assist == 1)
        {
            m_SaveIsAssistAaim = true;
        }
        else
        {
            m_SaveIsAssistAaim = false;
        }
        SaveManager.Instance.SaveAssistAim(m_SaveIsAssistAaim);

        SaveManager.Instance.saveWeaponLevel();
        SaveManager.Instance.saveWeaponLock();
    }

    public void Destory()
    {
        // Removes the handlers that Init registered.
        UnregisterAll1();
    }

    /// <summary>
    /// 获取是否游戏结束
    /// </summary>
    public bool GetIsGameOver()
    {
        // Reads m_gameState, not m_IsGameOver. BattleOver sets both, and GameBegin switches the
        // state to E_GamePlay.
        if (m_gameState == E_GameState.E_GameOver)
        {
            return true;
        }

        return false;
    }
}

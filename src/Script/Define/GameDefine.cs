/*
 * Shared definitions for the game, covering scene names, record keys, sound clip names, message
 * names, numeric ids, enums and small data structs whose counters use ObscuredInt. Most members
 * are const, which the compiler inlines. MaxLevel, the two language and action dictionaries, and
 * the two UDAct activity records are static fields, filled by initializers that run no later than
 * the first access to any of them. CheckActive and CheckActiveByTurn read SIGN_ACT and TURN_ACT.
 * Those records must be filled before either check runs.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameDefine {


	public const float DELAY_DISAPEAR_ENEMY = 4;
	//游戏平台数据更新需要
	public const string ACTIVE_APPID = "1";
	/// <summary>
	/// Unlike ACTIVE_APPID, which is the string "1", this id is held as an int.
	/// </summary>
	public const int PVE_APPID = 2;

    //Scenes
    public const string MENU_SCENE = "MenuScene";
    public const string TITLE_SCENE = "TitleScene";
    /// <summary>
    /// The value ends in an underscore so a number can be appended directly, e.g. PLAY_SCENE + "03"
    /// gives "PlayScene_03".
    /// </summary>
    public const string PLAY_SCENE = "PlayScene_";//01,02,03,04为后缀

    /// <summary>
    /// 游戏记录数据,该类开放相同场景评率PlayerSetting.GetInt(m_SceneName)
    /// </summary>
    public const string MAX_INFINITE = "maxInfinite";
	/// <summary>
	/// Like MAX_INFINITE, each of these is a separate string key, one per mode. Giving two of them
	/// the same value would make both modes share one stored record.
	/// </summary>
	public const string MAX_GOLDEN = "maxGolden";
	public const string MAX_ADVENTURE = "maxAdventure";
	public const string MAX_PVP1 = "maxPvp1";
	public const string MAX_PVE = "maxPve";
	public const string MAX_PVP = "maxPvp";
    public const string MAX_PUBG = "maxPubg";
    public const string MAX_BCLG = "maxBossCLG";


    // 当玩家死亡后的复活时间 -- 死亡回调中计算 如果时间过期直接调用 进入死亡状态
    public const float PveRebornTime  = 10.0f;
    /// <summary>
    /// PvP uses a shorter revive window than PvE, 3.0 against 10.0, in the same unit.
    /// </summary>
    public const float PvpRebornTime = 3.0f;

    public const string GUID_BOSS_1_1_1 = "guid_boss_1_1_1";
    public const string GUIDSPECIAL = "m_guidspecial";

    /// <summary>
    /// A seven-digit cap, far below int.MaxValue (2147483647), so values up to it fit in the int
    /// counters used elsewhere.
    /// </summary>
    public const int MONEY_UP_LINE = 9999999;
    public const int TurnActItemID = 7002;
    public const int MaxBaseRobNum = 5;
    public const int MaxBaseFinanceLV = 10;
    public const int MaxBaseRankNum = 5;
    public const int LevelMissionNum = 3;

    /// <summary>
    /// Robot model ids are kept as strings, not ints, and the PvE and PvP robots use different
    /// ones.
    /// </summary>
    public const string PVE_ROBOT_MODEL = "80001";
    public const string PVP_ROBOT_MODEL = "80002";

    public const string ActionString = "State";
    public const string UpActionString = "UpState";

    //Sounds
    public const string MUSIC_BUTTON = "UI_button";
    /// <summary>
    /// MUSIC_BUTTON holds the same string as UI_button, and this constant holds the same string as
    /// UI_levelup_wpn. Either name of a pair reaches the same clip, and changing one value without
    /// the other splits them.
    /// </summary>
    public const string MUSIC_EQUIPLEVELUP = "UI_levelup_wpn";
    public const string BG_out_music = "BG_out_music";
    public const string BG_in_music = "BG_in_music";
    public const string BG_success = "BG_sucess";
    public const string BG_fail = "BG_fail";
    public const string wpn_MP5_reload = "wpn_MP5_reload";
    public const string wpn_MP5_ready = "wpn_MP5_ready";
    public const string wpn_MP5_fire = "wpn_MP5_fire";
    public const string wpn_AK_reload = "wpn_AK_reload";
    public const string wpn_AK_ready = "wpn_AK_ready";
    public const string wpn_AK_fire = "wpn_AK_fire";
    public const string wpn_M4_reload = "wpn_M4_reload";
    public const string wpn_M4_ready = "wpn_M4_ready";
    public const string wpn_M4_fire = "wpn_M4_fire";
    public const string wpn_sniper_reload = "wpn_sniper_reload";
    public const string wpn_sniper_ready = "wpn_sniper_ready";
    public const string wpn_sniper_fire = "wpn_sniper_fire";
    public const string wpn_switch = "wpn_switch";
    public const string Bullet_BodyImpact = "Bullet_BodyImpact";
    public const string Bullet_Impact1 = "Bullet_Impact1";
    public const string Bullet_Impact2 = "Bullet_Impact2";
    public const string Bullet_Impact3 = "Bullet_Impact3";
    public const string Bullet_Impact4 = "Bullet_Impact4";
    public const string Bullet_Impact5 = "Bullet_Impact5";
    public const string Bullet_Impact6 = "Bullet_Impact6";
    public const string player_pain_small = "player_pain_small";
    public const string player_Dead = "player_Dead";
    public const string player_footstep1 = "player_footstep1";
    public const string player_footstep2 = "player_footstep2";
    public const string player_footstep3 = "player_footstep3";
    public const string player_footstep4 = "player_footstep4";
    public const string player_footstep5 = "player_footstep5";
    public const string player_die1 = "player_die1";
    public const string player_die2 = "player_die2";
    public const string UI_button = "UI_button";
    public const string UI_levelup_hero = "UI_levelup_hero";
    public const string UI_levelup_wpn = "UI_levelup_wpn";
    public const string UI_score = "UI_score";
    public const string UI_loading = "UI_loading";
    public const string fight_heart = "fight_heart";
    public const string fight_bomb = "fight_bomb";
    public const string fight_head_shot = "fight_head_shot";
    public const string fight_yes = "fight_yes";
    public const string fight_grenade_countdown = "fight_grenade_countdown";
    public const string fight_grenade_fly = "fight_grenade_fly";
    public const string fight_grenade_throw = "fight_grenade_throw";
    public const string fight_add_hp = "fight_add_hp";
    public const string fight_rocket = "fight_rocket";
    public const string fight_wonderful = "fight_wonderful";
    public const string fight_fabulous = "fight_fabulous";
    /// <summary>
    /// Each numbered combo constant carries the count embedded in its string, 3, 5, 7 and 9 in
    /// order, so combo_audioN stands for 2N+1; combo_audio2 gives "combo_5_dominating".
    /// </summary>
    public const string combo_audio1 = "combo_3_killingspree";
    public const string combo_audio2 = "combo_5_dominating";
    public const string combo_audio3 = "combo_7_multikill";
    public const string combo_audio4 = "combo_9_unstoppable";
    public const string fight_bullet_fly = "fight_bullet_fly";
    public const string Goldman_Hit_01 = "Goldman_Hit_01";
    public const string Gold_Fall_Ground_01 = "Gold_Fall_Ground_01";
    public const string Gold_Fall_Ground_02 = "Gold_Fall_Ground_02";

    //Messages
    public const string SkillReleaseMSG = "SkillReleaseMSG";
    public const string MESSAGE_GLOBAL = "GlobalMessageType";
    public const string MESSAGE_TARGET = "TargetMessageType";

    /// <summary>
    /// A fixed Chinese label with a trailing period. It does not change with GAME_LANGUAGE.
    /// </summary>
    public const string Level_Text = "等级.";

    /// <summary>
    /// Reads column "hero_LV" of the last row of the hero_up table, at index num() - 1; with 60
    /// rows it reads row 59. The table must therefore be usable before this class's static fields
    /// are first touched. The field is not readonly, so it can be reassigned later.
    /// </summary>
    public static int MaxLevel = hero_up.Instance().getInt(hero_up.Instance().num() - 1, "hero_LV");

    /// <summary>
    /// Has exactly one entry per LANGUAGE value. A value added to LANGUAGE without an entry here
    /// makes the dictionary indexer throw KeyNotFoundException for it.
    /// </summary>
    public static Dictionary<LANGUAGE, string> GamelanDir = new Dictionary<LANGUAGE, string> {
        { LANGUAGE.L_CHINESE, "Chinese" },
        { LANGUAGE.L_ENGLISH, "English" },
    };

    /// <summary>
    /// A mutable static that starts as Chinese. Changing it affects every reader for the rest of
    /// the process.
    /// </summary>
    public static LANGUAGE GAME_LANGUAGE = LANGUAGE.L_CHINESE;

    /// <summary>
    /// Maps an action to a name string. E_UpEnable, E_Empty and E_CrouchAim have no entry, so
    /// indexing with them throws, while TryGetValue returns false. E_UpIdle maps to the string
    /// "Empty", not to a missing entry.
    /// </summary>
    public static Dictionary<RoleActionType, string> m_ActionDir = new Dictionary<RoleActionType, string> {
        { RoleActionType.E_Fire, "FireTree" },
        { RoleActionType.E_Idle, "StandingAim" },
        { RoleActionType.E_Run, "RunTree" },
        { RoleActionType.E_RunForward, "run_forward" },
        { RoleActionType.E_RunRight, "RunRight" },
        { RoleActionType.E_RunLeft, "RunLeft" },
        { RoleActionType.E_Slide, "SlideTree" },
        { RoleActionType.E_SlideLeft, "CrouchLeftSlide" },
        { RoleActionType.E_SlideRight, "CrouchRightSlide" },
        { RoleActionType.E_Crouch, "CrouchTree" },
        { RoleActionType.E_CrouchLeft, "crouchleftforword" },
        { RoleActionType.E_CrouchRight, "crouchrightforword" },
        { RoleActionType.E_GrenadesAim, "AimGrenadeTree" },
        { RoleActionType.E_GrenadesFire, "FireGrenadeTree" },
        { RoleActionType.E_RPG_Aim, "aim_stand_RPG_right" },
        { RoleActionType.E_RPG_Fire, "fire_RPG_right" },
        { RoleActionType.E_Vectory, "victory" },
        { RoleActionType.E_Dead, "Dead" },
        { RoleActionType.E_UpIdle, "Empty" },
        { RoleActionType.E_SwapWeapon, "SwapWeapon" },
        { RoleActionType.E_Reload, "ReloadTree" },
        { RoleActionType.E_ReloadLeft, "ReloadLeft" },
        { RoleActionType.E_ReloadRight, "ReloadRight" },
        { RoleActionType.E_AvatarSkill, "AvatarDown" },
        { RoleActionType.E_SkillRelease, "SkillRelease" },
        { RoleActionType.E_SceneRun, "SceneRun" },
    };

    /// <summary>
    /// Single shared instances that start empty. CheckActive reads SIGN_ACT and CheckActiveByTurn
    /// reads TURN_ACT, so whatever fills them changes both results for every caller.
    /// </summary>
    public static UDAct SIGN_ACT = new UDAct();
    public static UDAct TURN_ACT = new UDAct();

    /// <summary>
    /// Casts the enum to its number and formats that number, e.g. itemIDs.E_RPG gives "402". Values
    /// outside the enum still format as their raw number.
    /// </summary>
    public static string GetItemId(itemIDs e) {
        return ((int)e).ToString();
    }

    /// <summary>
    /// Converts the begin and end times on every call, and a value it cannot convert throws rather
    /// than returning false. Both ends are inclusive and m_status must equal 1. With begin on the
    /// 1st, end on the 7th and netTime exactly at the end, the result is true.
    /// </summary>
    public static bool CheckActive(DateTime netTime) {
        UDAct act = SIGN_ACT;
        DateTime beginTime = Convert.ToDateTime(act.m_beginTime);
        DateTime endTime = Convert.ToDateTime(act.m_endTime);
        return act.m_status == 1 && beginTime <= netTime && netTime <= endTime;
    }

    /// <summary>
    /// Uses the same rule as CheckActive, applied to TURN_ACT, so the two methods must change
    /// together to keep one definition of an active window.
    /// </summary>
    public static bool CheckActiveByTurn(DateTime netTime) {
        UDAct act = TURN_ACT;
        DateTime beginTime = Convert.ToDateTime(act.m_beginTime);
        DateTime endTime = Convert.ToDateTime(act.m_endTime);
        return act.m_status == 1 && beginTime <= netTime && netTime <= endTime;
    }

    /// <summary>
    /// A reward or cost entry made of a type, an id and a count. The count is an ObscuredInt from
    /// the anti-cheat library, so it is kept obscured in memory rather than as a plain int.
    /// </summary>
    public struct ObjectInfo {
        public EN_ObjectType objectType;
        public int objectId;
        public ObscuredInt objectNum;

        /// <summary>
        /// Casts in both directions without checking. Setting 99 stores an EN_ObjectType with no
        /// named member.
        /// </summary>
        public int goType {
            get { return (int)objectType; }
            set { objectType = (EN_ObjectType)value; }
        }

        /// <summary>
        /// Takes the type as an enum and sets the field directly.
        /// </summary>
        public static ObjectInfo ObjectInfos(EN_ObjectType _objectType, int _objectId, ObscuredInt _objectNum) {
            return new ObjectInfo { objectType = _objectType, objectId = _objectId, objectNum = _objectNum };
        }

        /// <summary>
        /// Takes the type as an int, which passes through the goType setter, so an unnamed number
        /// is accepted.
        /// </summary>
        public static ObjectInfo ObjectInfos(int _objectType, int _objectId, ObscuredInt _objectNum) {
            return new ObjectInfo { goType = _objectType, objectId = _objectId, objectNum = _objectNum };
        }
    }

    public enum AIActType {
        Act_None = 0,
        Act_Idle = 1,
        Act_Move = 2,
        Act_Walk = 3,
        Act_Run = 4,
        Act_Dead = 5,
        Act_Aim = 6,
        Act_Fire = 7,
        Act_Reload = 8,
        Act_Call = 9,
        Act_Flash = 10,
        Act_FlashHide = 11,
        Act_FlashShow = 12,
        Act_RPGAim = 13,
        Act_RPGFire = 14,
    }

    public enum ActionEndType {
        T_End = 0,
        T_Break = 1,
    }

    /// <summary>
    /// Shares its numbers with RoleActionType for the actions both define. The Right and Left
    /// variants are base × 10 + 1 and + 2: Crouch 3 gives 31/32, Reload 4 gives 41/42, Slide 9
    /// gives 91/92. RunForward (10001) falls outside that pattern. ForceRun, ForceCrouch and Reborn
    /// exist only here.
    /// </summary>
    public enum ActionEvent {
        Event_UpEnable = -11,
        Event_UpIdle = -10,
        Event_Empty = -1,
        Event_Idle = 0,
        Event_Run = 1,
        Event_RunForward = 10001,
        Event_Fire = 2,
        Event_Crouch = 3,
        Event_Reload = 4,
        Event_Swap = 5,
        Event_GrendeAim = 6,
        Event_GrendeFire = 7,
        Event_CrouchAim = 8,
        Event_Slide = 9,
        Event_Dead = 10,
        Event_RunRight = 11,
        Event_RunLeft = 12,
        Event_CrouchRight = 31,
        Event_CrouchLeft = 32,
        Event_ReloadRight = 41,
        Event_ReloadLeft = 42,
        Event_SlideRight = 91,
        Event_SlideLeft = 92,
        Event_RPGAim = 100,
        Event_RPGFire = 101,
        Event_AvatarSkill = 102,
        Event_SkillRelease = 103,
        Event_SceneRun = 104,
        Event_ForceRun = 998,
        Event_ForceCrouch = 999,
        Event_Victory = 1000,
        Event_Reborn = 1001,
    }

    public enum CHARACTER {
        C_Wolf = 301,
        C_BladeGirl = 302,
        C_YueGirl = 303,
        C_BumbleBee = 304,
    }

    public enum CannonState {
        S_None = 0,
        S_Lock = 1,
        S_UnLock = 2,
        S_Scan = 3,
        S_Idle = 4,
        S_Fire = 5,
        S_Aim = 6,
        S_Die = 7,
    }

    public enum ConditiopnID {
        C_NO = -1,
        C_Reject = 0,
        C_Allow = 1,
        C_Break = 2,
        C_Force = 3,
    }

    public enum DRONE {
        D_1 = 101,
        D_2 = 201,
        D_3 = 202,
        D_4 = 203,
        D_5 = 204,
    }

    /// <summary>
    /// e_max sits one past e_login, so the range from 1 up to e_max minus one covers the nine named
    /// types and leaves out e_null.
    /// </summary>
    public enum DailyDataType {
        e_null = 0,
        e_showVip = 1,
        e_fightLevel = 2,
        e_useBuff = 3,
        e_headShoot = 4,
        e_killNum = 5,
        e_weaponUp = 6,
        e_equipUp = 7,
        e_useItem = 8,
        e_login = 9,
        e_max = 10,
    }

    /// <summary>
    /// These numbers do not match EN_UnitType or EN_ObjectType; Diamond is 8888 here, 2 in
    /// EN_UnitType and 1 in EN_ObjectType. Converting between these enums therefore needs an
    /// explicit mapping, not an int cast.
    /// </summary>
    public enum EN_CoinType {
        Diamond = 8888,
        Gold = 9999,
        Honor = 5555,
    }

    public enum EN_GoodType {
        GoodDiamond = 1,
        GoodGold = 2,
        GoodWeapen = 3,
        GoodPresent = 4,
        GoodCheap = 5,
        GoodLease = 6,
        GoodMax = 7,
    }

    public enum EN_ITEM_TYPE {
        E_Grenade = 1,
        E_RPG = 2,
        E_CURE = 3,
        E_PLAYER_ADD = 4,
        E_OIL = 5,
        E_RELIVE = 6,
        E_CANNON = 7,
        E_BURN = 8,
        E_AVATARBOMB = 9,
        E_ZOMBIEBOMB = 10,
        E_SmogBomb = 11,
        E_FlashBomb = 12,
        E_DropDown = 13,
    }

    public enum EN_ItemType {
        ItemItem = 1,
        ItemComponent = 2,
        ItemMedal = 3,
        ItemSpecialBullet = 4,
        TimeWeapon = 5,
    }

    /// <summary>
    /// ObjectMax is 14 but ObjectPhone is 15, so a bound of ObjectMax excludes ObjectPhone.
    /// </summary>
    public enum EN_ObjectType {
        ObjectDiamond = 1,
        ObjectGold = 2,
        ObjectWeapen = 3,
        ObjectItem = 4,
        ObjectEnergy = 5,
        ObjectVip = 6,
        ObjectEquipUpMax = 7,
        ObjectHonor = 8,
        ObjectTrueThing = 9,
        ObjectOther = 10,
        ObjectModel = 11,
        ObjectDrone = 12,
        ObjectCredit = 13,
        ObjectMax = 14,
        ObjectPhone = 15,
    }

    public enum EN_UnitType {
        UnitNull = -1,
        UnitRMB = 1,
        UnitDiamond = 2,
        UnitGold = 3,
        UnitHonor = 4,
        UnitCredit = 5,
        UnitMax = 6,
    }

    public enum EN_WPN_TYPE {
        E_RIFE = 1,
        E_SNIPE = 2,
        E_MACHINE = 3,
        E_KNIFE = 5,
    }

    public enum E_EffectType {
        E_Cure = 0,
        E_Resurgence = 1,
        E_God = 2,
        E_Vectory = 3,
        E_BulletLine = 4,
        E_ChangeWeapon = 5,
    }

    public enum E_GameState {
        E_UI = 0,
        E_God = 1,
        E_Dead = 2,
        E_GamePlay = 3,
        E_GameOver = 4,
        E_Ride = 5,
    }

    public struct GetTruthRewardInfo {
        public string pic_id;
        public string goods_name;
        public PopGiftManager.ActiveType activeType;
        public PHONE_CHANNEL phone_Channel;
    }

    public enum GunID {
        G_M4A1 = 1102,
        G_FAL = 1103,
        G_AK47 = 1104,
        G_SCAR = 1105,
        G_Dragon = 1106,
        G_SCAR_NewYear = 1107,
        G_MP5_Cloud = 1108,
        G_HellCrossBow = 1110,
        G_BioGun = 1111,
        G_Terminator = 1112,
        G_BlackDragon = 1113,
        G_BaiHu = 1114,
        G_FRF2 = 1202,
        G_YellowM82A1 = 1204,
        G_GaoSi = 1208,
        G_FightDragon = 1209,
        G_Electromagnetic = 1210,
        G_QingLong = 1211,
        G_MG4 = 1301,
        G_Phoenix = 1307,
        G_XuanWu = 1308,
        G_GreedyWolf = 1116,
        G_Wizards = 1212,
        G_MeiYing = 1309,
    }

    public enum LANGUAGE {
        L_CHINESE = 0,
        L_ENGLISH = 1,
    }

    /// <summary>
    /// Arguments travel as an untyped object array. Receivers must know the count, order and types
    /// each message uses, because nothing here checks them.
    /// </summary>
    public struct MessageStu {
        public object[] m_Arguments;
    }

    /// <summary>
    /// MSG_NONE is -1, and the real messages run without gaps from 0 to 38.
    /// </summary>
    public enum MessageType {
        MSG_NONE = -1,
        MSG_CameraEnd = 0,
        MSG_INITDATA = 1,
        MSG_INITDAMAGEDATA = 2,
        MSG_INITPLAYERAI = 3,
        MSG_CREAFESKILLEFFECT = 4,
        MSG_SKILLRELEASECLICK = 5,
        MSG_SKILLRELEASE = 6,
        MSG_CHANGEWEAPONDONE = 7,
        MSG_GUIDECHANGEWEAPONDONE = 8,
        MSG_INITEFFECTDATA = 9,
        MSG_SKILLCHANGESHOOT = 10,
        MSG_SKILLCHANGERECOVER = 11,
        MSG_BREAKSKILL = 12,
        MSG_SKILLCREATESHRAPNEL = 13,
        MSG_SKILLFIRESHRAPNEL = 14,
        MSG_SKILLCREATELASERATTACK = 15,
        MSG_SKILLDESTORYLASERATTACK = 16,
        MSG_DAWNLIGHTCREATE = 17,
        MSG_DAWNLIGHTDESTORY = 18,
        MSG_SPLITDESTORY = 19,
        MSG_SINGLELIGHTCHAIN = 20,
        MSG_SUCKINGBLOOD = 21,
        MSG_SHOWUIMASK = 22,
        MSG_HIDEMASK = 23,
        MSG_SCENECHANGE = 24,
        MSG_MASKSHOWDONE = 25,
        MSG_CHECKENEMYISINSNAPER = 26,
        MSG_CHECKBULLETNOENEMY = 27,
        MSG_NOENEMYINSNAPER = 28,
        MSG_CHECKDONE = 29,
        MSG_PLAYERAGENTENABLE = 30,
        MSG_INITSCENEOBJDATA = 31,
        MSG_DESTORYSCENEOBJ = 32,
        MSG_UNLIMITBULLE = 33,
        MSG_BIGBOOM = 34,
        MSG_SHOWTIPS3D = 35,
        MSG_HIDEENEMYBLOOD = 36,
        MSG_CREATE_PLAYERUAC = 37,
        MSG_LASTBULLETRECOVER = 38,
    }

    public enum PHONE_CHANNEL {
        P_Collection = 1,
        P_Turn = 2,
        P_CatDog = 3,
        P_AdDraw = 4,
        P_XuanWu = 5,
        P_BountyGold = 6,
        P_BountyCrack = 7,
        P_NextLucky = 8,
        P_BuyDraw = 9,
        P_FirearmsLottery = 10,
        p_SummerHappyLuckTurn = 11,
        p_SeventheveningDraw = 12,
        p_TurnTable = 13,
        p_MidAutumnExchange = 14,
        p_PassThroughDraw = 15,
        p_NewYearsDay = 16,
        p_Christmas = 17,
        p_SecondAnniversary = 18,
        p_RedEnvelop = 19,
    }

    public struct P_GameData {
        public ObscuredInt m_KillNum;
        public ObscuredInt m_HeadShootNum;
        public ObscuredInt m_level_no_s;
        public ObscuredInt m_level_no_d;
    }

    public struct P_ItemData {
        public ObscuredInt m_itemID;
        public ObscuredInt m_itemNum;
    }

    public struct P_PlayerInfo {
        public ObscuredInt m_GoldMoney;
        public ObscuredInt m_Diamonds;
        public ObscuredInt m_TouchSen;
        public ObscuredBool m_IsMusicClose;
        public ObscuredBool m_IsEffectclose;
        public ObscuredBool m_IsPopBuyUI;
    }

    /// <summary>
    /// In default(P_RoleData) m_equipID is null, so the array must be created before any slot is
    /// written.
    /// </summary>
    public struct P_RoleData {
        public ObscuredInt m_UniqueID;
        public ObscuredInt m_roleID;
        public ObscuredInt m_level;
        public ObscuredInt m_curExp;
        public ObscuredInt[] m_equipID;
    }

    public struct P_WeaponData {
        public ObscuredInt m_UniqueID;
        public ObscuredInt m_weaponID;
        public ObscuredInt m_weaponStar;
        public ObscuredInt m_level;
        public ObscuredInt m_owner;
        public ObscuredInt m_bulletNum;
    }

    public enum RANDOMBOX {
        HEAL = 1,
        DEFENCE = 2,
        ATTACK = 3,
        TOXIC = 4,
        SPIKE = 5,
        BLINDAGE = 6,
    }

    public enum RobotModelID {
        Wolf = 1,
        Blade = 2,
        Yue = 3,
        QueenBee = 4,
    }

    /// <summary>
    /// Shares its numbers with ActionEvent for the same actions; E_Vectory and Event_Victory are
    /// both 1000. Either enum can be cast to the other for those values. Casting works by number,
    /// not by name.
    /// </summary>
    public enum RoleActionType {
        E_UpEnable = -11,
        E_UpIdle = -10,
        E_Empty = -1,
        E_Idle = 0,
        E_Run = 1,
        E_RunForward = 10001,
        E_Fire = 2,
        E_Crouch = 3,
        E_Reload = 4,
        E_SwapWeapon = 5,
        E_GrenadesAim = 6,
        E_GrenadesFire = 7,
        E_CrouchAim = 8,
        E_Slide = 9,
        E_SlideRight = 91,
        E_SlideLeft = 92,
        E_Dead = 10,
        E_RunRight = 11,
        E_RunLeft = 12,
        E_CrouchRight = 31,
        E_CrouchLeft = 32,
        E_ReloadRight = 41,
        E_ReloadLeft = 42,
        E_RPG_Aim = 100,
        E_RPG_Fire = 101,
        E_AvatarSkill = 102,
        E_SkillRelease = 103,
        E_SceneRun = 104,
        E_Vectory = 1000,
    }

    /// <summary>
    /// Values run from 0 to 5 without gaps, so they can be used as zero-based indexes into a
    /// six-slot collection.
    /// </summary>
    public enum RoleEquip {
        E_Gless = 0,
        E_Helmet = 1,
        E_Armor = 2,
        E_Suit = 3,
        E_Boots = 4,
        E_gloves = 5,
    }

    public struct SeventhInfo {
        public ObjectInfo objetinfo;
    }

    /// <summary>
    /// In a default value seventhinfoList is null, so it must be created before items are added.
    /// </summary>
    public struct SeventheveningInfo {
        public SeventheveningMag.E_PackageType packageType;
        public List<SeventhInfo> seventhinfoList;
        public ObscuredInt consume_collectNum;
    }

    public enum SkillType {
        E_GrenadeFight = 1000,
        E_CALLUAV = 1001,
        E_SkillGoldStorm = 1002,
        E_SkillLaser = 1003,
        E_PhoenixAttack = 1004,
        E_DragonAttack = 1005,
        E_LightAttack = 1006,
        E_DawnLight = 1007,
        E_SplitBullet = 1008,
        E_Chainlightning = 1009,
        E_BloodSucking = 1010,
    }

    public enum itemIDs {
        E_Grenades = 401,
        E_RPG = 402,
        E_Cure = 403,
        E_PvpCure = 404,
        E_AVATARBOMB = 901,
        E_LuckBag = 7001,
        E_WightStarItem = 8001,
        E_BaseStoneItem = 8012,
        E_DropDownItem = 1101,
        E_PlaneBombing = 2001,
    }

    //敌人类型，值与 EnemyModel.E_ENEMY_TYPE 一致
    public enum EN_EnemyType {
        /// <summary>
        /// Only these two enemy types are named here. Other numbers cast into this enum still
        /// compile but have no name.
        /// </summary>
        ZOMBIE_2 = 18,
        ZOMBIE_3 = 19,
    }

    //items 表 items_type 列
    public enum EN_ItemsType {
        Enum_ItemsMoneyBox = 5,
    }

    //关卡状态（ModeData.LevelStates）：0未解锁 1已解锁 2已通关
    public enum EN_LevelStatus {
        EN_Locking = 0,
        EN_Unlock = 1,
        EN_Passed = 2,
    }

    //活动任务状态（UDActMission.TasksStates）：1进行中 2可领取 3已领取
    public enum EN_MissionState {
        Started = 1,
        CanReward = 2,
        Done = 3,
    }

    //商店页签（MainFunc.GotoNewShop）：1充值 2荣誉 3折扣
    public static class ShopType {
        public const int HonorItemShop = 2;
    }

    //全局事件名，与 EventName 同值
    public static class EventName {
        /// <summary>
        /// The global:: prefix is required here. Without it, EventName would resolve to this nested
        /// class, and each getter would call itself without end. The members are properties, so
        /// every access returns the value currently held by the outer class.
        /// </summary>
        public static string AGENTMOVE { get { return global::EventName.AGENTMOVE; } }
        public static string BATTLEGROUNDCENTER { get { return global::EventName.BATTLEGROUNDCENTER; } }
        public static string CREATE_DRONE_SKILL { get { return global::EventName.CREATE_DRONE_SKILL; } }
        public static string GAME_START { get { return global::EventName.GAME_START; } }
        public static string GETCAMARE { get { return global::EventName.GETCAMARE; } }
        public static string GETPLAYERDATA { get { return global::EventName.GETPLAYERDATA; } }
        public static string PUBG_ROLE_FAIL { get { return global::EventName.PUBG_ROLE_FAIL; } }
        public static string REACHTARGET { get { return global::EventName.REACHTARGET; } }
        public static string ROTATETOCENTER { get { return global::EventName.ROTATETOCENTER; } }
        public static string SLIDEBEGIN { get { return global::EventName.SLIDEBEGIN; } }
        public static string SLIDEEND { get { return global::EventName.SLIDEEND; } }
        public static string SNIPERAIM { get { return global::EventName.SNIPERAIM; } }
    }
}

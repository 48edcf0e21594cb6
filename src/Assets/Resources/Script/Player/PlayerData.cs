/*
 * Keeps the player's combat state for a level: current HP, shield, exp, weapon data, item slots
 * and stat buffs. It also answers role queries from other systems through
 * RoleManager.IGetRoleData. The initAll overload with arguments stores the role and weapon arrays
 * first, because LoadPlayerData builds a fresh HeroData from P_weapondata[0]. LoadWeapenData then
 * loads weapon config and applies the battle buff, and the three item slots are created last.
 * Drone and perk buffs collect in m_bloodBuff and m_defenseBuff, and only RaiseBloodAndDefense
 * applies them to HeroData totals. The Hero_CurHP setter drives the hurt event and the low-HP
 * heartbeat and UI effect.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using LogSystem;

public class PlayerData : MonoBehaviour, RoleManager.IGetRoleData
{
    /// <summary>
    /// Replaced by a new instance on every LoadPlayerData call, which drops any buffs already
    /// applied to its totals.
    /// </summary>
    private HeroData m_heroData = null;
    public HeroData HeroData1
    {
        get { return m_heroData; }
        set { m_heroData = value; }
    }
    public GameDefine.P_RoleData P_playerdata;
    /// <summary>
    /// Must hold at least one entry: LoadPlayerData reads index 0 unconditionally, and ChangeWeapon
    /// indexes it directly.
    /// </summary>
    public GameDefine.P_WeaponData[] P_weapondata;
    HeroWeaponData m_weaponData = null;
    public HeroWeaponData WeaponData
    {
        get { return m_weaponData; }
        set { m_weaponData = value; }
    }
    ItemUseData m_itemData1 = null;
    public ItemUseData ItemData1
    {
        get { return m_itemData1; }
        set { m_itemData1 = value; }
    }
    ItemUseData m_itemData2 = null;
    public ItemUseData ItemData2
    {
        get { return m_itemData2; }
        set { m_itemData2 = value; }
    }
    ItemUseData m_itemData3 = null;
    public ItemUseData ItemData3
    {
        get { return m_itemData3; }
        set { m_itemData3 = value; }
    }
    ItemUseData m_itemData4 = null;
    public ItemUseData ItemData4
    {
        get { return m_itemData4; }
        set { m_itemData4 = value; }
    }

    public ObscuredInt m_PlayerRoleID;
    public ObscuredInt hero_CurLevel;
    /// <summary>
    /// initAll and ResurgenceInit write this field directly, which skips the setter's god/dead
    /// gate, hurt event and heartbeat logic.
    /// </summary>
    private ObscuredInt hero_CurHP;
    public ObscuredInt Hero_CurHP
    {
        get { return hero_CurHP; }
        // In god or dead state the write is dropped entirely. Otherwise the value is stored, then
        // checked against 30% of total HP. For example, with a total of 1000, setting 300 starts
        // the effect and setting 301 stops it.
        set
        {
            if (PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_God || PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Dead)
                return;

            // Compared before assignment, so PLAYER_HURT fires only on a real decrease; equal
            // values and heals send nothing.
            if (value < hero_CurHP)
            {
                vp_GlobalEvent.Send(EventName.PLAYER_HURT);
            }

            hero_CurHP = value;

            if (hero_CurHP <= HeroData1.hero_total_HP * 0.3)
            {
                if (!AudioMusicManager.CheckIsPlayingEffect("fight_heart") && !PlayerDataManager.GetInstance().m_IsGameOver)
                {
                    // The attached AudioSource is switched to looping before the heartbeat plays.
                    // The play is skipped while the effect is already playing, so it is not
                    // restarted on every hit.
                    if (!audio.loop)
                    {
                        audio.loop = true;
                    }
                    AudioMusicManager.PlayEffectByID("fight_heart", audio, 0.0f, true, false);
                }

                vp_GlobalEvent<bool>.Send(EventName.UIHPEFEECT, true);
            }
            else
            {
                AudioMusicManager.StopEffectByID("fight_heart");
                vp_GlobalEvent<bool>.Send(EventName.UIHPEFEECT, false);
            }
        }
    }

    /// <summary>
    /// Set only through TempShield; the parameterless initAll zeroes it.
    /// </summary>
    public ObscuredInt hero_CurShield;

    /// <summary>
    /// Fractional multipliers accumulated by drone passive and perk buffs; they do nothing until
    /// RaiseBloodAndDefense applies them.
    /// </summary>
    ObscuredFloat m_bloodBuff;
    ObscuredFloat m_defenseBuff;
    /// <summary>
    /// Remembers which HeroData instance last received the battle buff, so LoadWeapenData applies
    /// most battle buffs once per HeroData rather than once per weapon load.
    /// </summary>
    HeroData m_battlebuffHeroData = null;

    public ObscuredInt hero_CurEXP;

    public ObscuredInt hero_Damage;
    public Vector3 m_cureentOrAngles;
    public bool m_IsFirst = false;

    [HideInInspector]
    public Vector3 m_TargetPos;
    [HideInInspector]
    public Vector3 m_TarAngle;
    [HideInInspector]
    public bool m_ShouldStop = false;

    HitPoint m_hitPoint = null;
    public HitPoint HitPoint
    {
        get { return m_hitPoint; }
        set { m_hitPoint = value; }
    }

    BodyPoint m_bodyPoint = null;
    public BodyPoint BodyPoint
    {
        get { return m_bodyPoint; }
        set { m_bodyPoint = value; }
    }

    LaserOwer m_laserOwer = null;
    public LaserOwer LaserOwer
    {
        get { return m_laserOwer; }
        set { m_laserOwer = value; }
    }

    PlayerRootController m_rootCtl = null;
    public PlayerRootController PlayerRoot
    {
        get { return m_rootCtl; }
        set { m_rootCtl = value; }
    }

    public GameDefine.RoleActionType m_actionState;

    public RightHand m_rightHand = null;
    public MuzzleFireOwer m_GunFirePoint = null;

    public SkillInfo m_skillinfo;

    /// <summary>
    /// Events are registered here and removed in OnDestroy, so subscriptions last exactly as long
    /// as this component. The cached children may be null; GetAttackTransform falls back to this
    /// transform.
    /// </summary>
    void Awake()
    {
        RegisterAllEvent();

        m_PlayerRoleID = (ObscuredInt)0;

        m_hitPoint = GetComponentInChildren<HitPoint>();
        m_bodyPoint = GetComponentInChildren<BodyPoint>();
        m_laserOwer = GetComponentInChildren<LaserOwer>();
        m_rightHand = GetComponentInChildren<RightHand>();
        m_GunFirePoint = GetComponentInChildren<MuzzleFireOwer>();
    }

    /// <summary>
    /// Maps every child collider's GameObject to this object in ColliderCache, so a hit on any
    /// collider resolves to the player. m_weaponData is read without a check, so an initAll must
    /// have loaded it first.
    /// </summary>
    void Start()
    {
        Collider[] cds = GetComponentsInChildren<Collider>();
        foreach (Collider c in cds)
        {
            ColliderCache.Instance.Add(c.gameObject, gameObject);
        }

        if (m_weaponData.skillID > 0)
        {
            m_skillinfo = SkillManager.GetInstance().GetSkillInfoByID(m_weaponData.skillID, m_weaponData.skillLevel);
        }
        PlayerRoot = this.GetComponentInParent<PlayerRootController>();
    }

    /// <summary>
    /// Creates the weapon's laser under the LaserOwer child; it only logs a warning if either the
    /// slot or the weapon data is missing.
    /// </summary>
    void InitWeapon()
    {
        if (m_laserOwer != null)
        {
            Transform m_slot = m_laserOwer.transform;
            if (this.WeaponData != null)
            {
                this.WeaponData.CreateLaser(this.gameObject, m_slot);
            }
            else
            {
                Logger.LogWarning("WeaponData is null when create laser!");
            }
        }
        else
        {
            Logger.LogWarning("slot is null");
        }
    }

    void OnDestroy()
    {
        UnRegisterAllEvent();
    }

    /// <summary>
    /// Expects P_playerdata and P_weapondata to be set already. The weapon ids copied from
    /// PlayerDataManager below come after LoadWeapenData and do not reload the weapon.
    /// </summary>
    public void initAll()
    {
        LoadPlayerData();
        LoadWeapenData();
        m_IsFirst = false;

        hero_CurHP = HeroData1.hero_total_HP;

        HeroData1.hero_cur_weaponID = PlayerDataManager.GetInstance().P_weaponData[0].m_weaponID;
        HeroData1.hero_Unique_weaponID = PlayerDataManager.GetInstance().P_weaponData[0].m_UniqueID;

        hero_CurEXP = (ObscuredInt)0;
        hero_Damage = (ObscuredInt)0;
        hero_CurShield = (ObscuredInt)0;
        m_bloodBuff = (ObscuredFloat)0.0f;
        m_defenseBuff = (ObscuredFloat)0.0f;

        m_itemData1 = new ItemUseData();
        m_itemData1.LoadDataById(GameDefine.GetItemId(GameDefine.itemIDs.E_Grenades));
        // Each item slot's factor starts from the hero's total item power; perk buffs add to it
        // later through AddItemBuff.
        m_itemData1.AddFactor += HeroData1.hero_total_item_power;

        m_itemData2 = new ItemUseData();
        m_itemData2.LoadDataById(GameDefine.GetItemId(GameDefine.itemIDs.E_RPG));
        m_itemData2.AddFactor += HeroData1.hero_total_item_power;

        m_itemData3 = new ItemUseData();
        m_itemData3.LoadDataById(GameDefine.GetItemId(GameDefine.itemIDs.E_Cure));
        m_itemData3.AddFactor += HeroData1.hero_total_item_power;
    }

    /// <summary>
    /// Touches only slots 1 to 3, so initAll must have run first; slot 4 belongs to the battle
    /// buff.
    /// </summary>
    public void AddItemBuff(float _buffValue)
    {
        m_itemData1.AddFactor += _buffValue;
        m_itemData2.AddFactor += _buffValue;
        m_itemData3.AddFactor += _buffValue;
    }

    /// <summary>
    /// Refills HP through the field, so no heartbeat or hurt event fires. The progress event then
    /// reports the full total.
    /// </summary>
    public void ResurgenceInit()
    {
        m_IsFirst = false;

        hero_CurHP = HeroData1.hero_total_HP;
        if (hero_CurHP < 0)
        {
            Logger.LogWarning("HP == 0");
        }
        vp_GlobalEvent<float>.Send(EventName.UPDATEPROGRESS, (int)HeroData1.hero_total_HP);
    }
    public void initAll(GameDefine.P_RoleData _PlayerData, GameDefine.P_WeaponData[] _weaponIDs, GameDefine.P_ItemData[] _itemIDs)
    {
        // Clone gives this component its own array, so later reassignments in the caller's array
        // do not change it.
        P_weapondata = (GameDefine.P_WeaponData[])_weaponIDs.Clone();
        P_playerdata = _PlayerData;

        hero_CurLevel = _PlayerData.m_level;
        hero_CurEXP = _PlayerData.m_curExp;
        // Stored before LoadPlayerData. The HeroData it builds still takes role and level from
        // PlayerDataManager's player data.
        m_PlayerRoleID = _PlayerData.m_roleID;

        LoadPlayerData();
        LoadWeapenData();

        m_itemData1 = new ItemUseData();
        m_itemData1.LoadDataById(GameDefine.GetItemId(GameDefine.itemIDs.E_Grenades));
        m_itemData1.AddFactor += HeroData1.hero_total_item_power;

        m_itemData2 = new ItemUseData();
        m_itemData2.LoadDataById(GameDefine.GetItemId(GameDefine.itemIDs.E_RPG));
        m_itemData2.AddFactor += HeroData1.hero_total_item_power;

        m_itemData3 = new ItemUseData();
        m_itemData3.LoadDataById(GameDefine.GetItemId(GameDefine.itemIDs.E_Cure));
        m_itemData3.AddFactor += HeroData1.hero_total_item_power;

        //base
        if (GlobalLevelData.Instance.IsBase())
        {
            // In a base level, health replaces total HP only when positive, while defense is
            // always replaced. This runs after LoadWeapenData, so it overrides any HP or defense
            // set by the battle buff.
            if (BaseData.Instance.ClientInfo.health > 0)
                HeroData1.hero_total_HP = BaseData.Instance.ClientInfo.health;
            HeroData1.hero_total_def = BaseData.Instance.ClientInfo.defend;
        }

        // Filled after the base overrides so current HP matches the final total.
        hero_CurHP = HeroData1.hero_total_HP;
        hero_Damage = (ObscuredInt)0;
        m_IsFirst = false;
    }

    protected void RegisterAllEvent()
    {
        vp_GlobalEvent<Vector3>.Register("CurAngle", SetCurAngles);
        vp_GlobalEvent<bool>.Register("IsFirst", SetIsFirst);


    }
    protected void UnRegisterAllEvent()
    {
        vp_GlobalEvent<Vector3>.Unregister("CurAngle", SetCurAngles);
        vp_GlobalEvent<bool>.Unregister("IsFirst", SetIsFirst);
    }

    public void SetCurAngles(Vector3 _value)
    {
        m_cureentOrAngles = _value;
    }

    public void LoadPlayerData()
    {
        LoadPlayerData(m_PlayerRoleID);
    }

    /// <summary>
    /// The _heroID argument is not read; the role id and level come from PlayerDataManager, and the
    /// weapon and equip ids from the stored arrays.
    /// </summary>
    public void LoadPlayerData(int _heroID)
    {
        HeroData1 = new HeroData(PlayerDataManager.GetInstance().P_playerData.m_roleID, PlayerDataManager.GetInstance().P_playerData.m_level, P_weapondata[0].m_weaponID, P_playerdata.m_equipID);
        HeroData1.hero_cur_weaponID = P_weapondata[0].m_weaponID;
        HeroData1.hero_cur_weaponStar = P_weapondata[0].m_weaponStar;
        HeroData1.hero_Unique_weaponID = P_weapondata[0].m_UniqueID;
    }

    public void LoadWeapenData()
    {
        // The weapon data object is created once and reused, so later loads overwrite it in place.
        if (m_weaponData == null)
        {
            m_weaponData = new HeroWeaponData();
        }

        // An id such as 12003 has remainder 3 and is above 10000, so config id "12" is loaded with
        // 3 and the star level. Ids at or below 10000, or exact multiples of 1000, load by unique
        // weapon id instead.
        if ((HeroData1.hero_cur_weaponID % 1000) >= 1 && HeroData1.hero_cur_weaponID > 10000)
        {
            string _id = (HeroData1.hero_cur_weaponID / 1000).ToString();
            PUBGDataMag.Instance.PUBGGunType = wpnConfig.Instance().getIntById(_id.ToString(), "wpn_type");
            TestInfoBoard.Log("---------------Dev--------------" + _id);
            m_weaponData.LoadDataByIdAndLevel(_id, HeroData1.hero_cur_weaponID % 1000, (int)HeroData1.hero_cur_weaponStar);
        }
        else
        {
            m_weaponData.LoadDataById((int)HeroData1.hero_Unique_weaponID); ;
        }

        m_weaponData.PlayerAdd(m_heroData);

        if (m_weaponData.skillID > 0 && SkillManager.GetInstance() != null)
        {
            m_skillinfo = SkillManager.GetInstance().GetSkillInfoByID(m_weaponData.skillID, m_weaponData.skillLevel);
        }

        // Applied when HeroData has changed since the last application. Id 604 is applied on every
        // call, so each reloaded weapon receives its crit bonus again.
        if (m_battlebuffHeroData != m_heroData || PlayerDataManager.GetInstance().m_battlebuffID == 604)
        {
            m_battlebuffHeroData = m_heroData;
            AddBattlebuff(PlayerDataManager.GetInstance().m_battlebuffID, PlayerDataManager.GetInstance().m_battlebuffValue);
        }
    }

    /// <summary>
    /// Both writes go through the setter, so the HP is clamped to the total. With 900 of 1000,
    /// adding 200 stores 1100 and then 1000. In god state both writes are ignored.
    /// </summary>
    public void ChangeHp(ObscuredInt _value)
    {
        Hero_CurHP += _value;

        if (Hero_CurHP > HeroData1.hero_total_HP)
        {
            Hero_CurHP = HeroData1.hero_total_HP;
        }
        vp_GlobalEvent<float>.Send(EventName.UPDATEPROGRESS, Hero_CurHP);
    }

    /// <summary>
    /// Always returns false; only the exp gain and the change event matter.
    /// </summary>
    public bool AddExp(float _exp)
    {
        HeroData1.HeroAddExp((ObscuredFloat)_exp);
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        return false;
    }

    /// <summary>
    /// Crit: a roll between 1 and cur_crit times fire power, then multiplied by cur_crit and
    /// (total_crit + 1). With power 100, roll 1.2, cur_crit 1.5 and total_crit 0.2, that gives 120
    /// × 1.5 × 1.2 = 216. A non-crit hit returns a fresh roll from GetDamage().
    /// </summary>
    public float GetDamage(bool _crit)
    {
        ObscuredFloat f = m_weaponData.Weapon_fire_power * UnityEngine.Random.Range(1.0f, HeroData1.hero_cur_crit);
        if (_crit)
        {
            f = f * HeroData1.hero_cur_crit * (HeroData1.hero_total_crit + 1f);
        }
        else
        {
            f = GetDamage();
        }

        return f;
    }
    public float GetDamage()
    {
        ObscuredFloat f = m_weaponData.Weapon_fire_power * UnityEngine.Random.Range(1.0f, HeroData1.hero_cur_crit);

        return f;
    }



    public void SetIsFirst(bool _value)
    {
        m_IsFirst = _value;
    }

    /// <summary>
    /// The ids change only when more than one weapon exists; otherwise the current weapon is
    /// reloaded. Skill info is taken from the skill list first, then by id and level.
    /// </summary>
    public void ChangeWeapon(int _value)
    {
        if (P_weapondata.Length > 1)
        {
            HeroData1.hero_cur_weaponID = P_weapondata[_value].m_weaponID;
            HeroData1.hero_Unique_weaponID = P_weapondata[_value].m_UniqueID;
        }
        LoadWeapenData();
        if (m_weaponData.skillID > 0)
        {
			m_skillinfo = SkillManager.GetInstance().GetSkillinfoByList(m_weaponData.skillID);
			if(m_skillinfo == null){
				m_skillinfo = SkillManager.GetInstance().GetSkillInfoByID(m_weaponData.skillID, m_weaponData.skillLevel);
			}
        }
    }

    /// <summary>
    /// The unique weapon id is left unchanged, so an id that fails LoadWeapenData's check loads by
    /// the previous unique id.
    /// </summary>
    public void ChangeWeaponByID(int _id, int _star)
    {
        HeroData1.hero_cur_weaponID = _id;
        HeroData1.hero_cur_weaponStar = _star;
        LoadWeapenData();
    }

    /// <summary>
    /// Slot 4 is always replaced by the item loaded from this id, even for ids with no case. For
    /// 601 with 0.2, a total of 1000 becomes (int)(1000 × 1.2) = 1200.
    /// </summary>
    public void AddBattlebuff(int _id, float m_buffvalue)
    {
        m_itemData4 = new ItemUseData();
        m_itemData4.LoadDataById(_id.ToString());

        int itemType = _id;

        switch (itemType)
        {
            case 601:
                HeroData1.hero_total_HP = (ObscuredInt)((int)HeroData1.hero_total_HP * (1 + m_buffvalue));
                break;
            case 602:
                HeroData1.hero_total_def = HeroData1.hero_total_def + m_buffvalue;
                break;
            case 603:
                HeroData1.hero_total_wpn += m_buffvalue;
                break;
            case 604:
                this.WeaponData.WeaponCritAdd(m_buffvalue);
                break;
            case 605:
                HeroData1.hero_total_ExpAdd += m_buffvalue;
                break;
            case 606:
                //protect
                HeroData1.hero_total_HP = 9999;
                break;
            case 607:
                break;
            case 608:
                break;
            case 609:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Resets the HeroData totals, which undoes buffs applied to them.
    /// </summary>
    public void DataGameOver()
    {
        HeroData1.InitTotalData();
    }
    /// <summary>
    /// The drone id comes from the save. For 101 the shield equals the buff truncated to int. For
    /// 201 to 203, deactivation subtracts what activation added, so matched calls cancel out.
    /// </summary>
    public void AddDroneActiveBuff(ObscuredBool _active,ObscuredFloat _buffValue)
    {
        int Id = SaveManager.Instance.CurDrone();

        switch(Id)
        {
            case 101:
                if (_active)
                {
                    TempShield(true, (int)((float)_buffValue));
                }
                else
                {
                    TempShield(false);
                }
                break;

            case 201:
            case 202:
            case 203:
                if (_active)
                {
                    HeroData1.hero_total_wpn = HeroData1.hero_total_wpn + (ObscuredFloat)((float)_buffValue);
                }
                else
                {
                    HeroData1.hero_total_wpn -= (ObscuredFloat)((float)_buffValue);
                }
                break;
            case 204:
                break;
            default:
                break;
        }
    }

    public void AddDronePassiveBuff()
    {
        ObscuredInt Id = (ObscuredInt)SaveManager.Instance.CurDrone();
        // The buff type and step come from the uac table, and the step is scaled by the saved
        // drone value; for example, a step of 0.05 with a value of 4 gives 0.2.
        ObscuredInt buffType = (ObscuredInt)uac.Instance().getIntById(Id.ToString(), "uac_skill_reactive");
        ObscuredFloat buff = (ObscuredFloat)(uac.Instance().getFloatById(Id.ToString(), "uac_skill_reactive_step") * SaveManager.Instance.LoadDroneData(Id));

        switch ((int)buffType)
        {
            case (int)Movie.Skill.GameSkillType.BloodAdd:
                m_bloodBuff += buff;
                break;
            case (int)Movie.Skill.GameSkillType.DamageAdd:
                HeroData1.hero_total_wpn += buff;

                break;
            default:
                break;
        }
    }

    public void AddDronePerkBuff(ObscuredString _id)
    {
        // The perk id selects a type and amount from uac_pupils. Blood and defense amounts wait
        // for RaiseBloodAndDefense, while damage, item and crit amounts apply at once.
        ObscuredInt buffType = (ObscuredInt)uac_pupils.Instance().getIntById(_id, "pupils_type");
        ObscuredFloat buff = (ObscuredFloat)uac_pupils.Instance().getFloatById(_id, "pupils_nub");

        switch ((int)buffType)
        {
            case (int)Movie.Skill.GameSkillType.BloodAdd:
                m_bloodBuff += buff;
                break;
            case (int)Movie.Skill.GameSkillType.DamageAdd:
                HeroData1.hero_total_wpn += buff;
                break;
            case (int)Movie.Skill.GameSkillType.HeadAdd:
                AddItemBuff(buff);
                break;
            case (int)Movie.Skill.GameSkillType.DefenseAdd:
                m_defenseBuff += buff;
                break;
            case (int)Movie.Skill.GameSkillType.CirticalAdd:
                this.WeaponData.WeaponCritAdd(buff);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The accumulated fractions are not cleared here, so each call multiplies the totals again.
    /// With an HP of 1000 and a blood buff of 0.2, the total becomes 1200 and HP is refilled
    /// through the setter.
    /// </summary>
    public void RaiseBloodAndDefense()
    {
        if (m_bloodBuff > 0)
        {
            HeroData1.hero_total_HP = (ObscuredInt)((int)HeroData1.hero_total_HP * (1 + m_bloodBuff));
            Hero_CurHP = HeroData1.hero_total_HP;
            vp_GlobalEvent<float>.Send(EventName.SET_MAX_HP, HeroData1.hero_total_HP);
        }

        if (m_defenseBuff > 0)
        {
            HeroData1.hero_total_def = (ObscuredFloat)((float)HeroData1.hero_total_def * (1 + m_defenseBuff));
        }
    }

    /// <summary>
    /// Sets the shield to the given value or clears it; the value is not added to an existing
    /// shield.
    /// </summary>
    private void TempShield(ObscuredBool _active, int _value = 0)
    {
        if (_active)
        {
            hero_CurShield = _value;
        }
        else
        {
            hero_CurShield = 0;
        }
    }

    /// <summary>
    /// 1 selects the head hit point and 2 the body point; any other value, or a missing child,
    /// yields this object's own transform.
    /// </summary>
    public Transform GetAttackTransform(int head)
    {
        if (head == 1)
        {
            HitPoint _hp = HitPoint;
            return _hp != null ? _hp.transform : transform;
        }
        else if (head == 2)
        {
            if (BodyPoint != null)
            {
                BodyPoint _bp = BodyPoint;
                return _bp != null ? _bp.transform : transform;
            }
            else
                return transform;
        }
        else
        {
            return transform;
        }
    }

    public string GetId()
    {
        return "Player";
    }

    public Transform GetTrans()
    {
        return transform;
    }

    /// <summary>
    /// Decided by HeroData's hero_cur_HP field, not Hero_CurHP; zero or below counts as dead.
    /// </summary>
    public ObscuredBool IsDead()
    {
        return m_heroData.hero_cur_HP > 0 ? false : true;
    }

    public ObscuredBool IsPlayer()
    {
        return true;
    }

    public EnemyModel.E_ENEMY_TYPE GetEnemyType()
    {
        return EnemyModel.E_ENEMY_TYPE.PLAYER;
    }

    public bool IsVisible()
    {
        return true;
    }

    public Transform GetAttackTrans(int head)
    {
        return GetAttackTransform(head);
    }
}

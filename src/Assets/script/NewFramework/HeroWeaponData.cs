/*
 * Holds one hero weapon's configuration and upgrade bonuses. It loads them either from an owned
 * gun record (LoadDataById) or from an explicit weapon ID, level and star (LoadDataByIdAndLevel).
 * Both loaders read display, effect, sound and ballistics fields from the wpnConfig table, keyed
 * by the weapon ID string. They then fetch an ST_WEAPON row keyed "ID_star", whose values become
 * the *_add bonuses, and zero the cached Weapon_* totals so the next reads recompute base plus
 * bonus. PlayerAdd and WeaponCritAdd stack extra crit or reload speed onto those caches, so they
 * must run after a load. CreateLaser and the static GetRandomRotation use the loaded type,
 * accuracy and spread values when firing, and the obscured types keep the numbers encoded in
 * memory.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
/**
 * @brief 英雄账户的武器数据,包括当前星级,升级信息,角色的状态 
 */
public class HeroWeaponData
{

    /// <summary>
    /// 编号
    /// </summary>
    public ObscuredInt wpn_all_ID;
    /// <summary>
    /// Key for every wpnConfig lookup. It equals wpn_all_ID except in LoadDataByIdAndLevel, where
    /// an ID string longer than four characters is divided by 1000.
    /// </summary>
    public ObscuredInt wpn_ID;
    public ObscuredInt skillID;
    /// <summary>
    /// Read from SkillDataManager for an owned gun, but fixed at 1 when loaded by ID and level.
    /// </summary>
    public ObscuredInt skillLevel;

    /// <summary>
    /// Assigned only by LoadDataById, which returns at once when QueryGun finds nothing;
    /// LoadDataByIdAndLevel never touches it, so it keeps whatever a previous load left.
    /// </summary>
    public GunData gunData = null;

    /// <summary>
    /// 战力加成
    /// </summary>
    private ObscuredFloat combat_add;

    /// <summary>
    /// 火力加成
    /// </summary>
    private ObscuredInt fire_power_add;

    /// <summary>
    /// 穿透加成
    /// </summary>
    private ObscuredFloat penetrate_add;

    /// <summary>
    /// 暴击加成
    /// </summary>
    private ObscuredFloat crit_add;

    /// <summary>
    /// 射速加成
    /// </summary>
    private ObscuredFloat fire_rate_add;

    /// <summary>
    /// 弹容量加成
    /// </summary>
    private ObscuredFloat magazine_size_add;

    /// <summary>
    /// 装弹加成
    /// </summary>
    private ObscuredFloat reload_speed_add;

    /// <summary>
    /// 精准加成
    /// </summary>
    private ObscuredFloat accuracy_add;

    /// <summary>
    /// 后坐力加成
    /// </summary>
    private ObscuredFloat recoil_add;
    /// <summary>
    /// 武器种类
    /// </summary>
    /// <remarks>0->近身武器，1->手枪，2->步枪，3->冲锋枪，4->喷子，5->狙击，6->机枪， 7->火箭， 8->飞镖类，9->武士刀类,10->材质， 11->签名批变类， 12-> 投出类， 13 -> 火炮</remarks>
    public ObscuredInt wpn_type;
    /// <summary>
    /// 类型名称
    /// </summary>
    public string type_name;

    /// <summary>
    /// 英雄武器名称
    /// </summary>
    public string wpn_name;


    //英雄上枪模型
    public string wpn_model;


    //枪的材质模型
    public string wpn_texture;


    //枪的开火特效
    public string wpn_fireeffect;


    //枪的弹道特效
    public string wpn_trajectoryeffect;


    //枪的网格特效
    public string wpn_Mesh_effect;


    //武器属性(战力、火力、穿透、暴击、射速、弹容量、装弹、精准、后坐力)
    /// <summary>
    /// 战力
    /// </summary>
    private ObscuredFloat combat;

    /// <summary>
    /// 火力
    /// </summary>
    private ObscuredFloat fire_power;

   /// <summary>
    /// 穿透
   /// </summary>
    private ObscuredFloat penetrate;

    /// <summary>
    /// 暴击
    /// </summary>
    private ObscuredFloat crit;

    /// <summary>
    /// 射速
    /// </summary>
    private ObscuredFloat fire_rate;

    /// <summary>
    /// 弹容量
    /// </summary>
    private ObscuredFloat magazine_size;

    /// <summary>
    /// 装弹速度
    /// </summary>
   private ObscuredFloat reload_speed;

    /// <summary>
    /// 精准
    /// </summary>
   private ObscuredFloat accuracy;

    /// <summary>
    /// 后坐力
    /// </summary>
    private ObscuredFloat recoil;

    /// <summary>
    /// 暴击伤害
    /// </summary>
    private ObscuredFloat crit_damage;
    
    /// <summary>
    /// Plain pass-through to crit_damage, which both loaders fill from the crit_damage column;
    /// unlike the Weapon_* totals it has no bonus or cache.
    /// </summary>
    public ObscuredFloat Crit_damage
    {
        get { return crit_damage; }
        set { crit_damage = value; }
    }

    /// <summary>
    /// 爆头系数
    /// </summary>
    public ObscuredFloat headshot_damage;

    /// <summary>
    /// 穿透力
    /// </summary>
    public ObscuredFloat wpn_penetrate;


    /// <summary>
    /// 多重子弹数量
    /// </summary>
    public ObscuredFloat bullet_nub;

    /// <summary>
    /// 精准角度
    /// </summary>
    public ObscuredFloat accuracy_angle;

    /// <summary>
    /// 稳定角度
    /// </summary>
    public ObscuredFloat stability_angle;

    /// <summary>
    /// 最大值
    /// </summary>
    public ObscuredFloat max_value;

    /// <summary>
    /// 上扬角度
    /// </summary>
    public ObscuredFloat up_value;

    /// <summary>
    /// 下降角度
    /// </summary>
    public ObscuredFloat down_value;

    /// <summary>
    /// 抖动角度
    /// </summary>
    public ObscuredFloat shake_value;

    /// <summary>
    /// 返回速度
    /// </summary>
    public ObscuredFloat back_speed;


    //枪械装弹音效
    public string sound_reload;

    /// <summary>
    /// 枪械开火音效
    /// </summary>
    public string sound_fire;

    /// <summary>
    /// 枪械弹壳掉落音效
    /// </summary>
    public string sound_ShellFall;

    /// <summary>
    /// 枪械瞄准视野范围
    /// </summary>
    public ObscuredFloat aim_fov;

    /// <summary>
    /// 枪械瞄准摇摆幅度
    /// </summary>
    public ObscuredFloat aim_angle;

    /// <summary>
    /// 摇摆幅度参数
    /// </summary>
    public ObscuredFloat para_1;

    /// <summary>
    /// 摇摆幅度参数
    /// </summary>
    public ObscuredFloat para_2;

    /// <summary>
    /// 火花弹类型
    /// </summary>
    public ObscuredFloat spark_type;

    /// <summary>
    /// 火花弹几率
    /// </summary>
    public ObscuredFloat spark_rate;

    /// <summary>
    /// 增速惩罚
    /// </summary>
    public ObscuredFloat increase_spped;
    /// <summary>
    /// 降速惩罚
    /// </summary>
    public ObscuredFloat decrease_speed;
    /// <summary>
    /// 弹道ID
    /// </summary>
    public ObscuredInt Ballistic_id;


    /// <summary>
    /// 总加成战力
    /// </summary>
    private ObscuredFloat m_combat_Total;
    /// <summary>
    /// Lazy total: a cache of zero or below counts as not computed, so the first read stores combat
    /// + combat_add (100 + 20 gives 120) and later reads return 120 until a loader zeroes it. The
    /// setter stores the value as given; if that value is zero or below, the next read drops it and
    /// recomputes base plus bonus.
    /// </summary>
    public ObscuredFloat Weapon_all_combat
    {
        get
        {
            if (m_combat_Total <= 0)
            {
                m_combat_Total = this.combat + this.combat_add;
            }
            return m_combat_Total;
        }
        set
        {
            m_combat_Total = value;
        }
    }

    /// <summary>
    /// 火力
    /// </summary>
    private ObscuredFloat m_fire_power_Total;
    /// <summary>
    /// Same lazy pattern; fire_power_add is an integer and is widened to float in the sum, so 50 +
    /// 8 caches 58.
    /// </summary>
    public ObscuredFloat Weapon_fire_power
    {
        get
        {
            if (m_fire_power_Total <= 0)
            {
                m_fire_power_Total = this.fire_power + this.fire_power_add;
            }
            return m_fire_power_Total;
        }
        set
        {
            m_fire_power_Total = value;
        }
    }

    /// <summary>
    /// 穿透
    /// </summary>
    private ObscuredFloat m_penetrate_Total;
    /// <summary>
    /// Same lazy cache of penetrate plus penetrate_add, reset to zero by each loader.
    /// </summary>
    public ObscuredFloat Weapon_penetrate
    {
        get
        {
            if (m_penetrate_Total <= 0)
            {
                m_penetrate_Total = this.penetrate + this.penetrate_add;
            }
            return m_penetrate_Total;
        }
        set
        {
            m_penetrate_Total = value;
        }
    }

    /// <summary>
    /// 暴击
    /// </summary>
    private ObscuredFloat m_crit_Total;
    /// <summary>
    /// Target of PlayerAdd and WeaponCritAdd. Each += reads this getter first, so the cache is
    /// filled with crit + crit_add before the extra is added: 0.10 + 0.05, then + 0.02 from the
    /// hero, stores 0.17.
    /// </summary>
    public ObscuredFloat Weapon_crit
    {
        get
        {
            if (m_crit_Total <= 0)
            {
                m_crit_Total = this.crit + this.crit_add;
            }
            return m_crit_Total;
        }
        set
        {
            m_crit_Total = value;
        }
    }

    /// <summary>
    /// 射速
    /// </summary>
    private ObscuredFloat m_fire_rate_Total;
    /// <summary>
    /// Same lazy cache of fire_rate plus fire_rate_add.
    /// </summary>
    public ObscuredFloat Weapon_fire_rate
    {
        get
        {
            if (m_fire_rate_Total <= 0)
            {
                m_fire_rate_Total = this.fire_rate + this.fire_rate_add;
            }
            return m_fire_rate_Total;
        }
        set
        {
            m_fire_rate_Total = value;
        }
    }

    /// <summary>
    /// 弹容量
    /// </summary>
    private ObscuredFloat m_magazine_size_Total;
    /// <summary>
    /// Same lazy cache of magazine_size plus magazine_size_add, kept as a float.
    /// </summary>
    public ObscuredFloat Weapon_magazine_size
    {
        get
        {
            if (m_magazine_size_Total <= 0)
            {
                m_magazine_size_Total = this.magazine_size + this.magazine_size_add;
            }
            return m_magazine_size_Total;
        }
        set
        {
            m_magazine_size_Total = value;
        }
    }

    /// <summary>
    /// 装弹速度
    /// </summary>
    private ObscuredFloat m_reload_speed_Total;
    /// <summary>
    /// Also raised by PlayerAdd with the hero's total reload speed; that sum lasts only until the
    /// next loader call zeroes the cache.
    /// </summary>
    public ObscuredFloat Weapon_reload_speed
    {
        get
        {
            if (m_reload_speed_Total <= 0)
            {
                m_reload_speed_Total = this.reload_speed + this.reload_speed_add;
            }
            return m_reload_speed_Total;
        }
        set
        {
            m_reload_speed_Total = value;
        }
    }

    /// <summary>
    /// 精准
    /// </summary>
    private ObscuredFloat m_accuracy_Total;
    /// <summary>
    /// Read by GetRandomRotation as a fraction where 1 removes all spread, so bonuses and any later
    /// setter changes here change shot spread.
    /// </summary>
    public ObscuredFloat Weapon_accuracy
    {
        get
        {
            if (m_accuracy_Total <= 0)
            {
                m_accuracy_Total = this.accuracy + this.accuracy_add;
            }
            return m_accuracy_Total;
        }
        set
        {
            m_accuracy_Total = value;
        }
    }

    /// <summary>
    /// 后坐力
    /// </summary>
    private ObscuredFloat m_recoil_Total;
    /// <summary>
    /// Same lazy cache of recoil plus recoil_add.
    /// </summary>
    public ObscuredFloat Weapon_recoil
    {
        get
        {
            if (m_recoil_Total <= 0)
            {
                m_recoil_Total = this.recoil + this.recoil_add;
            }
            return m_recoil_Total;
        }
        set
        {
            m_recoil_Total = value;
        }
    }

    /// <summary>
    /// 子弹ID 
    /// </summary>
    public ObscuredInt m_Ballistic_ID;
    public int m_Buff_ID;

    public bool m_IsLoadSpecialBullet = false;
    /// <summary>
    /// Created by the first load and then reused, so later loads refill the same SpecialBulletItem
    /// instance; the BulletItem setter can replace it.
    /// </summary>
    private SpecialBulletItem m_bulletItem = null;
    public SpecialBulletItem BulletItem
    {
        get { return m_bulletItem; }
        set { m_bulletItem = value; }
    }

    /// <summary>
    /// 根据ID，从表格中读取武器数据
    /// </summary>
    /// <param name="unitID"></param>

    public void LoadDataById(int unitID)
    {
        // A null result returns before any field changes, so the object keeps the values from its
        // previous load.
        gunData = GunDataManager.Instance.QueryGun(unitID);

        if (gunData == null)
        {
            return;
        }

        // Both IDs come straight from the gun record here; the division by 1000 used in
        // LoadDataByIdAndLevel is not applied.
        wpn_all_ID = gunData.WeaponID;
        wpn_ID = (int)wpn_all_ID;

        // Each config read converts wpn_ID to a string key and names a column; wpn_type later
        // decides which laser CreateLaser builds.
        wpn_type = wpnConfig.Instance().getIntById(wpn_ID.ToString(), "wpn_type");

        type_name = wpnConfig.Instance().getById(wpn_ID.ToString(), "type_name");

        wpn_name = wpnConfig.Instance().getById(wpn_ID.ToString(), "wpn_name");

        wpn_model = wpnConfig.Instance().getById(wpn_ID.ToString(), "wpn_model");

        wpn_texture = wpnConfig.Instance().getById(wpn_ID.ToString(), "wpn_texture");

        wpn_fireeffect = wpnConfig.Instance().getById(wpn_ID.ToString(), "fire_effect");

        wpn_trajectoryeffect = wpnConfig.Instance().getById(wpn_ID.ToString(), "trajectory_effect");

        skillID = wpnConfig.Instance().getIntById(wpn_ID.ToString(), "skill_ID");

        // Looked up by the gun's own skill unique ID, not by the skill_ID column read above.
        skillLevel = SkillDataManager.Instance.GetSKillLevel(gunData.SkillUniqueID);

        wpn_Mesh_effect = wpnConfig.Instance().getById(wpn_ID.ToString(), "Mesh_effect");

        crit_damage = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "crit_damage");

        headshot_damage = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "headshot_damage");

        wpn_penetrate = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "wpn_penetrate");

        bullet_nub = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "bullet_nub");

        accuracy_angle = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "accuracy_angle");

        stability_angle = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "stability_angle");

        max_value = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "max_value");

        up_value = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "up_value");

        down_value = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "down_value");

        shake_value = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "shake_value");

        back_speed = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "back_speed");

        sound_reload = wpnConfig.Instance().getById(wpn_ID.ToString(), "sound_reload");

        sound_fire = wpnConfig.Instance().getById(wpn_ID.ToString(), "sound_fire");


        aim_fov = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "aim_fov");

        aim_angle = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "aim_angle");

        para_1 = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "para_1");

        para_2 = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "para_2");

        spark_type = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "spark_type");

        spark_rate = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "spark_rate");

        increase_spped = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "increase_spped");

        decrease_speed = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "decrease_speed");

        // The Ballistic_ID column is read into both Ballistic_id and m_Ballistic_ID;
        // LoadDataByIdAndLevel fills only m_Ballistic_ID.
        Ballistic_id = wpnConfig.Instance().getIntById(wpn_ID.ToString(), "Ballistic_ID");

        m_Ballistic_ID = wpnConfig.Instance().getIntById(wpn_ID.ToString(), "Ballistic_ID");

        m_Buff_ID = wpnConfig.Instance().getIntById(wpn_ID.ToString(), "Buff_ID");

        // A negative ID stops here: config fields are updated, but the bonuses, cached totals and
        // bullet item keep their previous values.
        if (wpn_all_ID < 0)
        {
            return;
        }

        // Star level of this particular owned gun; with wpn_ID 1001 and star 3 the key below is
        // "1001_3".
        int temStar = WeaponDataManager.instance.GetWeaponStar(gunData.UniqueID);
        string temUniqueID = wpn_ID + "_" + temStar;
        // Upgrade row for that ID and star; its fields become the *_add bonuses.
        ST_WEAPON w = WeaponDataManager.instance.GetWeaponData(temUniqueID);
        // CE is cast to int before storing, so a fractional value such as 12.7 becomes 12.
        combat_add = (int)w.CE;
        fire_power_add = w.Attack;
        penetrate_add = w.Penetrate;
        crit_add = w.Crit;
        fire_rate_add = w.FireRate;
        magazine_size_add = w.MagazineSize;
        reload_speed_add = w.ReloadSpeed;
        accuracy_add = w.Accuracy;
        recoil_add = w.Recoil;

        // Zeroing the caches makes each Weapon_* getter recompute from the new bonuses on its next
        // read; extras from PlayerAdd or WeaponCritAdd applied before this point are lost and must
        // be applied again.
        m_combat_Total = 0;
        m_fire_power_Total = 0;
        m_penetrate_Total = 0;
        m_crit_Total = 0;
        m_fire_rate_Total = 0;
        m_magazine_size_Total = 0;
        m_reload_speed_Total = 0;
        m_accuracy_Total = 0;
        m_recoil_Total = 0;

        if (m_bulletItem == null)
        {
            m_bulletItem = new SpecialBulletItem();
        }
        // Keyed by the full wpn_all_ID, not by the config key wpn_ID.
        m_bulletItem.LoadSpecialBulletItem(wpn_all_ID);

    }
    /// <summary>
    /// Loads a weapon that need not be owned, taking level and star from the caller instead of from
    /// WeaponDataManager.
    /// </summary>
    public void LoadDataByIdAndLevel(string weaponID, int level, int weaponStar)
    {
        // int.Parse throws on a null or non-numeric string before any field is changed.
        wpn_all_ID = int.Parse(weaponID);
        wpn_ID = (int)wpn_all_ID;

        // Integer division trims the last three digits: "12345001" gives wpn_all_ID 12345001 and
        // wpn_ID 12345, while "1001" is four characters and stays 1001.
        if (weaponID.Length > 4)
        {
            wpn_ID /= 1000;
        }

        wpn_type = wpnConfig.Instance().getIntById(wpn_ID.ToString(), "wpn_type");

        type_name = wpnConfig.Instance().getById(wpn_ID.ToString(), "type_name");

        wpn_name = wpnConfig.Instance().getById(wpn_ID.ToString(), "wpn_name");

        wpn_model = wpnConfig.Instance().getById(wpn_ID.ToString(), "wpn_model");

        wpn_texture = wpnConfig.Instance().getById(wpn_ID.ToString(), "wpn_texture");

        wpn_fireeffect = wpnConfig.Instance().getById(wpn_ID.ToString(), "fire_effect");

        wpn_trajectoryeffect = wpnConfig.Instance().getById(wpn_ID.ToString(), "trajectory_effect");

        skillID = wpnConfig.Instance().getIntById(wpn_ID.ToString(), "skill_ID");

        // No skill data is consulted here.
        skillLevel = 1;

        crit_damage = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "crit_damage");

        headshot_damage = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "headshot_damage");

        wpn_penetrate = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "wpn_penetrate");

        bullet_nub = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "bullet_nub");

        accuracy_angle = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "accuracy_angle");

        stability_angle = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "stability_angle");

        max_value = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "max_value");

        up_value = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "up_value");

        down_value = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "down_value");

        shake_value = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "shake_value");

        back_speed = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "back_speed");

        sound_reload = wpnConfig.Instance().getById(wpn_ID.ToString(), "sound_reload");

        sound_fire = wpnConfig.Instance().getById(wpn_ID.ToString(), "sound_fire");


        aim_fov = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "aim_fov");

        aim_angle = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "aim_angle");

        para_1 = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "para_1");

        para_2 = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "para_2");

        spark_type = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "spark_type");

        spark_rate = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "spark_rate");

        increase_spped = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "increase_spped");

        decrease_speed = wpnConfig.Instance().getFloatById(wpn_ID.ToString(), "decrease_speed");

        m_Ballistic_ID = wpnConfig.Instance().getIntById(wpn_ID.ToString(), "Ballistic_ID");

        m_Buff_ID = wpnConfig.Instance().getIntById(wpn_ID.ToString(), "Buff_ID");

        // As in LoadDataById, a negative ID keeps the earlier bonuses, caches and bullet item.
        if (wpn_all_ID < 0)
        {
            return;
        }

        // The star comes from the caller; wpn_ID 12345 with star 2 gives "12345_2".
        string temUniqueID = wpn_ID + "_" + weaponStar;

        // Unlike GetWeaponData, this lookup also takes the requested level, so the bonuses match
        // that level rather than the owned state.
        ST_WEAPON w = WeaponDataManager.instance.GetAssignWeaponData(temUniqueID, level);
        combat_add = (int)w.CE;
        fire_power_add = w.Attack;
        penetrate_add = w.Penetrate;
        crit_add = w.Crit;
        fire_rate_add = w.FireRate;
        magazine_size_add = w.MagazineSize;
        reload_speed_add = w.ReloadSpeed;
        accuracy_add = w.Accuracy;
        recoil_add = w.Recoil;

        // Forces recomputation on the next read, discarding any earlier PlayerAdd or WeaponCritAdd
        // extras.
        m_combat_Total = 0;
        m_fire_power_Total = 0;
        m_penetrate_Total = 0;
        m_crit_Total = 0;
        m_fire_rate_Total = 0;
        m_magazine_size_Total = 0;
        m_reload_speed_Total = 0;
        m_accuracy_Total = 0;
        m_recoil_Total = 0;

        if (m_bulletItem == null)
        {
            m_bulletItem = new SpecialBulletItem();
        }
        // Gets the full ID, so "12345001" passes 12345001 here even though the config reads used
        // 12345.
        m_bulletItem.LoadSpecialBulletItem(wpn_all_ID);
    }

    /* 创建激光线 */
    public void CreateLaser(GameObject source, Transform slot)
    {
        // Type 3 gets a 3 by 3 fan of nine lasers, type 2 gets one, and any other type creates
        // nothing.
        if (wpn_type == 3)
        {
            // Identity rotation, so befor and the euler reads below are all zero and each offset
            // is just the pair of table entries.
            Quaternion result = Quaternion.Euler(Vector3.zero);
            // Offsets in degrees around x and y. Pairing every entry of one table with every entry
            // of the other gives nine directions; auxi 0 and auyi 2 tilt +0.3 on x and -0.3 on y.
            float[] yitem = new float[] { 0.3f, 0, -0.3f };
            float[] zitem = new float[] { 0.3f, 0, -0.3f };
            for (int auxi = 0; auxi < yitem.Length; auxi++)
            {
                for (int auyi = 0; auyi < zitem.Length; auyi++)
                {
                    Vector3 befor = result.eulerAngles;

                    Quaternion offset = Quaternion.Euler(new Vector3(befor.x + yitem[auxi], result.eulerAngles.y + zitem[auyi], result.eulerAngles.z));

                    // Spawned at the slot with the slot's rotation times the offset; each laser
                    // calls Resources.Load for the prefab again.
                    GameObject forcus = UnityEngine.Object.Instantiate(Resources.Load("effect/laser1"), slot.position, slot.rotation * offset) as GameObject;
                    // Parenting keeps the world rotation, so the local rotation stays equal to the
                    // offset; scale and position are then reset so the laser sits exactly on the
                    // slot.
                    forcus.transform.parent = slot;
                    forcus.transform.localScale = Vector3.one;
                    forcus.transform.localPosition = Vector3.zero;
                    // Sends BULLET_LINE to the new laser with the source object and the index auxi
                    // * 3 + auyi, from 0 to 8 (auxi 1 and auyi 2 give 5). DontRequireReceiver lets
                    // the send pass silently if nothing listens.
                    vp_TargetEvent<GameObject, int>.Send(forcus, EventName.BULLET_LINE, source, auxi * 3 + auyi, vp_TargetEventOptions.DontRequireReceiver);
                }

            }
        }
        else if (wpn_type == 2)
        {
            GameObject forcus = UnityEngine.Object.Instantiate(Resources.Load("effect/laser2"), slot.position, slot.rotation) as GameObject;
            forcus.transform.parent = slot;
            forcus.transform.localScale = Vector3.one;
            forcus.transform.localPosition = Vector3.zero;
            // The single laser always gets index 0.
            vp_TargetEvent<GameObject, int>.Send(forcus, EventName.BULLET_LINE, source, 0, vp_TargetEventOptions.DontRequireReceiver);
        }
        
    }

    /// <summary>
    /// Half-width of the spread is accuracy_angle * (1 - Weapon_accuracy) * (1 + crosshair distance
    /// * para_1). With 2, 0.75, 0.5 and 2 this is 2 * 0.25 * 2 = 1, so pitch and yaw each shift by
    /// a random amount in [-1, 1] degrees while roll is kept.
    /// </summary>
    public static Quaternion GetRandomRotation(HeroWeaponData wd, Quaternion _value)
    {
        // The base angle comes from config, and accuracy from the cached total that includes
        // bonuses.
        float accuracyAngle = (float)wd.accuracy_angle;
        float accuracy = (float)wd.Weapon_accuracy;
        // Fetched through a global event on every call, so a wider crosshair widens the spread in
        // proportion to para_1.
        float crosshairDistance = vp_GlobalEventReturn<float>.Send(EventName.GETCROSSHAIRDISTANCE);
        Quaternion a = _value;
        Vector3 eulerAngles = a.eulerAngles;
        // x and y are drawn independently from the same range; with Weapon_accuracy at 1 the range
        // collapses to zero and an equivalent of the input rotation is returned.
        float x = Random.Range(-accuracyAngle * (1f - accuracy) * (1f + crosshairDistance * (float)wd.para_1), accuracyAngle * (1f - accuracy) * (1f + crosshairDistance * (float)wd.para_1));
        float y = Random.Range(-accuracyAngle * (1f - accuracy) * (1f + crosshairDistance * (float)wd.para_1), accuracyAngle * (1f - accuracy) * (1f + crosshairDistance * (float)wd.para_1));
        Vector3 eulers = new Vector3(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z);
        a = Quaternion.Euler(eulers);
        return a;
    }

     //角色基础属性影响武器属性(目前已知会影响暴击和装弹速度)
    public void PlayerAdd(HeroData _playerData)
    {
        //暴击
        Weapon_crit += _playerData.hero_total_crit;
        
        //装弹速度
        Weapon_reload_speed += _playerData.hero_total_reload_speed;
    }

    //武器增加额外的百分比的暴击率
    public void WeaponCritAdd(float _buffValue)
    {
        // Adds a flat value to the cached crit total; like PlayerAdd's additions, it lasts only
        // until the next load zeroes the cache.
        Weapon_crit += _buffValue;
    }
}

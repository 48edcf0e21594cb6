/*
 * Builds one weapon's stats from two tables: the wpn_up row for a weapon at a level, keyed by the
 * composite id from GetAllId, and the wpnConfig row for the weapon alone. LoadDataById fills both
 * sets of fields, clears the cached effective stats and reloads the weapon's special bullet. The
 * Weapon_* properties then add the level bonus to the base value on first read and cache the sum,
 * and their setters override it. CreateLaser spawns laser effects according to wpn_type, and
 * GetRandomRotation turns the accuracy stats into a random aim offset.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public partial class WeaponData
{
    /// <summary>
    /// Composite key for the wpn_up table, in the form built by GetAllId.
    /// </summary>
    public string wpn_all_ID;
    public ObscuredInt wpn_ID;//武器id  
    public ObscuredInt wpn_lv;//武器等级
    public ObscuredFloat wpn_CurExp;//武器经验
    public ObscuredFloat wpn_money;//下一等级所需武器或记忆点
    /// <summary>
    /// The *_add fields are per-level bonuses read from wpn_up and added to the matching base stats
    /// from wpnConfig.
    /// </summary>
    private ObscuredFloat combat_add;//战斗力加成
    private ObscuredFloat fire_power_add;//攻单加成
    private ObscuredFloat penetrate_add;//穿透单加成
    private ObscuredFloat crit_add;//暴击单加成
    private ObscuredFloat fire_rate_add;//射速加成
    private ObscuredFloat magazine_size_add;//弹夹单值加成
    private ObscuredFloat reload_speed_add;//换弹速度加成
    private ObscuredFloat accuracy_add;//准度加成
    private ObscuredFloat recoil_add;//后坐力加成
    //wpn_config
    public ObscuredFloat wpn_type;      //武器类型
    public string type_name;          //枪械类型名称
    public string wpn_name;             //武器名称
    public ObscuredFloat highest_star;      //武器星级上限
    public ObscuredFloat highest_level;     //武器等级上限
    public string wpn_model;            //武器模型地址
    public string wpn_texture;          //武器贴图
    private ObscuredFloat combat;            //战斗力
    private ObscuredFloat fire_power;        //攻击力
    private ObscuredFloat crit;             //暴击率
    private ObscuredFloat fire_rate;         //射速
    private ObscuredFloat reload_speed;     //换弹速度
    private ObscuredFloat crit_damage;      //暴击伤害
    public ObscuredFloat headshot_damage;   //爆头伤害
    private ObscuredFloat wpn_penetrate;     //穿透
    private ObscuredFloat penetrate;         //穿透伤害减成0%-100% 
    private ObscuredFloat magazine_size;     //弹夹大小

    private ObscuredFloat recoil;            //后坐力
    private ObscuredFloat accuracy;          //准度
    public ObscuredFloat accuracy_angle;    //准度角度
    public ObscuredFloat stability_angle;    //稳定角度
    public ObscuredFloat max_value;          //最大后坐值
    public ObscuredFloat up_value;           //向上波动值
    public ObscuredFloat down_value;          //相下波动
    public ObscuredFloat shake_value;         //震动值
    public ObscuredFloat back_speed;          //后坐力控制回复速度
    public string sound_reload;         //装弹音效
    public string sound_fire;           //开火音效
    private string m_fireEffect; //开火粒子
    public string sound_ShellFall;      //弹壳掉落音效
    public ObscuredFloat aim_fov;             //瞄准镜视野
    public ObscuredFloat aim_angle;           //瞄准角度  
    /// <summary>
    /// Only para_1 is read in this file, by GetRandomRotation, where it is multiplied by a
    /// stability term of zero.
    /// </summary>
    public ObscuredFloat para_1;              //木桶原理参1
    public ObscuredFloat para_2;             //木桶原理参2
    public ObscuredFloat spark_type;          //火星类型
    public ObscuredFloat spark_rate;          //火星帧频
    public ObscuredFloat increase_spped;      //火星放大速度
    public ObscuredFloat decrease_speed;      //火星缩小速度

    //武器属性
    private ObscuredFloat weapon_fire_power;       //武器攻击力
    /// <summary>
    /// Cached effective stats, base plus level bonus, behind the Weapon_* properties; 0 or below
    /// means not yet computed, and LoadDataById resets them all to 0.
    /// </summary>
    private ObscuredFloat weapon_crit;            //武器暴击率
    private ObscuredFloat weapon_magazine_size;    //武器弹夹大小
    private ObscuredFloat weapon_penetrate;        //武器穿透
    private ObscuredFloat weapon_fire_rate;        //武器射速
    private ObscuredFloat weapon_reload_speed;     //武器换弹速度  
    private ObscuredFloat weapon_accuracy;        //武器准度
    private ObscuredFloat weapon_recoil;          //武器后坐力

    public bool m_IsLoadSpecialBullet;     //是否加载了武器专属子弹
    /// <summary>
    /// Created by the first LoadDataById if null, then reused and reloaded in place for each later
    /// weapon.
    /// </summary>
    private SpecialBulletItem m_bulletItem;  //武器专属子弹
    public WeaponData() { }

    //SECTION ----------------------------------

    public ObscuredFloat Crit_damage
    {
        get
        {  
            return crit_damage;
        }

        set
        {
            crit_damage = value;
        }
    }

    public ObscuredFloat Wpn_penetrate
    {
        get
        {            
            return wpn_penetrate;
        }

        set
        {
            wpn_penetrate = value;
        }
    }       

    /// <summary>
    /// Returns the raw base recoil without recoil_add; Weapon_recoil gives the combined value.
    /// </summary>
    public ObscuredFloat Recoil
    {
        get
        {
            return recoil;
        }

        set
        {
            recoil = value;
        }
    }

    public string FireEffect
    {
        get
        {
            return m_fireEffect;
        }

        set
        {
            m_fireEffect = value;
        }
    }

    /// <summary>
    /// Not cached: each get adds combat_add to the base, and set writes only the base, so setting
    /// 100 with a combat_add of 20 reads back as 120.
    /// </summary>
    public ObscuredFloat Weapon_all_combat
    {
        get
        {
            return combat + combat_add;
        }

        set
        {
            combat = value;
        }
    }

    public ObscuredFloat Weapon_fire_power
    {
        get
        {
            // Lazy cache: when the stored value is 0 or below, fire_power + fire_power_add is
            // computed and stored. A sum of 0 or below is therefore recomputed on every read, and
            // setting 0 or below makes the next read recompute. The other Weapon_* stat properties
            // follow the same pattern.
            if ((float)weapon_fire_power <= 0)
                weapon_fire_power = fire_power + fire_power_add;
            return weapon_fire_power;
        }

        // Overrides the computed value until LoadDataById clears the cache again.
        set
        {
            weapon_fire_power = value;
        }
    }

   



    public ObscuredFloat Weapon_crit
    {
        get
        {
            if ((float)weapon_crit <= 0)
                weapon_crit = crit + crit_add;
            return weapon_crit;
        }

        set
        {
            weapon_crit = value;
        }
    }

    public ObscuredFloat Weapon_magazine_size
    {
        get
        {
            if ((float)weapon_magazine_size <= 0)
                weapon_magazine_size = magazine_size + magazine_size_add;
            return weapon_magazine_size;
        }

        set
        {
            weapon_magazine_size = value;
        }
    }

    public ObscuredFloat Weapon_penetrate
    {
        get
        {
            if ((float)weapon_penetrate <= 0)
                weapon_penetrate = penetrate + penetrate_add;
            return weapon_penetrate;
        }

        set
        {
            weapon_penetrate = value;
        }
    }

    public ObscuredFloat Weapon_fire_rate
    {
        get
        {
            if ((float)weapon_fire_rate <= 0)
                weapon_fire_rate = fire_rate + fire_rate_add;
            return weapon_fire_rate;
        }

        set
        {
            weapon_fire_rate = value;
        }
    }

    public ObscuredFloat Weapon_reload_speed
    {
        get
        {
            if ((float)weapon_reload_speed <= 0)
                weapon_reload_speed = reload_speed + reload_speed_add;
            return weapon_reload_speed;
        }

        set
        {
            weapon_reload_speed = value;
        }
    }

    public ObscuredFloat Weapon_accuracy
    {
        get
        {
            if ((float)weapon_accuracy <= 0)
                weapon_accuracy = accuracy + accuracy_add;
            return weapon_accuracy;
        }

        set
        {
            weapon_accuracy = value;
        }
    }

    public ObscuredFloat Weapon_recoil
    {
        get
        {
            if ((float)weapon_recoil <= 0)
                weapon_recoil = recoil + recoil_add;
            return weapon_recoil;
        }

        set
        {
            weapon_recoil = value;
        }
    }

    /// <summary>
    /// Exposes the instance LoadDataById reloads; assigning another makes the next load fill that
    /// one, and assigning null makes the next load create a fresh one.
    /// </summary>
    public SpecialBulletItem BulletItem
    {
        get
        {
            return m_bulletItem;
        }

        set
        {
            m_bulletItem = value;
        }
    }
    /// <summary>
    /// 获取由wpnID和等级组成的参数。
    /// </summary>
    /// <param name="id">武器id</param>
    /// <param name="level">武器等级</param>
    public string GetAllId(ObscuredInt id, ObscuredInt level)
    {
        // Weapon id times 1000 plus level, so id 12 at level 5 gives "12005"; the level occupies
        // the last three digits.
        string all_id = ((int)id * 1000 + (int)level) + string.Empty;
        return all_id;
    }
    /// <summary>
    /// 根据wpn_all_ID查询武器属性
    /// </summary>
    public void LoadDataById(string wpn_all_ID)
    {
        // "-1" returns at once: fields, caches and the bullet item are all left as they were.
        if (wpn_all_ID == "-1")
        {
            return;
        }
        this.wpn_all_ID = wpn_all_ID;
        // Level-specific row first, keyed by the composite id; the wpn_ID read here then keys the
        // base config below.
        wpn_ID = wpn_up.Instance().getIntById(wpn_all_ID, "wpn_ID");
        wpn_lv = wpn_up.Instance().getIntById(wpn_all_ID, "wpn_lv");
        wpn_money = wpn_up.Instance().getFloatById(wpn_all_ID, "wpn_money");
        combat_add = wpn_up.Instance().getFloatById(wpn_all_ID, "wpn_combat_add");
        fire_power_add = wpn_up.Instance().getFloatById(wpn_all_ID, "fire_power_add");
        penetrate_add = wpn_up.Instance().getFloatById(wpn_all_ID, "penetrate_add");
        crit_add = wpn_up.Instance().getFloatById(wpn_all_ID, "crit_add");
        fire_rate_add = wpn_up.Instance().getFloatById(wpn_all_ID, "fire_rate_add");
        magazine_size_add = wpn_up.Instance().getFloatById(wpn_all_ID, "magazine_sizeZ_add");
        reload_speed_add = wpn_up.Instance().getFloatById(wpn_all_ID, "reload_speed_add");
        accuracy_add = wpn_up.Instance().getFloatById(wpn_all_ID, "accuracy_add");
        recoil_add = wpn_up.Instance().getFloatById(wpn_all_ID, "recoil_add");
        wpn_ID = this.wpn_ID;

        // Base stats come from wpnConfig keyed by the plain weapon id, so every level of one
        // weapon shares them.
        string weaponID = wpn_ID + string.Empty;
        wpn_type = wpnConfig.Instance().getFloatById(weaponID, "wpn_type");
        type_name = wpnConfig.Instance().getById(weaponID, "type_name");
        wpn_name = wpnConfig.Instance().getById(weaponID, "wpn_name");
        highest_star = wpnConfig.Instance().getIntById(weaponID, "highest_star");
        highest_level = wpnConfig.Instance().getIntById(weaponID, "highest_level");
        wpn_model = wpnConfig.Instance().getById(weaponID, "wpn_model");
        wpn_texture = wpnConfig.Instance().getById(weaponID, "wpn_texture");
        combat = wpnConfig.Instance().getFloatById(weaponID, "wpn_combat");
        sound_reload = wpnConfig.Instance().getById(weaponID, "sound_reload");
        sound_fire = wpnConfig.Instance().getById(weaponID, "sound_fire");
        m_fireEffect = wpnConfig.Instance().getById(weaponID, "fire_effect");
        fire_power = wpnConfig.Instance().getFloatById(weaponID, "fire_power");
        crit = wpnConfig.Instance().getFloatById(weaponID, "crit");
        fire_rate = wpnConfig.Instance().getFloatById(weaponID, "fire_rate");
        magazine_size = wpnConfig.Instance().getFloatById(weaponID, "magazine_size");
        reload_speed = wpnConfig.Instance().getFloatById(weaponID, "reload_speed");
        crit_damage = wpnConfig.Instance().getFloatById(weaponID, "crit_damage");
        headshot_damage = wpnConfig.Instance().getFloatById(weaponID, "headshot_damage");
        penetrate = wpnConfig.Instance().getFloatById(weaponID, "penetrate");
        accuracy = wpnConfig.Instance().getFloatById(weaponID, "accuracy");
        accuracy_angle = wpnConfig.Instance().getFloatById(weaponID, "accuracy_angle");
        stability_angle=wpnConfig.Instance().getFloatById(weaponID, "stability_angle");
        recoil = wpnConfig.Instance().getFloatById(weaponID, "recoil");
        max_value = wpnConfig.Instance().getFloatById(weaponID, "max_value");
        up_value = wpnConfig.Instance().getFloatById(weaponID, "up_value");
        down_value = wpnConfig.Instance().getFloatById(weaponID, "down_value");
        shake_value = wpnConfig.Instance().getFloatById(weaponID, "shake_value");
        back_speed = wpnConfig.Instance().getFloatById(weaponID, "back_speed");
        aim_fov = wpnConfig.Instance().getFloatById(weaponID, "aim_fov");
        aim_angle = wpnConfig.Instance().getFloatById(weaponID, "aim_angle");
        para_1 = wpnConfig.Instance().getFloatById(weaponID, "para_1");
        para_2 = wpnConfig.Instance().getFloatById(weaponID, "para_2");
        spark_type = wpnConfig.Instance().getFloatById(weaponID, "spark_type");
        spark_rate = wpnConfig.Instance().getFloatById(weaponID, "spark_rate");
        increase_spped = wpnConfig.Instance().getFloatById(weaponID, "increase_spped");
        decrease_speed = wpnConfig.Instance().getFloatById(weaponID, "decrease_speed");
        // Clearing the caches is needed: without it the Weapon_* getters would keep returning the
        // previous weapon's or level's values.
        weapon_accuracy = 0;
        weapon_crit = 0;
        weapon_fire_power = 0;
        weapon_fire_rate = 0;
        weapon_magazine_size =0;
        weapon_penetrate = 0 ;
        weapon_recoil = 0;
        weapon_reload_speed =0;
        if(m_bulletItem==null)
        {
            m_bulletItem = new SpecialBulletItem();
        }
        // Passes the plain wpn_ID; SpecialBulletItem divides it by 1000 only when it is longer
        // than four characters.
        m_bulletItem.LoadSpecialBulletItem(wpn_ID);
    }

    /// <summary>
    /// 生成镭射线
    /// </summary>
    public void CreateLaser(GameObject source,Transform slot)
    {
        // Type 1 spawns a 3x3 fan of laser1 effects, type 2 spawns one laser2, and any other type
        // spawns nothing.
        if (wpn_type == 1)
        {
            // Identity rotation, so each _rotate is just Euler(pitch offset, yaw offset, 0) in
            // degrees, applied after the slot's rotation.
            Quaternion _inital_Rotation = Quaternion.Euler(Vector3.zero);
            float[] pitchOffsets = { 0.3f, 0, -0.3f };
            float[] yawOffsets = { 0.3f, 0, -0.3f };
            for (int i = 0; i < pitchOffsets.Length; i++)
            {
                for (int j = 0; j < yawOffsets.Length; j++)
                {
                    Vector3 _value = _inital_Rotation.eulerAngles;
                    Quaternion _rotate = Quaternion.Euler(_value.x + pitchOffsets[i], _inital_Rotation.eulerAngles.y + yawOffsets[j], _inital_Rotation.eulerAngles.z);
                    var _prt = UnityEngine.Object.Instantiate(Resources.Load("effect/laser1"), slot.position, slot.rotation * _rotate) as GameObject;
                    // Parented to the slot and reset to its origin and unit scale so the effect
                    // moves with the slot.
                    _prt.transform.parent = slot;
                    _prt.transform.localScale = Vector3.one;
                    _prt.transform.localPosition = Vector3.zero;
                    // Each laser gets index i*3+j, from 0 to 8, e.g. i=1, j=2 gives 5; it is sent
                    // under BULLET_LINE with source as the first argument.
                    vp_TargetEvent<GameObject, int>.Send(_prt, EventName.BULLET_LINE, source, i * (3) + j, vp_TargetEventOptions.DontRequireReceiver);
                }
            }
        }
        else if (wpn_type == 2)
        {
            var _prt = UnityEngine.Object.Instantiate(Resources.Load("effect/laser2"), slot.position, slot.rotation) as GameObject;
            _prt.transform.parent = slot;
            _prt.transform.localScale = Vector3.one;
            _prt.transform.localPosition = Vector3.zero;
            // The single laser2 always gets index 0.
            vp_TargetEvent<GameObject, int>.Send(_prt, EventName.BULLET_LINE, source, 0, vp_TargetEventOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// 随机生成后坐力的旋转值
    /// </summary>
    /// <param name="wd">武器数据</param>
    /// <param name="_value">当前物体旋转</param>
    public static Quaternion GetRandomRotation(WeaponData wd,Quaternion _value)
    {
        // accuracy_angle sets the largest spread in degrees, scaled below by one minus the
        // effective accuracy; reading Weapon_accuracy fills its cache if it is empty.
        var _angle = (float)wd.accuracy_angle;
        var _accuracy = (float)wd.Weapon_accuracy;
        // 稳定性角度
        var _stability = 0f;
        Quaternion _initial_value = _value;
        Vector3 _def_value = _initial_value.eulerAngles;
        // With _stability fixed at 0, the factor (1 + _stability * para_1) is 1, so the range is
        // plus or minus angle*(1-accuracy): accuracy_angle 2 with accuracy 0.75 gives plus or
        // minus 0.5 degrees. An accuracy of 1 gives no spread.
        float angle_x = UnityEngine.Random.Range(-_angle * (1 - _accuracy) * (1 + _stability * (float)wd.para_1), _angle * (1 - _accuracy) * (1 + _stability * (float)wd.para_1));
        // Yaw is drawn independently from the same range, and roll is kept unchanged.
        float angle_y = UnityEngine.Random.Range(-_angle * (1 - _accuracy) * (1 + _stability * (float)wd.para_1), _angle * (1 - _accuracy) * (1 + _stability * (float)wd.para_1));
        Vector3 vt = new Vector3(_def_value.x + angle_x, _def_value.y + angle_y, _def_value.z);
        // The offsets are added to the Euler angles of _value rather than applied as a rotation in
        // its local frame.
        _initial_value = Quaternion.Euler(vt);
        return _initial_value;
    }
}

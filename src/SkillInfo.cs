/*
 * Data holder for one skill at one level, filled from several config tables by LoadConfig.
 * Identity and presentation fields come from SkillConfig by skill id, and per-level numbers come
 * from SkillPromote by an "id_level" key. Upgrade materials come from the cost table, asset names
 * from SkillResources keyed by the resource id just read, and buff values from BuffConfig keyed by
 * the buff id just read, so the order of reads inside LoadConfig matters. Runtime fields such as
 * the target position, target transform and target list are set by effect and skill code.
 * GetNextTarget picks the first listed target whose enemy still has health.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class SkillInfo  {
    public ObscuredInt m_skill_ID;
    public GameDefine.SkillType m_skill_type;
    public ObscuredInt m_skill_Level;
    public string m_skill_name;
    public string m_skill_describe;
    public ObscuredInt m_skill_ResID;
    public ObscuredInt m_skill_damage;
    public ObscuredFloat m_damage_scale;
    public ObscuredFloat m_skill_duration;
    public ObscuredFloat m_damage_space;
    public ObscuredFloat m_skill_CD;
    /// <summary>
    /// Current cooldown progress, which LoadConfig resets to zero.
    /// </summary>
    public ObscuredFloat m_skill_CDTime;
    public string m_warning_icon;
    public string m_skill_UI_icon;
    public ObscuredFloat m_warning_duration;
    public ObscuredInt m_AI_skill_type;
    public ObscuredInt m_Skillcondition;
    public ObscuredFloat m_AI_skill_duration;
    public ObscuredInt m_skill_buffID;
    public ObscuredFloat m_skill_level; 
    /// <summary>
    /// Stored as an integer. SkillEffect casts it to its own TargetType enum: 1 transform, 2
    /// position, 3 forward, 4 aim.
    /// </summary>
    public ObscuredInt m_TargetType;
    public ObscuredInt m_heighestLevel;
    public string m_costID;
    public ObscuredInt m_reqestCount;
    /// <summary>
    /// The length equals m_reqestCount. The array stays null when the cost table gives zero or
    /// less.
    /// </summary>
    public ST_MATERS[] m_requestMaters;
    public ObscuredInt m_needGold;
    public ObscuredInt m_needDiamond;
    public ObscuredInt m_skillLimit;
    public string m_skillLimitDes;
    public ObscuredInt m_damage_times;
    /// <summary>
    /// Generic per-skill parameters read from param_1 to param_3; SkillEffect uses m_parm1 as its
    /// per-step move speed.
    /// </summary>
    public float m_parm1;
    public float m_parm2;
    public float m_parm3;

    public ObscuredInt m_ResID;
    public string mres_skill_icon;
    public string mres_skill_ui_icon;
    public string mres_prefab_name;
    public string mres_skill_VFX;
    public string mres_muzzle_VFX;
    public string mres_Hit_body_VFX;
    public string mres_buff_VFX;
    /// <summary>
    /// Private; these two sound names are read only through GetRandomskillSound.
    /// </summary>
    string mres_skill_sound;
    string mres_skill_sound1;
    public string mres_muzzle_sound;
    public string mres_Hit_body_sound;
    public string mres_Hit_actor_sound;
    public string mres_skill_buff_sound;
    public string mres_Camera_shake;
    public string mres_prefab_res1;
    public string mres_prefab_res2;

    public ObscuredInt mbf_BuffID;
    public ObscuredInt mbf_type;
    public string mbf_describe;
    public ObscuredFloat mbf_probability;
    public ObscuredFloat mbf_damage;
    public ObscuredFloat mbf_buff_space;
    public ObscuredInt mbf_Targetobject;
    public ObscuredInt mbf_mode;
    public ObscuredInt mbf_total;
    public ObscuredFloat mbf_duration;
    public ObscuredInt mbf_AI_type;
    public ObscuredInt mbf_condition;
    public ObscuredFloat mbf_AI_duration;
    public ObscuredFloat mbf_level;

    /// <summary>
    /// Runtime targeting state that is not loaded from config; SkillEffect reads the position or
    /// the transform depending on TargetType.
    /// </summary>
    public Vector3 m_tarPosition = Vector3.zero;
    public List<Transform> m_TargetTraList = new List<Transform>();
    public Transform m_tarTransform = null;
    public Transform m_ReleaseTransform;
    public ObscuredInt m_skill_UniqueID;

    /// <summary>
    /// Leaves every field at its default and loads no config.
    /// </summary>
    public SkillInfo()
    {
        
    }
    public SkillInfo(int _id, int level)
    {
        if(!LoadConfig(_id,level, m_skill_UniqueID))
        {
            LogSystem.Logger.LogError("LoadConfig failed !");
        }
    }
    public SkillInfo(int _id,int level,int _uniqueID)
    {
        // Assigned before LoadConfig, which assigns it again from the same argument.
        m_skill_UniqueID = _uniqueID;
        if(!LoadConfig(_id,level,_uniqueID))
        {
            LogSystem.Logger.LogError("LoadConfig failed !");
        }
    }
    bool Init()
    {
        // Reloads from the id and level already stored, ignores LoadConfig's result and returns
        // true.
        LoadConfig(m_skill_ID,m_skill_Level,m_skill_UniqueID);
        return true;
    }

    public bool LoadConfig(int _id, int level,int _uniqueID)
    {
        m_skill_UniqueID = _uniqueID;
        LoadConfig(_id, level);
        // Returns true in every case, because the inner overload does too.
        return true;
    }

    public bool LoadConfig(int _id, int level)
    {
        // Reloading resets cooldown progress, so loading a new level also clears any running
        // cooldown.
        m_skill_CDTime = 0.0f;
        m_skill_ID = _id;
        m_skill_Level = level;
        
        // Per-level key: skill 1003 at level 2 becomes "1003_2". SkillPromote rows are read with
        // this key, while SkillConfig rows use the bare id.
        String _skillLevel = m_skill_ID + "_" + m_skill_Level;
        m_skill_type = (GameDefine.SkillType)SkillConfig.Instance().getIntById(_id.ToString(), "skill_type");
        m_skill_name = SkillConfig.Instance().getById(_id.ToString(), "skill_name");
        m_skill_describe = SkillConfig.Instance().getById(_id.ToString(), "skill_describe");
        m_skill_ResID = SkillConfig.Instance().getIntById(_id.ToString(), "skill_ResID");
        m_heighestLevel = SkillConfig.Instance().getIntById(_id.ToString(), "skill_highestlevel");

        m_skill_damage = SkillPromote.Instance().getIntById(_skillLevel, "skill_damage");
        m_damage_scale = SkillPromote.Instance().getFloatById(_skillLevel, "damage_scale");
        m_skill_duration = SkillPromote.Instance().getFloatById(_skillLevel, "skill_duration");
        m_damage_space = SkillPromote.Instance().getFloatById(_skillLevel, "damage_space");
        m_skill_CD = SkillPromote.Instance().getFloatById(_skillLevel, "skill_CD");
        m_skill_buffID = SkillPromote.Instance().getIntById(_skillLevel, "skill_buffID");
        m_damage_times = SkillPromote.Instance().getIntById(_skillLevel, "damage_times");
        m_skillLimit = SkillPromote.Instance().getIntById(_skillLevel, "skill_limit");
        m_skillLimitDes = SkillPromote.Instance().getById(_skillLevel, "skill_limit_describe");
        m_needGold = SkillPromote.Instance().getIntById(_skillLevel, "skill_gold");
        m_needDiamond = SkillPromote.Instance().getIntById(_skillLevel, "skill_diamond");
        m_costID = SkillPromote.Instance().getById(_skillLevel, "cost_ID");
        // The cost table's cost_type column is used as the number of required materials.
        m_reqestCount = cost.Instance().getIntById(m_costID, "cost_type");
        if(m_reqestCount > 0)
        {
            m_requestMaters = new ST_MATERS[m_reqestCount];
            for (int i = 0; i < m_reqestCount; i++)
            {
                // The columns are numbered from 1, so i = 0 reads obj_ID_1 and obj_nub_1.
                m_requestMaters[i].m_id = cost.Instance().getIntById(m_costID, string.Format("obj_ID_{0}", i + 1));
                m_requestMaters[i].m_count = cost.Instance().getIntById(m_costID, string.Format("obj_nub_{0}", i + 1));
            }
        }


        m_warning_icon = SkillConfig.Instance().getById(_id.ToString(), "warning_icon");
        m_skill_UI_icon = SkillConfig.Instance().getById(_id.ToString(), "skill_UI_icon");
        m_warning_duration = SkillConfig.Instance().getFloatById(_id.ToString(), "warning_duration");
        m_AI_skill_type = SkillConfig.Instance().getIntById(_id.ToString(), "AI_skill_type");
        m_Skillcondition = SkillConfig.Instance().getIntById(_id.ToString(), "condition");
        m_AI_skill_duration = SkillConfig.Instance().getFloatById(_id.ToString(), "AI_skill_duration");
        m_skill_level = SkillConfig.Instance().getFloatById(_id.ToString(), "skill_level");
        m_TargetType = SkillConfig.Instance().getIntById(_id.ToString(), "TargetType");
        m_parm1 = SkillConfig.Instance().getFloatById(_id.ToString(), "param_1");
        m_parm2 = SkillConfig.Instance().getFloatById(_id.ToString(), "param_2");
        m_parm3 = SkillConfig.Instance().getFloatById(_id.ToString(), "param_3");

        // These reads must come after m_skill_ResID is read above, because every resource lookup
        // is keyed by it.
        mres_skill_icon = SkillResources.Instance().getById(m_skill_ResID.ToString(), "skill_icon");
        mres_skill_ui_icon = SkillResources.Instance().getById(m_skill_ResID.ToString(), "skill_UI_icon");
        mres_prefab_name = SkillResources.Instance().getById(m_skill_ResID.ToString(), "prefab_name");
        mres_skill_VFX = SkillResources.Instance().getById(m_skill_ResID.ToString(), "skill_VFX");
        mres_muzzle_VFX = SkillResources.Instance().getById(m_skill_ResID.ToString(), "muzzle_VFX");
        mres_Hit_body_VFX = SkillResources.Instance().getById(m_skill_ResID.ToString(), "Hit_body_VFX");
        mres_buff_VFX = SkillResources.Instance().getById(m_skill_ResID.ToString(), "buff_VFX");
        mres_skill_sound = SkillResources.Instance().getById(m_skill_ResID.ToString(), "skill_sound_1");
        mres_skill_sound1 = SkillResources.Instance().getById(m_skill_ResID.ToString(), "skill_sound_2");
        mres_muzzle_sound = SkillResources.Instance().getById(m_skill_ResID.ToString(), "muzzle_sound");
        mres_Hit_body_sound = SkillResources.Instance().getById(m_skill_ResID.ToString(), "Hit_body_sound");
        mres_Hit_actor_sound = SkillResources.Instance().getById(m_skill_ResID.ToString(), "Hit_actor_sound");
        mres_skill_buff_sound = SkillResources.Instance().getById(m_skill_ResID.ToString(), "skill_buff_sound");
        mres_Camera_shake = SkillResources.Instance().getById(m_skill_ResID.ToString(), "Camera_shake");
        mres_prefab_res1 = SkillResources.Instance().getById(m_skill_ResID.ToString(), "prefab_res1");
        mres_prefab_res2 = SkillResources.Instance().getById(m_skill_ResID.ToString(), "prefab_res2");

        // Keyed by m_skill_buffID from the SkillPromote read, so this block depends on the
        // per-level data loaded earlier.
        mbf_type = BuffConfig.Instance().getIntById(m_skill_buffID.ToString(), "Camera_shake");
        mbf_describe = BuffConfig.Instance().getById(m_skill_buffID.ToString(), "Buff_describe");
        mbf_probability = BuffConfig.Instance().getFloatById(m_skill_buffID.ToString(), "probability");
        mbf_Targetobject = BuffConfig.Instance().getIntById(m_skill_buffID.ToString(), "Targetobject");
        mbf_buff_space = BuffConfig.Instance().getFloatById(m_skill_buffID.ToString(), "buff_space");
        mbf_damage = BuffConfig.Instance().getFloatById(m_skill_buffID.ToString(), "buff_damage");
        mbf_mode = BuffConfig.Instance().getIntById(m_skill_buffID.ToString(), "mode");
        mbf_total = BuffConfig.Instance().getIntById(m_skill_buffID.ToString(), "buff_total");
        mbf_duration = BuffConfig.Instance().getFloatById(m_skill_buffID.ToString(), "buff_duration");
        mbf_AI_type = BuffConfig.Instance().getIntById(m_skill_buffID.ToString(), "AI_skill_type");
        mbf_condition = BuffConfig.Instance().getIntById(m_skill_buffID.ToString(), "condition");
        mbf_AI_duration = BuffConfig.Instance().getFloatById(m_skill_buffID.ToString(), "AI_skill_duration");
        mbf_level = BuffConfig.Instance().getFloatById(m_skill_buffID.ToString(), "Buff_level");
        return true;
    }
    public string GetRandomskillSound()
    {
        // With both names non-null, integer Range(0, 2) returns 0 or 1, so each name is picked
        // about half the time. With one non-null it is always returned, and with neither the
        // method returns null. Only null is checked, so empty strings count as present.
        if (mres_skill_sound != null && mres_skill_sound1 != null)
        {
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                return mres_skill_sound;
            }
            else
            {
                return mres_skill_sound1;
            }
        }
        else if (mres_skill_sound != null)
        {
            return mres_skill_sound;
        }
        else if (mres_skill_sound1 != null)
        {
            return mres_skill_sound1;
        }
        return null;
    }
    public void SetTargetList(List<Transform> _TarList)
    {
        // Keeps the caller's list reference itself, so later changes to that list are seen here.
        m_TargetTraList = _TarList;
    }

    public Transform GetNextTarget()
    {
        for (int i = 0; i < m_TargetTraList.Count; i++)
        {
            if (m_TargetTraList[i] != null)
            {
                // Each listed transform is mapped to its root damage object before EnemyModel is
                // looked up, so the listed transform can be a child collider.
                GameObject _rootObj = ColliderCache.Instance.GetRootDamages(m_TargetTraList[i].gameObject);
                EnemyModel _model = _rootObj.GetComponent<EnemyModel>();
                if (_model != null)
                {
                    // Null entries and enemies with zero or negative health are skipped, and list
                    // order decides priority.
                    if (_model.Enemy_CurrentHp > 0)
                    {
                        return m_TargetTraList[i];
                    }
                }
            }
        }
        // Returns null when the list is empty or no listed enemy is alive.
        return null;
    }
}

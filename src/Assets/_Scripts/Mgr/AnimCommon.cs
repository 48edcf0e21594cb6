/*
 * Keeps one shared cache of animator controllers keyed by enemy type number, so each controller is
 * loaded from Resources at most once until Clear empties it. GetAnimator returns the cached
 * controller, or loads one through Create on a miss and stores it. CreateOneType loads a
 * controller ahead of time without returning it. Create casts the number to E_ENEMY_TYPE and picks
 * a resource name. Several types share one controller, and types without a case fall back to a
 * common one.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AnimatorCommon
{
    /// <summary>
    /// Created lazily on the first read of Instance. The private constructor stops any other code
    /// from making a second one.
    /// </summary>
    private static AnimatorCommon m_instance;
    /// <summary>
    /// 玩家皮肤动画字典
    /// </summary>
    private Dictionary<int, RuntimeAnimatorController> m_animtorDict;

    private AnimatorCommon()
    {
        m_animtorDict = new Dictionary<int, RuntimeAnimatorController>();
    }

    public static AnimatorCommon Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new AnimatorCommon();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 清空字典
    /// </summary>
    public void Clear()
    {
        m_animtorDict.Clear();
    }
    /// <summary>
    /// A miss always stores whatever Create returns, including the null Resources.Load gives for a
    /// missing asset. Later calls then return that cached null without loading again.
    /// </summary>
    public RuntimeAnimatorController GetAnimator(int type)
    {
        RuntimeAnimatorController temp = null;
        if (m_animtorDict.TryGetValue(type, out temp))
        {
            return temp;
        }
        else
        {
            temp = Create(type);
            m_animtorDict.Add(type, temp);
            return temp;
        }
    }

    private RuntimeAnimatorController Create(int type)
    {
        string url = string.Empty;
        // Any int is accepted by the cast, so numbers outside the enum reach the default case and
        // load enemy_normal.
        EnemyModel.E_ENEMY_TYPE e_ENEMY_TYPE = (EnemyModel.E_ENEMY_TYPE)type;
        switch (e_ENEMY_TYPE)
        {
            case EnemyModel.E_ENEMY_TYPE.BUST:
                url = "enemy_bust";
                break;
            case EnemyModel.E_ENEMY_TYPE.FLEEPEOPLE:
                url = "enemy_people1";
                break;
            case EnemyModel.E_ENEMY_TYPE.SURRENDERPEOPLE:
                url = "enemy_people1";
                break;
            case EnemyModel.E_ENEMY_TYPE.KIDNAP:
                url = "enemy_kidnap";
                break;
            case EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER:
                url = "Boss_Shooter";
                break;
            case EnemyModel.E_ENEMY_TYPE.KINGSHIELD:
                url = "enemy_dunwang";
                break;
            case EnemyModel.E_ENEMY_TYPE.COWBOY:
                url = "enemy_niuzai";
                break;
            case EnemyModel.E_ENEMY_TYPE.UAV:
                url = "enemy_uav";
                break;
            case EnemyModel.E_ENEMY_TYPE.ZOMBIE_NF1:
                url = "enemy_zombie_nf1";
                break;
            case EnemyModel.E_ENEMY_TYPE.ZOMBIE_THROW:
                url = "enemy_zombie_nf1";
                break;
            case EnemyModel.E_ENEMY_TYPE.ZOMBIE_NM1:
                url = "enemy_zombie_nm1";
                break;
            case EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOMB:
                url = "enemy_zombie_bomb";
                break;
            case EnemyModel.E_ENEMY_TYPE.ZOMBIE_SHEILD:
                url = "enemy_zombie_sheild";
                break;
            case EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS1:
                url = "enemy_zombie_boss1";
                break;
            case EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS2:
                url = "enemy_zombie_boss1";
                break;
            case EnemyModel.E_ENEMY_TYPE.GOLDENENEMY:
                url = "enemy_bust";
                break;
            case EnemyModel.E_ENEMY_TYPE.TANK:
                url = "enemy_tanktrack";
                break;
            case EnemyModel.E_ENEMY_TYPE.HELICOPTER:
                url = "enemy_helicopter";
                break;
            case EnemyModel.E_ENEMY_TYPE.SPIDER://蜘蛛
                url = "enemy_spider";
                break;
            case EnemyModel.E_ENEMY_TYPE.SPIDER_SMALL://小蜘蛛
                url = "enemy_spider";
                break;
            // These four types assign no name, so the load uses the initial string.Empty instead
            // of falling back to enemy_normal.
            case EnemyModel.E_ENEMY_TYPE.PVE_ROBOT:
                break;
            case EnemyModel.E_ENEMY_TYPE.PVP_ROBOT:
                break;
            case EnemyModel.E_ENEMY_TYPE.PUBG_ROBOT:
                break;
            case EnemyModel.E_ENEMY_TYPE.Actor:
                break;
            case EnemyModel.E_ENEMY_TYPE.BaoJun:
                url = "enemy_baojun";
                break;
            default:
                url = "enemy_normal";
                break;
        }
        // Loads by name from a Resources folder, with the asset typed as a
        // RuntimeAnimatorController.
        RuntimeAnimatorController retA = Resources.Load<RuntimeAnimatorController>(url);

        return retA;
    }

    public void CreateOneType(int type)
    {
        // Checking first avoids the exception Dictionary.Add throws on a duplicate key, and keeps
        // a controller that is already loaded.
        if (m_animtorDict.ContainsKey(type) == false)
        {
            m_animtorDict.Add(type, Create(type));
        }
    }
}

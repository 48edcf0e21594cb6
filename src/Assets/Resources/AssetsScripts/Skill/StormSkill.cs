/*
 * A boss storm attack that runs on timers. InitSkill stores durations and damage and schedules
 * ShowWarning. ShowWarning picks a target, turns the owner toward it, warns in PVE and schedules
 * Destroy. Destroy spawns the effect: for ZOMBIE_BOSS1/2 it sets m_skilling so Update deals damage
 * every frame until m_skillDuration runs out, and every type except ZOMBIE_BOSS1 also gets one
 * FireSkill 2.5 s later. DestroyEf returns the objects to ResoucesLoading and stops the sound.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 风暴技能
/// </summary>
public class StormSkill : MonoBehaviour
{
    /// <summary>
    /// 目标玩家
    /// </summary>
    private Transform m_player;
    /// <summary>
    /// 技能提示持续时长
    /// </summary>
    private float m_earlyDuration;
    /// <summary>
    /// 技能持续时长
    /// </summary>
    private float m_skillDuration;
    /// <summary>
    /// 技能伤害范围缩放值
    /// </summary>
    private float m_skillScale;
    /// <summary>
    /// 是否进行伤害
    /// </summary>
    private bool m_skilling = false;
    /// <summary>
    /// 技能伤害
    /// </summary>
    private float m_skillDamage = 0;
    /// <summary>
    /// 技能所属
    /// </summary>
    private EnemyModel m_own;
    /// <summary>
    /// 音频
    /// </summary>
    private AudioSource m_audio;

    /// <summary>
    /// When false, FireSkill skips AttackMulti, but any teardown timer it schedules still runs.
    /// </summary>
    private bool isDamage;
    /// <summary>
    /// 技能特效
    /// </summary>
    private GameObject m_effect;

    private void Awake()
    {
        m_audio = GetComponent<AudioSource>();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="earlyBt">技能预警开始时长</param>
    /// <param name="earlyDt">技能预警持续时长</param>
    /// <param name="skillDt">技能持续时长</param>
    /// <param name="skillScale">技能伤害范围缩放值</param>
    /// <param name="skillDamage">技能伤害</param>
    /// <param name="own">技能所属</param>
    /// <param name="isdamage">是否进行伤害</param>
    public void InitSkill(float earlyBt, float earlyDt, float skillDt, float skillScale, float skillDamage, EnemyModel own,bool isdamage = true)
    {
        m_earlyDuration = earlyDt;
        m_skillDuration = skillDt;
        m_skillScale = skillScale;
        m_own = own;
        m_skilling = false;

        if (m_own.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS2)
        {
            // Per-frame damage for BOSS2: five times its attack spread over the skill duration.
            // The current frame's deltaTime is used once here. Example: attack 10, duration 2 s,
            // deltaTime 0.02 gives 10*5/2*0.02 = 0.5 per frame, or about 50 over 100 frames.
            m_skillDamage = m_own.RobotData.m_attack * 5 / m_skillDuration * Time.deltaTime;
        }
        else
        {
            m_skillDamage = skillDamage;
        }


        TimerUtil.In(earlyBt, ShowWarning);
        isDamage = isdamage;
    }

    /// <summary>
    /// 展示警告
    /// </summary>
    void ShowWarning()
    {
        //击飞范围展示

        m_player = GameModeManager.Instance.GetCoverTagert(m_own.RobotData.m_team);

        // Without a target nothing more is scheduled, so the effect never spawns and m_skilling
        // stays false.
        if (m_player != null)
        {
            m_own.BehaviorTree.SetVariableValue("m_AimTargetV", m_player.transform.position);
            m_own.transform.DOLookAt(m_player.position, 0.5f);//龙卷风怪平滑朝向玩家
            switch (m_own.enemy_type)
            {
                default:
                    {
                        if (GlobalLevelData.Instance.IsPve())
                        {
                            CoversManager.Instance.WarnningRobots(m_player.position, 2.5f);
                        }
                    }
                    break;
            }
            // The warning lasts m_earlyDuration seconds, then the attack itself starts.
            TimerUtil.In(m_earlyDuration, Destroy);
        }
    }
    /// <summary>
    /// 释放技能
    /// </summary>
    private void Destroy()
    {
        TimerUtil.CancelAll("ShowWarning");
        switch (m_own.enemy_type)
        {
            case (int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS1:
            case (int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS2:
                m_skilling = true;
                m_effect = ResoucesLoading.Instance.Instantiate("ef_M_zombie_boss1@storm");
                // Boss effects are parented to the owner's HitPoint so they move with it. Other
                // types are placed once at the owner's position.
                m_effect.transform.SetParent(m_own.HitPoint.transform);
                m_effect.transform.localPosition = Vector3.zero;
                m_effect.transform.localScale = Vector3.one;
                m_effect.transform.localRotation = Quaternion.Euler(new Vector3(90, 90, 90));
                break;
            default:
                {
                    m_effect = ResoucesLoading.Instance.Instantiate("ef_dunwang@slash_1");
                    m_effect.transform.position = m_own.transform.position;
                }
                break;
        }
        // Aims at the target captured in ShowWarning.
        m_effect.transform.LookAt(m_player);
        m_effect.gameObject.SetActive(true);

        AudioMusicManager.PlayEffectByID("Boss_Skill_Storm");

        // ZOMBIE_BOSS1 deals damage only through Update. BOSS2 gets this extra hit on top of its
        // per-frame damage.
        if (m_own.enemy_type != (int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS1)
        {
            TimerUtil.In(2.5f, () => { FireSkill(); });
        }
    }

    private void Update()
    {
        if (!m_skilling)
        {
            return;
        }
        // Counts down by frame time. Once it is below zero, DestroyEf clears m_skilling and this
        // method stops.
        if (m_skillDuration < 0)
        {
            DestroyEf();
            return;
        }
        m_skillDuration -= Time.deltaTime;
        FireSkill();
    }
    private void FireSkill()
    {
        // AttackMulti receives the target's distance from this object together with the radius
        // m_skillScale.
        float distance = Vector3.Distance(m_player.position, transform.position);

        //受击判定
        DamageInfo damageInfo = new DamageInfo(this, DamageInfo.DamageType.ZombieStorm, m_player, m_skillDamage);
        // In PVE the hit tests the RobotBlockers mask. Otherwise it tests only the Police layer.
        int cmames = GlobalLevelData.Instance.IsPve() ? Layers.Mask.RobotBlockers : 1 << Layers.Police;
        if (isDamage)
        {
            BattleUtil.AttackMulti(damageInfo, m_skillScale, cmames, distance);
        }
        switch (m_own.enemy_type)
        {
            case (int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS1:                                                    //  僵尸boss1
            case (int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS2:
                break;
            default:
                {
                    // Non-boss types tear themselves down one second after the hit.
                    TimerUtil.In(1f, () => { DestroyEf(); });
                }
                break;
        }
    }

    private void DestroyEf()
    {
        m_skilling = false;

        // m_effect must already exist, so this only works after Destroy has run.
        ResoucesLoading.Instance.Remove(transform);
        m_effect.gameObject.SetActive(false);
        ResoucesLoading.Instance.RestParent(m_effect.transform);
        ResoucesLoading.Instance.Remove(m_effect.transform);

        AudioMusicManager.StopEffectByID("Boss_Skill_Storm");
    }
}

/*
 * Tracks an enemy robot's health and applies incoming damage, random-box buffs and death handling.
 * Awake subscribes handlers to target events (damage, resurrection, healing) and global random-box
 * events, and OnDestroy removes the same subscriptions. Damage reduces the HP stored on the
 * sibling EnemyModel and calls Die at zero. Die credits the kill to a PvE or PvP scoreboard and
 * then calls Dead on the robot. The random-box handlers share one timer, m_time, and treat an
 * effect as active only while that timer is at most 20; ChangeTime resets it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

// 敌人伤害
namespace Robot
{
    public class RobotDamage : MonoBehaviour
    {
        /// <summary>
        /// Replaced by the EnemyModel's enemy_HP in RestBlood; the value 5 only holds until then.
        /// </summary>
        ObscuredFloat MaxHealth = 5f;
        /// <summary>
        /// Working copy of HP. Damage reloads it from EnemyModel.Enemy_CurrentHp on each hit, so
        /// the model, not this field, holds the real health.
        /// </summary>
        ObscuredFloat m_CurrentHealth = 0;
        private EnemyModel m_enemyModel;
        /// <summary>
        /// Boosted defence applied by AddDefence, set in Start to 110% of m_OldDefence.
        /// </summary>
        private float m_RandomDefence;
        private float m_OldDefence;
        /// <summary>
        /// Shared random-box timer. The heal, defence, toxic and attack handlers each add
        /// Time.deltaTime per call, so the 20-second window counts their calls together.
        /// </summary>
        private float m_time;
        /// <summary>
        /// Set by RandomToxicBlood so the next Healing call drains HP instead of restoring it;
        /// Healing clears it again.
        /// </summary>
        private bool m_ToxicBool = false;
        /// <summary>
        /// When set, GetDamage adds 10% to the final damage.
        /// </summary>
        private bool m_AttackBool = false;
        private bool m_EffectBool = false;
        private bool m_tempbool = true;
        /// <summary>
        /// While true, the next random-box handler re-fetches EnemyModel and then clears the flag;
        /// ChangeTime sets it again.
        /// </summary>
        private bool isHave = true;
        /// <summary>
        /// Reused for every hit and sent with the BULLETTARGET event on a final PUBG kill.
        /// </summary>
        DamageHandler.MessageStu ms = new DamageHandler.MessageStu();
        private RandomBoxEffect m_RandomEffect;
        /// <summary>
        /// Set when HP reaches zero so heal and defence boosts are not applied to a dead robot;
        /// cleared by ChangeTime.
        /// </summary>
        private bool Deadbool = false;
        private PlayerData m_playerData;
        public struct MessageStu
        {
            public GameObject beAttacked;
            public ObscuredInt iscrit;
            public Vector3 hitPos;
            public DamageInfo damage;
        }
        /// <summary>
        /// 随机盒子效果   新的effect计时
        /// </summary>
        public void ChangeTime()
        {
            // Restarting the timer reopens the 20-second window for every random-box effect on
            // this robot.
            m_time = 0;
            isHave = true;
            Deadbool = false;
        }

        void Awake()
        {
            vp_TargetEvent<DamageInfo>.Register(this.gameObject, EventName.DAMAGE, Damage);
            vp_TargetEvent.Register(this.gameObject, EventName.RESURGENCE, RestBlood);
            vp_TargetEvent.Register(this.gameObject, EventName.HEALING, Healing);
            vp_GlobalEvent<List<string>>.Register(EventName.RANDOM_HEALING, AddRandomBoxHp);
            vp_GlobalEvent<List<string>>.Register(EventName.RANDOM_DEFENCE, AddDefence);
            vp_GlobalEvent<List<string>>.Register(EventName.RANDOM_TOXIC, RandomToxicBlood);
            vp_GlobalEvent<List<string>>.Register(EventName.RANDOM_ATTACK, RandomBoxAttack);
            vp_GlobalEvent<List<string>>.Register(EventName.RANDOM_EFFECT_ATTACK, RandomBoxEffectAttack);
            vp_GlobalEvent.Register(EventName.RANDOM_RESET_TIME, ChangeTime);
            // Cached here; AddRandomBoxHp and AddDefence use this reference without looking it up
            // again.
            m_RandomEffect = GetComponent(typeof(RandomBoxEffect)) as RandomBoxEffect;
        }

        void Start()
        {
            // Must run before the defence lines below because it assigns m_enemyModel.
            RestBlood();
            m_OldDefence = m_enemyModel.Enemy_def;
            // Example: defence 20 gives m_OldDefence 20 and m_RandomDefence 22.
            m_RandomDefence = m_OldDefence + m_OldDefence * 0.1f;

        }

        /// <summary>
        /// Handler for RESURGENCE and the first step of Start: restores full HP from the
        /// EnemyModel's enemy_HP.
        /// </summary>
        void RestBlood()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            MaxHealth = m_enemyModel.enemy_HP;
            m_CurrentHealth = MaxHealth;
        }
        /// <summary>
        /// 受到攻击的处理
        /// </summary>
        /// <param name="damage">Damage.</param>
        void Damage(DamageInfo damage)
        {
            // Layer of the object the hit struck; used below to decide whether this hit may hurt.
            int hitLayer = damage.Hit.hit.gameObject.layer;

            // Hits are ignored while invincible or before the model has loaded.
            if (m_enemyModel.State == EnemyModel.E_ENEMY_STATE.Invincible || !m_enemyModel.Loaded)
            {
                return;
            }

            m_CurrentHealth = m_enemyModel.Enemy_CurrentHp;

            // Already dead: no further damage or second death.
            if (m_CurrentHealth <= 0)
            {
                return;
            }

            BattleUtil.AttackStu attackStu = new BattleUtil.AttackStu();

            // Damage is computed and written to damage.DamageF before the layer check, so even a
            // rejected hit has its DamageF overwritten.
            GetDamage(damage, attackStu);

            // Health is only reduced when an Enemy-layer hit does not come from the enemy side, or
            // a Partner-layer hit does not come from the player team.
            if ((hitLayer == Layers.Enemy && !DamageInfo.IsHurtFromEnemy(damage.Type)) || (hitLayer == Layers.Partner && !DamageInfo.HurtFromPlayerTeam(damage.Type)))
            {
                Vector3 hitPosition = damage.Hit.hit.transform.position;
                ms.beAttacked = m_enemyModel.gameObject;
                ms.iscrit = attackStu.Iscrit;
                ms.hitPos = hitPosition;
                ms.damage = damage;

                // Clamped at zero so the stored HP never goes negative.
                m_CurrentHealth = Mathf.Max(m_CurrentHealth - damage.DamageF, 0);

                m_enemyModel.Enemy_CurrentHp = m_CurrentHealth;
                if (m_CurrentHealth <= 0)
                {
                    // Updates the alive-enemy count before the PUBG checks below read it.
                    SaveManager.Instance.ReducePUBGAliveEnemy();
                    Deadbool = true;
                    if (m_enemyModel.Shooter && m_enemyModel.Shooter)
                    {
                        m_enemyModel.Shooter.ShowEffect(-1);
                    }
                    // A killing hit whose collider has a HitPoint component triggers the PUBG
                    // head-kill event.
                    if (damage.Hit.hit.GetComponent<HitPoint>()&& GlobalLevelData.Instance.IsPUBG())
                    {
                        vp_GlobalEvent.Send(EventName.PUBG_HEADBOM);
                    }
                    if (GlobalLevelData.Instance.IsPUBG())
                    {
                        int myMask = PUBGManager.Instance.GetMyCurrentMask();
                        // When the mask is 3, the kill came from a player bullet and this was the
                        // last enemy, the final-shot events fire and Die is delayed 0.1 s;
                        // otherwise Die runs at once.
                        if (myMask.Equals(3) && damage.Type == DamageInfo.DamageType.PlayerBullet)
                        {
                            if (SaveManager.Instance.GetPUBGAliveEnemy().Equals(0))
                            {
                                vp_GlobalEvent<object>.Send(EventName.BULLETTARGET, ms);
                                vp_GlobalEvent.Send(EventName.LASTBULLET);
                                vp_GlobalEvent.Send(EventName.FIREUP);
                                vp_GlobalEvent<GameObject>.Send(EventName.ENEMYTARGET, gameObject);
                                TimerUtil.In(0.1f, () => Die(attackStu.Iscrit, damage));
                            }
                            else
                            {
                                Die(attackStu.Iscrit, damage);
                            }
                        }
                        else
                        {
                            Die(attackStu.Iscrit, damage);
                        }

                    }
                    else
                    {
                        Die(attackStu.Iscrit, damage);
                    }
                }

            }
        }

        /// <summary>
        /// Final damage is max(attack - defence, 1) * attackWeight * critDamage. Example: attack
        /// 50, defence 20, weight 1, crit 1.5 gives 45, or 49.5 with the attack buff. The minimum
        /// of 1 keeps weak attacks from doing zero damage.
        /// </summary>
        void GetDamage(DamageInfo damage, BattleUtil.AttackStu attackStu)
        {
            float def = GetDef(damage);
            BattleUtil.Instance.GetAttackStu(damage, attackStu);
            float damageAmount = (Mathf.Max(attackStu.attack - def, 1.0f) * attackStu.attackWeight) * attackStu.critDamage;
            if (m_AttackBool)
            {
                damage.DamageF = damageAmount + (damageAmount * 0.1f);
            }
            else
            {
                damage.DamageF = damageAmount;
            }
        }

        /// <summary>
        /// Turns the 10% attack buff on if this robot's ID is in the list and the window is open,
        /// and off once m_time passes 20.
        /// </summary>
        void RandomBoxAttack(List<string> _IdList)
        {

            m_time += Time.deltaTime;
            for (int i = 0; i < _IdList.Count; i++)
            {
                if (isHave)
                {
                    m_enemyModel = GetComponent<EnemyModel>();
                    isHave = false;
                }
                m_RandomEffect = GetComponent(typeof(RandomBoxEffect)) as RandomBoxEffect;
                if (_IdList[i] == m_enemyModel.m_IDrobot)
                {
                    if (m_time <= 20f)
                    {
                        m_AttackBool = true;
                    }
                    else
                    {
                        m_AttackBool = false;
                    }
                }
            }


        }

        /// <summary>
        /// Shows or hides the attack-buff visual for listed robots. It reads m_time but does not
        /// advance it.
        /// </summary>
        void RandomBoxEffectAttack(List<string> _EffectIdList)
        {
            for (int i = 0; i < _EffectIdList.Count; i++)
            {
                if (isHave)
                {
                    m_enemyModel = GetComponent<EnemyModel>();
                    isHave = false;
                }
                m_RandomEffect = GetComponent(typeof(RandomBoxEffect)) as RandomBoxEffect;
                if (_EffectIdList[i] == m_enemyModel.m_IDrobot)
                {
                    if (m_time <= 20f)
                    {
                        m_RandomEffect.ShowRandomBoxEffect(GameDefine.RANDOMBOX.ATTACK, true);
                    }
                    else
                    {

                        m_RandomEffect.ShowRandomBoxEffect(GameDefine.RANDOMBOX.ATTACK, false);
                    }
                }
            }
        }


        private float GetDef(DamageInfo damage)
        {
            // Returns the model's current defence, which AddDefence may have raised; the hit's
            // data is not used to pierce it.
            float def = m_enemyModel.Enemy_def;
            //不能穿甲
            return def;
        }


        /// <summary>
        /// 敌人死亡处理方法
        /// </summary>
        private void Die(int iscrit, DamageInfo damageInfo)
        {


            // In PvE the victim's enemy_points score goes to the partner robot that attacked, or
            // to the player at PlayerTeam[0].
            if (GlobalLevelData.Instance.IsPve())
            {
                ObscuredInt score = enemy.Instance().getIntById(m_enemyModel.enemy_ID, "enemy_points");

                if (DamageInfo.IsPartner(damageInfo.AttackSource))
                {
                    IRobotData attacker = damageInfo.AttackSource as IRobotData;
                    EnemyModel enemyModel = attacker.GetModel();

                    if (enemyModel)
                    {
                        RobotData role = enemyModel.RobotData;
                        role.m_kill++;
                        role.m_score += score;
                        if (FunctionSwitch.m_isDebug)
                        {
                            vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVE_DEBUG, enemyModel.RobotData);
                        }
                    }
                }
                else if (DamageInfo.IsPlayer(damageInfo.AttackSource))
                {
                    PveManager.Instance.PlayerTeam[0].m_kill++;
                    PveManager.Instance.PlayerTeam[0].m_score += score;
                    if (FunctionSwitch.m_isDebug)
                    {
                        vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVE_DEBUG, PveManager.Instance.PlayerTeam[0]);
                    }
                }

                vp_GlobalEvent.Send(EventName.PVE_REFRESH_SCORE);
            }
            else if (GlobalLevelData.Instance.IsPvp())
            {
                // In PvP only kills are counted, for an enemy or PvP partner attacker or for the
                // player at index 0 of the player team.
                if (DamageInfo.IsEnemy(damageInfo.AttackSource) || DamageInfo.IsPvpPartner(damageInfo.AttackSource))
                {
                    IRobotData attacker = damageInfo.AttackSource as IRobotData;
                    EnemyModel enemyModel = attacker.GetModel();

                    if (enemyModel)
                    {
                        RobotData role = enemyModel.RobotData;
                        role.m_kill++;
                        if (FunctionSwitch.m_isDebug)
                        {
                            vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVP_DEBUG, enemyModel.RobotData);
                        }
                    }
                }
                else if (DamageInfo.IsPlayer(damageInfo.AttackSource))
                {
                    PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][0].m_kill++;
                    if (FunctionSwitch.m_isDebug)
                    {
                        vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVP_DEBUG, PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][0]);
                    }

                    // First blood fires only when this is the player's first kill and no other
                    // player-team member (index 1 onward) and no enemy-team member has any kills.
                    if (PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][0].m_kill == 1)
                    {
                        bool isFirstBlood = true;

                        for (int i = 1; i < PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam].Count; i++)
                        {
                            if (PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][i].m_kill > 0)
                            {
                                isFirstBlood = false;
                            }
                        }

                        for (int i = 0; i < PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam].Count; i++)
                        {
                            if (PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam][i].m_kill > 0)
                            {
                                isFirstBlood = false;
                            }
                        }

                        if (isFirstBlood)
                        {
                            vp_GlobalEvent.Send(EventName.PVP_FIRST_BLOOD);
                        }
                    }
                }
            }

            if (m_enemyModel)
            {
                // Death is passed on to the first component on the model's object that implements
                // IRobotData.
                var dieTrg = m_enemyModel.gameObject.GetComponents<Component>().OfType<IRobotData>().FirstOrDefault();
                dieTrg.Dead();
            }
        }


        void OnDestroy()
        {
            vp_TargetEvent<DamageInfo>.Unregister(this.gameObject, EventName.DAMAGE, Damage);
            vp_TargetEvent.Unregister(this.gameObject, EventName.RESURGENCE, RestBlood);
            vp_TargetEvent.Unregister(this.gameObject, EventName.HEALING, Healing);
            vp_GlobalEvent<List<string>>.Unregister(EventName.RANDOM_HEALING, AddRandomBoxHp);
            vp_GlobalEvent<List<string>>.Unregister(EventName.RANDOM_DEFENCE, AddDefence);
            vp_GlobalEvent<List<string>>.Unregister(EventName.RANDOM_TOXIC, RandomToxicBlood);
            vp_GlobalEvent<List<string>>.Unregister(EventName.RANDOM_ATTACK, RandomBoxAttack);
            vp_GlobalEvent.Unregister(EventName.RANDOM_RESET_TIME, ChangeTime);
            vp_GlobalEvent<List<string>>.Unregister(EventName.RANDOM_EFFECT_ATTACK, RandomBoxEffectAttack);
        }


        /// <summary>
        /// For each listed robot inside the window, heals by one Healing step unless dead and shows
        /// the heal visual; after the window it hides the visual.
        /// </summary>
        void AddRandomBoxHp(List<string> _IdList)
        {

            m_time += Time.deltaTime;
            foreach (string item in _IdList)
            {
                if (isHave)
                {
                    m_enemyModel = GetComponent<EnemyModel>();
                    isHave = false;
                }
                if (item == m_enemyModel.m_IDrobot)
                {
                    if (m_time <= 20f)
                    {
                        //恢复的话   加判断  判断是否死亡!!
                        if (!Deadbool)
                        {
                            Healing();
                        }

                        m_RandomEffect.ShowRandomBoxEffect(GameDefine.RANDOMBOX.HEAL, true);
                    }
                    else
                    {
                        m_RandomEffect.ShowRandomBoxEffect(GameDefine.RANDOMBOX.HEAL, false);
                    }

                }
            }
        }
        /// <summary>
        /// 设置防御
        /// </summary>
        void AddDefence(List<string> _IdList)
        {
            m_time += Time.deltaTime;
            for (int i = 0; i < _IdList.Count; i++)
            {
                if (isHave)
                {
                    m_enemyModel = GetComponent<EnemyModel>();
                    isHave = false;
                }
                if (_IdList[i] == m_enemyModel.m_IDrobot)
                {
                    if (m_time <= 20f)
                    {
                        if (!Deadbool)
                        {
                            m_enemyModel.Enemy_def = m_RandomDefence;
                        }
                        else
                        {
                            m_enemyModel.Enemy_def = m_OldDefence;
                        }
                        m_RandomEffect.ShowRandomBoxEffect(GameDefine.RANDOMBOX.DEFENCE, true);
                    }
                    else
                    {
                        m_enemyModel.Enemy_def = m_OldDefence;
                        m_RandomEffect.ShowRandomBoxEffect(GameDefine.RANDOMBOX.DEFENCE, false);
                    }

                }
            }
        }

        /// <summary>
        /// Marks the robot as poisoned inside the window and calls Healing, which then drains HP;
        /// after the window the flag is cleared.
        /// </summary>
        void RandomToxicBlood(List<string> _IdList)
        {

            m_time += Time.deltaTime;
            for (int i = 0; i < _IdList.Count; i++)
            {
                if (isHave)
                {
                    m_enemyModel = GetComponent<EnemyModel>();
                    isHave = false;
                }
                if (_IdList[i] == m_enemyModel.m_IDrobot)
                {
                    if (m_time <= 20f)
                    {
                        m_ToxicBool = true;
                        if (!Deadbool)
                        {
                            //时间每隔1s恢复掉血
                            Healing();
                        }

                    }
                    else
                    {
                        m_ToxicBool = false;
                    }

                }
            }
        }

        /// <summary>
        /// 恢复血量
        /// </summary>
        void Healing()
        {
            // Dead robots neither heal nor take poison.
            if (m_enemyModel.Enemy_CurrentHp <= 0f)
            {
                return;
            }
            // HP above the maximum is only clamped down; this call makes no other change.
            if (m_enemyModel.Enemy_CurrentHp > m_enemyModel.enemy_HP)
            {
                m_enemyModel.Enemy_CurrentHp = m_enemyModel.enemy_HP;
                return;
            }
            else if (m_enemyModel.Enemy_CurrentHp == m_enemyModel.enemy_HP)
            {
                // At full HP only poison proceeds; healing would push HP past the maximum.
                if (!m_ToxicBool)
                {
                    return;
                }
            }
            if (m_ToxicBool)
            {
                var oneHp = (m_enemyModel.enemy_HP) * 0.03f * Time.deltaTime / 1;
                m_enemyModel.Enemy_CurrentHp -= oneHp;
                // Each drain needs RandomToxicBlood to set the flag again, so poison lasts one
                // call per toxic event.
                m_ToxicBool = false;
                // Poison can kill: HP is floored at zero and the same alive-count update and Dead
                // call as a damage kill run, without Die's scoring.
                if (m_enemyModel.Enemy_CurrentHp <= 0f)
                {
                    m_enemyModel.Enemy_CurrentHp = 0f;
                    SaveManager.Instance.ReducePUBGAliveEnemy();
                    Deadbool = true;
                    var dieTrg = m_enemyModel.gameObject.GetComponents<Component>().OfType<IRobotData>().FirstOrDefault();
                    dieTrg.Dead();
                }
            }
            else
            {
                var oneHp = (m_enemyModel.enemy_HP) * 0.03f * Time.deltaTime / 1;
                m_enemyModel.Enemy_CurrentHp += oneHp;
            }
        }
    }
}

/*
 * Deals a delayed area hit centred either on this enemy or on an aimed point. OnStart caches the
 * enemy model and the aim point from "m_AimTargetV". In hand mode it also spawns a warning marker
 * and a hidden hit effect at the target. OnUpdate only schedules DoDamage after m_delay and
 * succeeds at once, so damage lands later and reads the current skill and aim point at that
 * moment. A hit raises the zombie-attack event and, if enabled, a camera shake.
 */
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using BehaviorDesigner.Runtime;
    using BehaviorDesigner.Runtime.Tasks;
    using Action = BehaviorDesigner.Runtime.Tasks.Action;

    [TaskCategory("Enemy")]
    public class SetRangeDamage : Action
    {
        [SerializeField]
        private Hand m_hand=Hand.None;

        [SerializeField]
        private bool m_beShakeCam = true;

        private EnemyModel m_enemy;
        /// <summary>
        /// Radius and damage are shared with the tree; DoDamage overwrites the damage value before
        /// every hit.
        /// </summary>
        public SharedFloat m_sharedRadius;
        public SharedFloat m_sharedDamage;
        /// <summary>
        /// When true, the hit is centred on the effect spawned at the aim target; when false, it is
        /// centred on this enemy's transform.
        /// </summary>
        public bool AttackSourceByHand = false;
        Transform target;
        GameObject EffectGo;
        GameObject WarningGo;
        SharedVector3 m_target;
        [SerializeField]
        private float m_delay;

        public override void OnStart()
        {
            m_enemy = GetComponent<EnemyModel>();
            m_target = Owner.GetVariable("m_AimTargetV") as SharedVector3;
            if (AttackSourceByHand)
            {
                target = (Owner.GetVariable("m_aimTarget") as SharedTransform).Value;
                EffectGo = ResoucesLoading.Instance.Instantiate(ResoucesLoading.SHBOSSHiTBOMB);
                WarningGo=ResoucesLoading.Instance.Instantiate(ResoucesLoading.GRENADE_WARNING_GREEN);
                EffectGo.SetActive(false);
                Vector3 warningPos;
                // Story levels place the warning marker 0.7 units below the aim point; other modes
                // place it exactly at the point.
                if (GlobalLevelData.Instance.IsStory())
                {
                    warningPos = m_target.Value+ new Vector3(0,-0.7f,0);
                }
                else
                {
                    warningPos = m_target.Value + new Vector3(0, 0f, 0);
                }
                WarningGo.transform.position = warningPos;
                EffectGo.transform.position = Vector3.zero;
                EffectGo.transform.position = target.position;

                if (GlobalLevelData.Instance.IsPve())
                {
                    // In PvE the target position and a 2.5 radius are passed to the cover
                    // manager's robot warning call.
                    CoversManager.Instance.WarnningRobots(target.position, 2.5f);
                }
            }
        }

        public override TaskStatus OnUpdate()
        {
            TimerUtil.In(m_delay, DoDamage);
            return TaskStatus.Success;
        }
        private void DoDamage()
        {
            DamageInfo.DamageType damageType = DamageInfo.DamageType.EnemyAxe;
            DamageInfo info = null;
            SharedString m_curSkillId = Owner.GetVariable("m_curSkillId") as SharedString;

            // Enemy type 34 takes its damage from its robot attack stat; all other types read
            // field "param_6" of the current skill.
            if (m_enemy.enemy_type == 34)
            {
                m_sharedDamage.Value = m_enemy.RobotData.m_attack;
            }
            else
            {
                m_sharedDamage.Value = m_enemy.GetSkillFloatValue(m_curSkillId.Value, "param_6");
            }

            if (AttackSourceByHand)
            {
                info = new DamageInfo(m_enemy, damageType, EffectGo.transform, m_sharedDamage.Value);
               EffectGo.SetActive(true);
               AudioMusicManager.PlayEffectByID("Zombie_Shield_Clap");
                // The warning marker is removed as the hit lands, and the effect is removed one
                // second later.
                ResoucesLoading.Instance.Remove(WarningGo.transform);

                TimerUtil.In(1, () =>
                {
                    ResoucesLoading.Instance.Remove(EffectGo.transform);
                });
            }
            else
            {
                info = new DamageInfo(m_enemy, damageType, transform, m_sharedDamage.Value);
            }

            // PvE uses the robot blocker mask; other modes hit only the Police layer bit, 1 <<
            // Layers.Police.
            int mask = GlobalLevelData.Instance.IsPve() ? Layers.Mask.RobotBlockers : (1 << Layers.Police);
            BattleUtil.AttackMulti(info, m_sharedRadius.Value, mask);
            if (info.Hit != null)
            {
                // In PvE and boss challenges, the hit counts as hurting the player only if some
                // cover within 2 units of the aim point lists "Player" among its owners. The
                // event's last flag carries that result.
                if (GlobalLevelData.Instance.IsPve() || GlobalLevelData.Instance.IsBossCLG())
                {
                    List<CoversManager.CoverPointEntry> point = CoversManager.Instance.GetNearbyCover(m_target.Value, 2f);
                    bool isHurt = false;
                    for(int i=0;i<point.Count;i++)
                    {
                        List<string> owner = point[i].GetOwners();
                        if (owner.Contains("Player"))
                        {
                            isHurt = true;
                            vp_GlobalEvent<EnemyModel, int, bool>.Send(EventName.SHOW_ZOMBIE_ATTACK, m_enemy, (int)m_hand, true);
                            break;
                        }
                    }

                    if (!isHurt)
                    {
                        vp_GlobalEvent<EnemyModel, int, bool>.Send(EventName.SHOW_ZOMBIE_ATTACK, m_enemy, (int)m_hand, false);
                    }
                }
                else
                {
                    vp_GlobalEvent<EnemyModel, int, bool>.Send(EventName.SHOW_ZOMBIE_ATTACK, m_enemy, (int)m_hand, true);
                }
                if (m_beShakeCam)
                {
                    vp_GlobalEvent<int, Vector3>.Send(EventName.SHAKECAMERA, 2, transform.position);
                }

            }
        }
        
        /// <summary>
        /// Names the hand that struck. It is sent as an int in the attack event, so None is 0,
        /// RightHand 1 and LeftHand 2.
        /// </summary>
        private enum Hand
        {
            None,
            RightHand,   
            LeftHand,
            Max
        }
    }
}

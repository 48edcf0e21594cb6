/*
 * Behavior tree action that throws a grenade from the enemy's right hand. On start it spawns and
 * arms a grenade at the hand. Each update reads the target from m_rpg_target, raises the grenade
 * alert and plays the throw animation, then throws if the target is not the zero vector. In the
 * tutorial, target indexes 1 and 2 also start the right or left guide step, scheduled through
 * TimerUtil.In with a delay of 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcThrowGrend : Action
    {
        //Animator
        private Animator m_animator;

        //目标
        private Vector3 m_target = Vector3.zero;

        //AI控制器
        private EnemyModel m_enemyModel;

        private Transform m_rhand;
        private Grenades m_gren;
        private SharedInt m_index;
        public override void OnAwake()
        {
            //获取AI控制器
            m_enemyModel = GetComponent<EnemyModel>();
            m_animator = m_enemyModel.Animator;
            m_rhand = m_enemyModel.Rhand.transform;
        }

        /// <summary>
        /// A new grenade object is instantiated on every task start, so each run of the task throws
        /// its own grenade.
        /// </summary>
        public override void OnStart()
        {
            GameObject go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMYGRENADE , m_rhand.position, Quaternion.Euler(0, 0, 0));
            m_gren = go.GetComponent<Grenades>();
            m_gren.initGrenades(m_rhand.gameObject, DamageInfo.DamageType.EnemyExplosion,m_enemyModel.ItemData , m_enemyModel);
        }

        public override TaskStatus OnUpdate()
        {

            //扫描目标
            ScanForTarget();
            //攻击
            DoAttack();

            return TaskStatus.Success;
        }

        //扫描目标
        private void ScanForTarget()
        {
            m_target = (Owner.GetVariable("m_rpg_target") as SharedVector3).Value;
        }

        //攻击
        private void DoAttack()
        {
            // In PVE the alert is sent once for each cover point within 2.5 units of the target
            // that lists Player among its owners, so two such covers send it twice and none sends
            // nothing.
            if (GlobalLevelData.Instance.IsPve())
            {
                // pve场景 逻辑上是pvp 需要进行掩体判断
                List<CoversManager.CoverPointEntry> nearCoverList = CoversManager.Instance.GetNearbyCover(m_target, 2.5f);
                for (int i = 0; i < nearCoverList.Count; i++)
                {
                    List<string> owners = nearCoverList[i].GetOwners();
                    if (owners.Contains("Player"))
                    {
                        vp_GlobalEvent.Send(EventName.GRENDALERT);
                    }
                }
            }
            else
            {
                // pvp 直接发警告
                vp_GlobalEvent.Send(EventName.GRENDALERT);
            }
            
            m_animator.CrossFade("DownMask.fire_grenade_right4", 0.1f);

            // Vector3.zero marks no target: the animation still plays and the alert is still sent,
            // but no grenade is thrown and no guide step starts.
            if (UnityEngine.Vector3.zero != m_target)
            {
                m_gren.ThrowGrenades(m_target);

                //教学逻辑
                m_index = Owner.GetVariable("m_rpg_target_index") as SharedInt;
                if (m_index.Value == 1)
                {

                    TimerUtil.In(1, () =>
                    {
                        vp_GlobalEvent<int>.Send("GUIDE_START", GuideManager.m_step_rpg_right);
                        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "RpgRight", string.Empty);

                    });
                }
                else if (m_index.Value == 2)
                {
                    TimerUtil.In(1, () =>
                    {
                        vp_GlobalEvent<int>.Send("GUIDE_START", GuideManager.m_step_rpg_left);
                        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "RpgLeft", string.Empty);

                    });
                }

            }
        }

    }
}

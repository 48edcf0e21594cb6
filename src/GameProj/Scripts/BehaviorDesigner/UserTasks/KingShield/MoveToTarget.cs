/*
 * Action that moves the boss in a straight line, with constant acceleration, onto the blindage
 * point for its first attack position, then lands with a sound and a dust effect. OnStart picks
 * the target only when the model is Loaded. It also publishes that target as m_target for the
 * later axe and camera tasks, and stores the direction and remaining distance. Each update
 * advances by the kinematic step and returns Running until the remaining distance falls to 0.1 or
 * below.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class MoveToTarget : Action
    {
        [SerializeField]
        float m_speed;
        [SerializeField]
        float m_aspeed;
        Vector3 m_target;
        EnemyModel m_enemy;
        EffectOnBoss m_effect;
        Vector3 m_dir;
        float m_s;
        bool ret;

        public override void OnAwake()
        {
            ret = false;
        }

        public override void OnStart()
        {
            m_enemy = GetComponent<EnemyModel>();
            m_effect = GetComponent<EffectOnBoss>();
            // If Loaded is false, the target, direction and distance keep whatever values they
            // last held.
            if (m_enemy.Loaded)
            {
                var target = EnemyBornManager.Instance.Blindage.Find("blindage_" + m_enemy.attack_pos[0]);
                m_target = target.transform.position;
                Owner.SetVariableValue("m_target", m_target);
                m_dir = (m_target - transform.position).normalized;
                m_s = Vector3.Distance(transform.position, m_target);
            }
        }

        public override TaskStatus OnUpdate()
        {
            // Example: with m_speed 10, m_aspeed 2 and a 0.1 s frame, the step is 1 + 0.01 = 1.01
            // units, after which the speed becomes 10.2.
            float distance = m_speed * Time.deltaTime + 0.5f * m_aspeed * Time.deltaTime * Time.deltaTime;
            // Distance is subtracted before the check, so the final short step is never
            // translated; the snap to m_target below covers it.
            m_s -= distance;
            if(m_s > 0.1f)
            {
                string animation = "Base Layer.jump2";
                if (!IsPlayAnimation(animation))
                    m_enemy.Animator.CrossFade(animation, 0.1f);
                // The serialized m_speed field itself is raised and is not restored, so a later
                // run starts from the higher speed.
                m_speed += m_aspeed * Time.deltaTime;
                transform.Translate(m_dir * distance, Space.World);
                return TaskStatus.Running;
            }
            else if(!ret)
            {
                // ret is set back to false only in OnAwake, so the landing sound, dust and snap
                // happen once per task instance; later arrivals just return Success.
                AudioMusicManager.PlayEffectByID("BOSS_dw_pound", m_enemy.Audio);
                m_effect.PlayEffect("dust", 2f);
                transform.position = m_target;
                ret = true;
            }

            return TaskStatus.Success;
        }

        bool IsPlayAnimation(string name)
        {
            AnimatorStateInfo info = m_enemy.Animator.GetCurrentAnimatorStateInfo(0);
            int hashName = Animator.StringToHash(name);
            if (info.nameHash == hashName)
                return true;
            return false;
        }
    }
}

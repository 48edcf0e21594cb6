/*
 * Action that plays the attack animation and, when a shared target point is set, spawns a boss axe
 * at the right hand and throws it at that point. Components are cached once in OnAwake. Each
 * update re-reads m_target, then DoAttack takes the throw values from the current skill's param_4
 * to param_6. After a throw, m_target is reset to zero, so further updates only replay the
 * animation until another task sets a new target.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class AcThrowAxe : Action
    {
        Animator m_animator;
        Vector3 m_target;
        EnemyModel m_enemyModel;
        Transform m_rhand;
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            m_animator = m_enemyModel.Animator;
            m_rhand = m_enemyModel.Rhand.transform;
        }

        public override TaskStatus OnUpdate()
        {
            ScanForTarget();
            DoAttack();
            return TaskStatus.Success;
        }

        void ScanForTarget()
        {
            m_target = (Owner.GetVariable("m_target") as SharedVector3).Value;
        }

        void DoAttack()
        {
            // The crossfade runs on every update, even when no throw follows.
            m_animator.CrossFade("Base Layer.atk", 0.1f);
            if (m_target != Vector3.zero)
            {
                string skillId = (Owner.GetVariable("m_curSkillId") as SharedString).Value;
                float time = m_enemyModel.GetSkillFloatValue(skillId, "param_6");
                float speed = m_enemyModel.GetSkillFloatValue(skillId, "param_5");
                float damage = m_enemyModel.GetSkillFloatValue(skillId, "param_4");
                GameObject axe = ResoucesLoading.Instance.Instantiate(ResoucesLoading.AXE_KINGSHIELD_BOSS, m_rhand.position, Quaternion.Euler(0.0f, 0.0f, 0.0f));
                // The axe is spawned with no rotation and then turned to face the same way as the
                // enemy.
                axe.transform.forward = m_enemyModel.transform.forward;
                AxeControl control = axe.GetComponent<AxeControl>();
                // AxeControl is added if the spawned prefab lacks one, so ThrowAxe always has a
                // component to call.
                if (control == null) control = axe.AddComponent<AxeControl>();
                // Argument order is target, then time from param_6, speed from param_5 and damage
                // from param_4.
                control.ThrowAxe(m_target, time, speed, damage);
                Owner.SetVariableValue("m_target", Vector3.zero);

                // These guide events are sent on every throw, not only the first.
                vp_GlobalEvent<int>.Send("GUIDE_START", 55);
                vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ShieldBossAxe", string.Empty);
            }
        }
    }
}

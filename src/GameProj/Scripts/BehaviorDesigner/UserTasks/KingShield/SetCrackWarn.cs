/*
 * Action that marks where the boss will land for its crack attack and sets the jump endpoints. It
 * chooses a cover target in PvE or the enemy target root otherwise, and fails if there is none. It
 * plays the warning effect on that target and, in PvE, warns robots near it. It then stores m_to
 * and m_from for JumpToTarget.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class SetCrackWarn : Action
    {
        [SerializeField]
        string m_effId;
        [SerializeField]
        float m_delay;
        EnemyModel m_enemyModel;
        GameObject m_warnObj;
        public override void OnStart()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            Transform target = GlobalLevelData.Instance.IsPve() ? GameModeManager.Instance.GetCoverTagert(m_enemyModel.RobotData.m_team) : GameModeManager.Instance.GetEnemyTargetRoot();
            if (target != null)
            {
                if (GlobalLevelData.Instance.IsPve())
                {
                    CoversManager.Instance.WarnningRobots(target.position, 2.5f);
                }
                PlayEffectView.Play(m_effId, m_delay, target, Quaternion.identity);
                string skillId = (Owner.GetVariable("m_curSkillId") as SharedString).Value;
                float distance = m_enemyModel.GetSkillFloatValue(skillId, "param_4");
                // Example: a target at (0,0,0) facing +z with param_4 of 3 gives an m_to of
                // (0,0,3).
                Vector3 to = target.position + target.forward * distance;
                Owner.SetVariableValue("m_to", to);
                Owner.SetVariableValue("m_from", transform.position);
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }
}

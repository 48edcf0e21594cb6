/*
 * Action that maps the current skill's skill_type to one of four inspector-set AI states and
 * writes it into m_aiState.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class SetKingSkillStatus : Action
    {
        [SerializeField]
        int m_axeState;
        [SerializeField]
        int m_shieldState;
        [SerializeField]
        int m_jumpState;
        [SerializeField]
        int m_slashState;

        SharedString m_curSkillId;
        EnemyModel m_enemyModel;
        public override void OnStart()
        {
            m_curSkillId = Owner.GetVariable("m_curSkillId") as SharedString;
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            float type = m_enemyModel.GetSkillFloatValue(m_curSkillId.Value, "skill_type");
            // The mapping is 1 to shield, 2 to axe, 3 to jump and 23 to slash, using exact float
            // comparison against these whole numbers.
            if(type == 1)
            {
                Owner.SetVariableValue("m_aiState", m_shieldState);
            }
            else if(type == 2)
            {
                Owner.SetVariableValue("m_aiState", m_axeState);
            }
            else if (type == 3)
            {
                Owner.SetVariableValue("m_aiState", m_jumpState);
            }
            else if(type == 23)
            {
                Owner.SetVariableValue("m_aiState", m_slashState);
            }
            else
            {
                // Any other type, for example 4, leaves m_aiState unchanged and fails.
                return TaskStatus.Failure;
            }

            return TaskStatus.Success;
        }
    }
}

/*
 * Action that arms the m_flyTim deadline that IsFlyTimeEnd reads. The duration comes from the
 * current skill's m_param value, read in OnStart. The update sets the deadline only when the
 * stored value is 0 or below, and fails otherwise.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class SetFlyTimeBegin : Action
    {
        [SerializeField]
        string m_param;

        EnemyModel m_enemyModel;
        float m_flyTime;
        public override void OnStart()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            string skillId = (Owner.GetVariable("m_curSkillId") as SharedString).Value;
            m_flyTime = m_enemyModel.GetSkillFloatValue(skillId, m_param);
        }

        public override TaskStatus OnUpdate()
        {
            var sharedFloat = Owner.GetVariable("m_flyTim") as SharedFloat;
            if (sharedFloat.Value <= 0.0f)
            {
                // Example: a duration of 3 at Time.time 10 stores 13.
                Owner.SetVariableValue("m_flyTim", Time.time + m_flyTime);
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }
}

/*
 * Behavior tree action that reads one float value of a skill through EnemyModel, using the skill
 * ID in m_skillId and the parameter name in m_param. It stores the value in the shared float
 * m_targetParam, where later tasks can read it, and always reports Success.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    public class GetSkillParam : Action
    {
        //AI控制器
        private EnemyModel m_enemyModel;

        [SerializeField]
        private SharedString m_skillId;
        [SerializeField]
        private string m_param;
        [SerializeField]
        private SharedFloat m_targetParam;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            m_targetParam.SetValue(m_enemyModel.GetSkillFloatValue(m_skillId.Value.ToString(), m_param));
            return TaskStatus.Success;
        }
    }
}

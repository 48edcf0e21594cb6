/*
 * Behavior tree check for the boss shooter: each update looks up skill_type for the skill named by
 * m_skillStr on the object's EnemyModel, then succeeds only when it equals m_skillType.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    public class CheckSkillID : Action
    {
        //AI控制器
        private EnemyModel m_enemyModel;

        private float m_CheckskillType=0;
        [SerializeField]
        public SharedFloat m_skillType;
        [SerializeField]
        public SharedString m_skillStr;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {

            m_CheckskillType = m_enemyModel.GetSkillFloatValue(m_skillStr.ToString(), "skill_type");
            // The floats are compared for exact equality, so the configured type must match the
            // stored value precisely.
            if(m_skillType.Value.Equals(m_CheckskillType))
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
        
    }
}

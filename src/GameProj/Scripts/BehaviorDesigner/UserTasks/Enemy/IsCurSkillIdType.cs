/*
 * Condition that succeeds when the current skill's configured skill_type equals the float set in
 * the inspector.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    class IsCurSkillIdType : Conditional
    {
        [SerializeField]
        float m_skillType;

        SharedString m_curSkillId;
        EnemyModel m_enemyModel;
        public override void OnStart()
        {
            // Both lookups run in OnStart, so the shared variable and the model are fetched again
            // each time the task starts.
            m_curSkillId = Owner.GetVariable("m_curSkillId") as SharedString;
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            float type = m_enemyModel.GetSkillFloatValue(m_curSkillId.Value, "skill_type");
            // This is an exact float comparison against whole-number types, so an inspector value
            // of 2 matches only a type of exactly 2.
            if(type == m_skillType)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}

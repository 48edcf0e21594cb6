/*
 * Condition that fails when the number of active enemies minus one is at or below a threshold read
 * from the current skill's m_param value, and succeeds otherwise.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    class IsShieldOk : Conditional
    {
        [SerializeField]
        string m_param;
        EnemyModel m_enemyModel;
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus result = TaskStatus.Success;
            string skillId = (Owner.GetVariable("m_curSkillId") as SharedString).Value;
            int count = EnemyBornManager.Instance.GetAvtiveEnemyCount();
            // Example: with 4 active enemies and a threshold of 3, the test is 3 <= 3, so the
            // result is Failure; with 5 enemies it is 4 > 3, so the result is Success.
            if((count - 1) <= m_enemyModel.GetSkillFloatValue(skillId, m_param))
            {
                result = TaskStatus.Failure;
            }

            return result;
        }
    }
}

/*
 * Behavior tree action that calls EscapeSucess on the EnemyModel found on the same object and
 * reports Success in the same tick.
 */
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using LogSystem;
using BehaviorDesigner;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/escape")]
    public class EscapeSucess : Action
    {
        EnemyModel m_enemyModel;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            m_enemyModel.EscapeSucess();

            return TaskStatus.Success;
        }
    }
}

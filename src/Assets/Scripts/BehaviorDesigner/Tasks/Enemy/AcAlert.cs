/*
 * Behavior-tree action that makes the cached EnemyModel play its alert each time it runs and
 * always reports Success, so it never blocks its branch.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcAlert : Action
    {
        EnemyModel m_enemyModel;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus status = TaskStatus.Success;
            m_enemyModel.PlayAlert();                        
            return status;
        }
    }
}

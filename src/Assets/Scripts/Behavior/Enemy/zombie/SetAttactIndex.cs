/*
 * Chooses a random attack id on every update and stores it in the shared m_attactId for
 * IsAttactIndex to test.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/zombie")]
    public class SetAttactIndex : Action
    {
        private int m_index=0;
        public override void OnAwake()
        {
            
        }
        public override TaskStatus OnUpdate()
        {
            // Integer Random.Range excludes its maximum, so the id is 1 or 2.
            m_index = Random.Range(1,3);
            Owner.SetVariableValue("m_attactId", m_index);
            return TaskStatus.Success;
        }
    }
}

/*
 * Succeeds only when the serialized m_index equals the tree's shared m_attactId, so the tree can
 * branch on the attack id written by SetAttactIndex.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/zombie")]
    public class IsAttactIndex : Conditional
    {
        [SerializeField]
        private int m_index;
        SharedInt m_attactId;
        public override TaskStatus OnUpdate()
        {
            // Read again on every update, so the latest written id is compared.
            m_attactId = Owner.GetVariable("m_attactId") as SharedInt;
            if (m_index == m_attactId.Value)
            {
                return TaskStatus.Success;
            }
            else {
                return TaskStatus.Failure;
            }
        }
    }
}

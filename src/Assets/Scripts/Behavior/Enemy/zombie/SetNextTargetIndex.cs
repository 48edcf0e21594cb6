/*
 * Copies the covers manager's current index into m_nextTargetIndex, which selects the block of
 * firing slots that SetMoveNextTarget picks from.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/zombie")]
    public class SetNextTargetIndex : Action
    {
        public override void OnAwake()
        {
        }
        public override TaskStatus OnUpdate()
        {
            CoversManager m_coversManager = CoversManager.Instance;
            Owner.SetVariableValue("m_nextTargetIndex", m_coversManager.curIndex);
            return TaskStatus.Success;
        }
    }
}

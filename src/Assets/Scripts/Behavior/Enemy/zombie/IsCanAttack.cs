/*
 * Succeeds when the tree's shared m_nextTargetIndex equals CoversManager's curIndex, and fails
 * otherwise.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/zombie")]
    public class IsCanAttack : Conditional
    {
        SharedInt m_nextTargetIndex;
        public override TaskStatus OnUpdate()
        {
            CoversManager m_coversManager = CoversManager.Instance;
            // Both values are read on every update, so changes made elsewhere are seen at once.
            m_nextTargetIndex = Owner.GetVariable("m_nextTargetIndex") as SharedInt;
            if (m_nextTargetIndex.Value == m_coversManager.curIndex)
            {
                return TaskStatus.Success;
            }
            else {
                return TaskStatus.Failure;
            }
        }
    }
}

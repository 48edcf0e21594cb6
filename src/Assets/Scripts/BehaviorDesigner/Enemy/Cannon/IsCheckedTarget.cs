/*
 * Behavior tree condition that succeeds while the Cannon component cached on awake still exists,
 * using Unity's object truth test. It fails if the component was never found or has been
 * destroyed.
 */
using Random = UnityEngine.Random;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class IsCheckedTarget : Conditional
    {
        private Cannon m_Cannon;

        public override void OnAwake()
        {
            m_Cannon = GetComponent<Cannon>();
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus ret;

            if (m_Cannon)
            {
                ret = TaskStatus.Success;
            }
            else
            {
                ret = TaskStatus.Failure;
            }

            return ret;
        }

    }
}

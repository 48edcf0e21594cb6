/*
 * Behavior-tree condition that succeeds once the game clock has passed the deadline held in the
 * shared float m_cdTime, and fails while that deadline has not yet arrived.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class IsCdTimeOver : Conditional
    {
        public override TaskStatus OnUpdate()
        {
            SharedFloat cdTime = Owner.GetVariable("m_cdTime") as SharedFloat;
            if (Time.time > cdTime.Value)
            {
                // The deadline is cleared to 0, so the next check succeeds as soon as Time.time is
                // above 0.
                Owner.SetVariableValue("m_cdTime", 0f);
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Failure;
            }
        }
    }
}

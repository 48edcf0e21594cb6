/*
 * Condition that succeeds once the game clock has passed the deadline in the shared float
 * m_sheetTime, and fails before then.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    class IsSheetTimeOver : Conditional
    {
        public override TaskStatus OnUpdate()
        {
            SharedFloat cdTime = Owner.GetVariable("m_sheetTime") as SharedFloat;
            if (Time.time > cdTime.Value)
            {
                // After the reset to 0, the next check succeeds as soon as Time.time is above 0.
                Owner.SetVariableValue("m_sheetTime", 0f);
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Failure;
            }
        }
    }
}

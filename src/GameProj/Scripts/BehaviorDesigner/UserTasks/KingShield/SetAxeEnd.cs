/*
 * Action that succeeds once the axe deadline in m_axeTime has passed. It then resets that deadline
 * to 0 so SetAxeTimeBegin can arm again, and clears m_target so a stale point is not reused.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class SetAxeEnd : Action
    {
        public override TaskStatus OnUpdate()
        {
            SharedFloat sharedFloat = Owner.GetVariable("m_axeTime") as SharedFloat;
            if (Time.time > sharedFloat.Value)
            {
                Owner.SetVariableValue("m_axeTime", 0f);
                Owner.SetVariableValue("m_target", Vector3.zero);
                return TaskStatus.Success;
            }
                
            return TaskStatus.Failure;
        }
    }
}

/*
 * Condition that succeeds once, when the next waypoint is one of the first three entries of the
 * shared target list. It finds the index of m_nextTarget in m_allTarget. On the first match it
 * latches m_firstArrive to true, so later checks fail until something else clears that flag.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class IsFirstArrived : Conditional
    {
        SharedVec3List m_allTarget;
        SharedVector3 m_nextTarget;
        SharedBool m_firstArrive;
        public override void OnAwake()
        {
            m_allTarget = Owner.GetVariable("m_allTarget") as SharedVec3List;
            m_nextTarget = Owner.GetVariable("m_nextTarget") as SharedVector3;
            m_firstArrive = Owner.GetVariable("m_firstArrive") as SharedBool;
        }

        public override TaskStatus OnUpdate()
        {
            // IndexOf returns -1 when the point is absent, and the range test rejects that; for
            // example, index 2 passes and index 3 fails.
            int element = m_allTarget.Value.IndexOf(m_nextTarget.Value);      
            if (!m_firstArrive.Value && element >= 0 && element <= 2)
            {
                Owner.SetVariableValue("m_firstArrive", true);
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }
}

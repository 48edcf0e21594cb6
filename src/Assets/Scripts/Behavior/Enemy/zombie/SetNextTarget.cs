/*
 * Sets m_nextTarget straight to the target position of the covers manager's current item, without
 * the side offsets in the slot list, fetching the manager again on each update.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/zombie")]
    public class SetNextTarget : Action
    {
        CoversManager m_coversManager;
        public override void OnAwake()
        {
        }
        public override TaskStatus OnUpdate()
        {
            m_coversManager = CoversManager.Instance;
            Vector3 m_next = m_coversManager.getCurItem().targetPosition;
            Owner.SetVariableValue("m_nextTarget", m_next);
            return TaskStatus.Success;
        }
    }
}

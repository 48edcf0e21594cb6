/*
 * Conditional task that succeeds when the shared m_nextTarget equals the shared m_lastTarget and
 * fails otherwise.
 */
using BehaviorDesigner.Runtime.Tasks.Unity.UnityQuaternion;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using LogSystem;
using BehaviorDesigner;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class IsLastPoint : Conditional
    {
        SharedVector3 m_nextTarget;
        SharedVector3 m_lastTarget;

        public override void OnAwake()
        {

        }

        public override TaskStatus OnUpdate()
        {
            // Both variables are looked up on every update, so values that other tasks set are
            // seen.
            m_nextTarget = Owner.GetVariable("m_nextTarget") as SharedVector3;
            m_lastTarget = Owner.GetVariable("m_lastTarget") as SharedVector3;

            if (m_nextTarget.Value == m_lastTarget.Value)
            {
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Failure;
            }
        }
    }
}

/*
 * Picks a random firing slot of the current cover and stores it as m_nextTarget for the move task.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/zombie")]
    public class SetMoveNextTarget : Action
    {
        private SharedVec3List m_allBlindageTarget;
        private Vector3 m_nextTarget;
        private SharedInt m_nextTargetIndex;
        private SharedInt m_blindCount = 0;
        public override void OnAwake()
        {
            m_allBlindageTarget = Owner.GetVariable("m_allBlindageTarget") as SharedVec3List;
            m_nextTargetIndex = Owner.GetVariable("m_nextTargetIndex") as SharedInt;
            m_blindCount = Owner.GetVariable("m_blindCount") as SharedInt;
        }
        public override TaskStatus OnUpdate()
        {
            GetNextTarget();
            return TaskStatus.Success;
        }

        private void GetNextTarget()
        {
            int random = UnityEngine.Random.Range(0, m_blindCount.Value);
            // Each cover's slots form a block of m_blindCount entries, so an index of 2, a count
            // of 9 and a roll of 4 give entry 22; the integer Random.Range excludes its upper
            // bound, so the roll is 0 to 8.
            int index = m_nextTargetIndex.Value * m_blindCount.Value + random;
            m_nextTarget = m_allBlindageTarget.Value[index];
            Owner.SetVariableValue("m_nextTarget", m_nextTarget);
        }
    }
}

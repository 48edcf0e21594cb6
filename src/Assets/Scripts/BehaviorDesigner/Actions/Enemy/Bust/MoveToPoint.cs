/*
 * Behavior tree action that sends the enemy's NavMeshAgent toward the shared m_nextTarget point,
 * using the speed from EnemyModel.
 */
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityQuaternion;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using LogSystem;
using BehaviorDesigner;
using Random = UnityEngine.Random;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Bust")]
    public class MoveToPoint : Action
    {
        NavMeshAgent m_agent;
        EnemyModel m_enemyModel;
        SharedVector3 m_nextPoint;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            m_agent = GetComponent<NavMeshAgent>();
        }

        public override TaskStatus OnUpdate()
        {
            m_agent.speed = m_enemyModel.Enemy_speed;
            m_agent.enabled = true;

            // This is read again on each update, so a point that other tasks chose since the last
            // run is the one used.
            m_nextPoint = Owner.GetVariable("m_nextTarget") as SharedVector3;
            m_agent.SetDestination(m_nextPoint.Value);

            // Succeeds as soon as the destination is set and does not wait for the agent to
            // arrive.
            return TaskStatus.Success;
        }
    }
}

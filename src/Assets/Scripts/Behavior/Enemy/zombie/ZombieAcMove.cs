/*
 * Starts the navigation agent towards the shared m_nextTarget at the enemy's current speed.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    /// <summary>
    /// 丧尸移动到某个目标点
    /// </summary>
    [TaskCategory("Enemy/")]
    public class ZombieAcMove : Action
    {
        private NavMeshAgent m_agent;
        private EnemyModel m_enemyModel;
        private SharedVector3 m_nextTarget;
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            m_agent = GetComponent<NavMeshAgent>();
        }
        public override TaskStatus OnUpdate()
        {
            TaskStatus status = TaskStatus.Failure;
            m_agent.speed = m_enemyModel.Enemy_speed;
            m_agent.enabled = true;
            m_nextTarget = Owner.GetVariable("m_nextTarget") as SharedVector3;

            // Success only means the destination was accepted; the task returns at once instead of
            // waiting for arrival, and it re-reads the target and speed on every update.
            if (m_agent.SetDestination(m_nextTarget.Value))
            {
                status = TaskStatus.Success;
            }
            return status;
        }
    }
}

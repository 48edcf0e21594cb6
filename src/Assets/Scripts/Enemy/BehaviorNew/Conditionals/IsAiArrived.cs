/*
 * Succeeds when the NavMeshAgent is enabled, has a complete path, is within 0.5 units of its
 * destination and has no path pending. On success it sends a guide event with the model's guideId,
 * marks the model as arrived, and for enemy_type 8 also sends PEOPLE_ARRIVED. Each successful tick
 * sends the events again.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class IsAiArrived : Conditional 
	{
        NavMeshAgent m_agent;
        private EnemyModel m_enemyModel;

		public override void OnAwake()
		{
            m_agent = this.GetComponent<NavMeshAgent>();
            m_enemyModel = GetComponent<EnemyModel>();
		}

        public override TaskStatus OnUpdate()
        {
            TaskStatus ret;

            // The pathPending check keeps a not-yet-updated remainingDistance from counting as
            // arrival while a new path is being computed.
            if (m_agent.enabled &&
                m_agent.pathStatus == NavMeshPathStatus.PathComplete &&
                m_agent.remainingDistance <= 0.5f && //暂时设定为0.5
                !m_agent.pathPending)
            {
                vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnemyArrive", m_enemyModel.guideId);
                // IsArrived is only ever set to true here, never cleared.
                if (!m_enemyModel.IsArrived)
                {
                    m_enemyModel.IsArrived = true;
                }
                if (m_enemyModel.enemy_type == 8)
                {
                    vp_GlobalEvent.Send(EventName.PEOPLE_ARRIVED);
                }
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

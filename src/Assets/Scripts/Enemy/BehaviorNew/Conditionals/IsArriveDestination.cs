/*
 * Uses the same arrival test as IsAiArrived but with an adjustable distance, m_DetectDis, and
 * sends no events.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	class IsArriveDestination : Conditional
	{
		NavMeshAgent m_agent;
		public float m_DetectDis = 0.5f;

		public override void OnStart()
		{
			// The agent is fetched again each time the task starts.
			m_agent = this.GetComponent<NavMeshAgent>();
		}

		public override TaskStatus OnUpdate()
		{
			if (m_agent.enabled &&
				m_agent.pathStatus == NavMeshPathStatus.PathComplete &&
				m_agent.remainingDistance <= m_DetectDis &&
				!m_agent.pathPending)
			{
				return TaskStatus.Success;
			}					

			return TaskStatus.Failure;
		}
	}
}

/*
 * Applies the inspector value AgentSpeed to the NavMeshAgent each update; zero means leave the
 * speed unchanged, so this task cannot stop the agent.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcMoveSpeed : Action
    {
		private NavMeshAgent m_agent;
		[SerializeField]
		private float AgentSpeed;
		
        public override void OnAwake()
        {
			m_agent = GetComponent<NavMeshAgent>();
        }		
        public override TaskStatus OnUpdate()
        {
			if(AgentSpeed != 0 && m_agent.speed != AgentSpeed)
			{
				m_agent.speed = AgentSpeed;
			}
			return TaskStatus.Success;
        }
    }
}

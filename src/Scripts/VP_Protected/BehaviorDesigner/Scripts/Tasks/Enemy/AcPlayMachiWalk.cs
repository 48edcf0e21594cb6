/*
 * Slow walk: cross-fades to Walk, clears DownMask, and drives the model's NavMeshAgent at a
 * quarter of Enemy_speed, enabling the agent if needed; no destination is set here.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcPlayMachiWalk : Action
    {	
		private EnemyModel m_enemyModel;
		private Animator m_animator;
		private NavMeshAgent m_agent;
		
        public override void OnAwake()
        {
			m_enemyModel = GetComponent<EnemyModel>();
			m_animator = m_enemyModel.Animator;
			m_agent = m_enemyModel.NavMeshAgent;
        }		
        public override TaskStatus OnUpdate()
        {		
			PlayWalk();
			return TaskStatus.Success;
        }		
		/// <summary>
		/// 播放行走
		/// </summary>
		private void PlayWalk()
		{
			m_animator.CrossFade("Base Layer.Walk",0.5f);
			m_animator.CrossFade("DownMask.Empty0",0.1f);
			// E.g. Enemy_speed 8 gives an agent speed of 2.
			m_agent.speed = m_enemyModel.Enemy_speed / 4.0f;
			if(!m_agent.enabled)
			{
				m_agent.enabled = true;
			}
		}		
    }
}

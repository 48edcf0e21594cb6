/*
 * Sends the enemy running to the tree's m_nextTarget: cross-fades to Run, clears DownMask, sets
 * the NavMeshAgent to the model's speed, and enables it before SetDestination, which a disabled
 * agent cannot take.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcMove : Action
    {
		private NavMeshAgent m_agent;
		private EnemyModel m_enemyModel;
		private Animator m_animator;
		private SharedVector3 m_nextTarget;
		
        public override void OnAwake()
        {
			m_enemyModel = GetComponent<EnemyModel>();
			m_animator = m_enemyModel.Animator;
			m_agent = GetComponent<NavMeshAgent>();
        }		
        public override TaskStatus OnUpdate()
        {			
			m_animator.CrossFade("Base Layer.Run",0.1f);
			m_animator.CrossFade("DownMask.Empty0",0.1f);
			m_agent.speed = m_enemyModel.Enemy_speed;
			m_agent.enabled = true;
			// Read each update so a target just chosen by AcMoveToNext is used.
			m_nextTarget = (SharedVector3)Owner.GetVariable("m_nextTarget");
			m_agent.SetDestination(m_nextTarget.Value);
			return TaskStatus.Success;
        }
    }
}

/*
 * Returns the enemy to idle: the base layer cross-fades to Idle over 0.5 s and DownMask to Empty0
 * over 0.1 s, while DownMask2 is left playing whatever it had.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcPlayIdle : Action
    {	
		private EnemyModel m_enemyModel;
		private Animator m_animator;
		
        public override void OnAwake()
        {
			m_enemyModel = GetComponent<EnemyModel>();
			m_animator = m_enemyModel.Animator;
        }		
        public override TaskStatus OnUpdate()
        {		
			PlayIdle();
			return TaskStatus.Success;
        }		
		/// <summary>
		/// 播放待机
		/// </summary>
		private void PlayIdle()
		{
			m_animator.CrossFade("Base Layer.Idle",0.5f);
			m_animator.CrossFade("DownMask.Empty0",0.1f);
		}		
    }
}

/*
 * Plays a hit reaction on DownMask2 and holds the AI by writing an end time into m_aiTime.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcPlayHit : Action
    {	
		private Animator m_animator;
		private EnemyModel m_enemyModel;
		
        public override void OnAwake()
        {
			m_enemyModel = GetComponent<EnemyModel>();
			m_animator = m_enemyModel.Animator;
        }		
        public override TaskStatus OnUpdate()
        {		
			PlayHit();
			return TaskStatus.Success;
        }		
		/// <summary>
		/// 播放受击
		/// </summary>
		private void PlayHit()
		{
			SharedInt m_hit = (SharedInt)Owner.GetVariable("m_hit");
			// m_hit of 1 or more is a heavy hit: heavy6 and a 1.1 s hold, so at Time.time 10
			// m_aiTime becomes 11.1; below 1 plays light5 for 0.4 s.
			if(m_hit.Value >= 1)
			{
				m_animator.CrossFade("DownMask2.heavy6",0.1f);
				float time = 1.1f;
				Owner.SetVariableValue("m_aiTime", Time.time + time);
			}
			else 
			{
				m_animator.CrossFade("DownMask2.light5",0.1f);
				float time = 0.4f;
				Owner.SetVariableValue("m_aiTime", Time.time + time);
			}
		}	
    }
}

/*
 * Randomly plays an entrance gesture on DownMask2 and sets m_aiTime to when the AI may continue,
 * or lets it continue at once.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcPlaySummon : Action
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
			PlaySummon();
			return TaskStatus.Success;
        }		
		/// <summary>
		/// 播放出场
		/// </summary>
		void PlaySummon()
		{
			// Half the time nothing plays and m_aiTime is now. Otherwise models "14" and "15"
			// taunt half the time for 2.6 s; the rest split evenly between summon01 for 1.0 s and
			// summon02 for 1.7 s, so those models taunt 25% overall and each summon 12.5%.
			int r = Random.Range(0,100);
			if(r < 50)
			{
				int r9 = Random.Range(0, 100);
				if (m_enemyModel.enemy_model == "14" || m_enemyModel.enemy_model == "15")
				{
					if (r9 < 50)
					{
						m_animator.CrossFade("DownMask2.provocation", 0.5f);
						float time1 = 2.6f;
						Owner.SetVariableValue("m_aiTime", Time.time + time1); 
						return;
					}
				}

				int r2 = Random.Range(0,100);
				if(r2 < 50)
				{
					m_animator.CrossFade("DownMask2.gesture_summon01",0.5f);
					float time = 1.0f;
					Owner.SetVariableValue("m_aiTime", Time.time + time);
				}
				else
				{
					m_animator.CrossFade("DownMask2.gesture_summon02",0.5f);
					float time = 1.7f;
					Owner.SetVariableValue("m_aiTime", Time.time + time);
				}
			} 
			else
			{
				Owner.SetVariableValue("m_aiTime", Time.time);
			}
		}
    }
}

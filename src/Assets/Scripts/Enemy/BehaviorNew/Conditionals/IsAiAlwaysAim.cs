/*
 * Conditional on the enemy's type: it fails when EnemyModel.enemy_type is 3 and succeeds for every
 * other type, checked fresh on each tick.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class IsAiAlwaysAim : Conditional 
	{
        EnemyModel m_enemyModel;
		
		/// <summary>
		/// EnemyModel is cached once at awake.
		/// </summary>
		public override void OnAwake()
		{
            m_enemyModel = GetComponent<EnemyModel>();
		}

		public override TaskStatus OnUpdate()
		{
            if (m_enemyModel.enemy_type == 3)
            {
                return TaskStatus.Failure;
            }
            else
            {
                return TaskStatus.Success;
            }
		}
	}
}

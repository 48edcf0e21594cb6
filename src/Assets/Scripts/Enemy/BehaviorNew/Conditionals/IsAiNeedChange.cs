/*
 * Succeeds when the shared bullet count is below the magazine size, meaning at least one bullet
 * has been used. For example, 29 of 30 succeeds and 30 of 30 fails.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class IsAiNeedChange : Conditional 
	{
		private EnemyModel m_enemyModel;
		
		
		public override void OnAwake()
	    {
	        m_enemyModel = GetComponent<EnemyModel>();
	    }

        public override TaskStatus OnUpdate()
        {
            TaskStatus ret;

            // The shared variable is looked up again on every tick.
            SharedInt m_currentBulletCount = Owner.GetVariable("m_currentBulletCount") as SharedInt;

            if (m_currentBulletCount.Value < m_enemyModel.WeaponData.Weapon_magazine_size)
            {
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

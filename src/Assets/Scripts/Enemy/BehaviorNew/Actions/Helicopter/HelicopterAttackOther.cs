/*
 * Fires the enemy weapon at the rate in WeaponData by accumulating frame time. Each shot shows an
 * effect indexed by how many bullets are used, calls Attack and lowers the shared bullet count by
 * one.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Helicopter")]
	public class HelicopterAttackOther : Action 
	{

		private SharedInt m_currentBulletCount;

		private float m_attackNum;
	    private EnemyModel m_enemyModel;
		
		public override void OnAwake()
		{
			m_attackNum = 0.0f;
			m_enemyModel = GetComponent<EnemyModel>();
			m_currentBulletCount = Owner.GetVariable("m_currentBulletCount")as SharedInt;
		}
	    
		public override TaskStatus OnUpdate()
	    {       	
			m_attackNum += Time.deltaTime;
			
			// With a fire rate of 4, a shot happens once more than 0.25 s has built up. The timer
			// resets to 0, so leftover time is dropped and there is at most one shot per tick.
			if(m_attackNum > 1.0f / m_enemyModel.WeaponData.Weapon_fire_rate)
			{
				DoAttack();
				m_attackNum = 0.0f;
			}
			
			return TaskStatus.Success;
	    }

	    void DoAttack()
	    {	
			// Index is magazine size minus the bullets left. For example, 30 − 30 gives 0 for the
			// first shot.
			m_enemyModel.Shooter.ShowEffect((int)(float)m_enemyModel.WeaponData.Weapon_magazine_size - m_currentBulletCount.Value);
			m_enemyModel.Attack();
			
			// The pre-shot count is stored first, then the cached SharedInt is lowered by one.
			Owner.SetVariableValue("m_currentBulletCount", m_currentBulletCount.Value);
			m_currentBulletCount.Value = m_currentBulletCount.Value - 1;
	    }
		
	}
}

/*
 * Initializes the boss health bar KingBlood with this enemy's maximum HP and a fixed label, then
 * succeeds.
 */
using UnityEngine;
using System;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Fortress")]
	public class FortressInitScript : Action 
	{
		private EnemyModel m_enemyModel;
		
		public override void OnAwake()
		{
			m_enemyModel = GetComponent<EnemyModel>();
		}
	    
		public override TaskStatus OnUpdate()
	    {   
			BattleUIManager.Instance.BossUIMgr.KingBlood.Init((float)m_enemyModel.enemy_HP, "金库");
			
	        return TaskStatus.Success;
	    }
	}
}

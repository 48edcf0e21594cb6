/*
 * Sets the owning EnemyModel's State from an inspector integer that defaults to 1, and always
 * succeeds.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	internal class SetActorStatus : Action
	{
		[SerializeField]
		private int m_status = 1;

		private EnemyModel m_enemy;

		public override void OnAwake()
		{
			this.m_enemy = base.GetComponent<EnemyModel>();
		}

		public override TaskStatus OnUpdate()
		{
			// The cast accepts any integer, including values that have no named E_ENEMY_STATE
			// member.
			this.m_enemy.State = (EnemyModel.E_ENEMY_STATE)this.m_status;
			return TaskStatus.Success;
		}
	}
}

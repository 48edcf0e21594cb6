/*
 * Switches the tree to the inspector-set AI state. It first zeroes m_aiTime, m_aniTime and
 * m_aiRandom, so the new state starts with fresh timers and SetAiRandomZero draws a new random
 * value.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class SetAiState : Action
	{
		[SerializeField]
		private int m_status;

		public override TaskStatus OnUpdate()
		{
			base.Owner.SetVariableValue("m_aiTime", 0f);
			base.Owner.SetVariableValue("m_aiRandom", 0f);
			base.Owner.SetVariableValue("m_aniTime", 0f);
			base.Owner.SetVariableValue("m_aiState", this.m_status);
			return TaskStatus.Success;
		}
	}
}

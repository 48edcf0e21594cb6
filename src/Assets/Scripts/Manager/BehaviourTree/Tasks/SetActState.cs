/*
 * Stores the inspector-chosen AIActType in the m_ActType tree variable and always succeeds.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class SetActState : Action
	{
		[SerializeField]
		private GameDefine.AIActType m_ActStatus;

		public override TaskStatus OnUpdate()
		{
			base.Owner.SetVariableValue("m_ActType", this.m_ActStatus);
			return TaskStatus.Success;
		}
	}
}

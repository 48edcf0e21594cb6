/*
 * Restores m_aiState from m_lastAiState and succeeds. Unlike SetAiState, it leaves the timers and
 * the random value untouched.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class SetAiRevertState : Action
	{
		public override TaskStatus OnUpdate()
		{
			SharedInt sharedInt = base.Owner.GetVariable("m_lastAiState") as SharedInt;
			base.Owner.SetVariableValue("m_aiState", sharedInt.Value);
			return TaskStatus.Success;
		}
	}
}

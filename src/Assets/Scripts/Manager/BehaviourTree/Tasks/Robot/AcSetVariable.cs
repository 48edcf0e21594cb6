/*
 * Writes the inspector-set boolean into the behaviour tree variable named by m_variable and always
 * succeeds. IsVariableTrue can later read that value back.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Robot")]
	public class AcSetVariable : Action
	{
		public bool m_active;

		public string m_variable = string.Empty;

		public override TaskStatus OnUpdate()
		{
			base.Owner.SetVariableValue(this.m_variable, this.m_active);
			return TaskStatus.Success;
		}
	}
}
